/*
 * Builds runs of TrackPiece templates by drawing at random from a registered pool and filtering
 * each draw by the piece's flags. GetStartSequence and GetSequence decide what each slot may hold,
 * GetPiece redraws until a candidate fits, and each finished run reopens the wait pieces, which
 * are blocked from ordinary draws once drawn.
 */
using UnityEngine;
using System.Collections.Generic;
public class TrackSequenceCreator {

    List<TrackSequencePiece> sequencePieces = new List<TrackSequencePiece>();
    public void AddSequencePiece(TrackPiece trackPiece)
    {
        TrackSequencePiece trackSequencePiece = new TrackSequencePiece(trackPiece);
        sequencePieces.Add(trackSequencePiece);
    }

    public List<TrackPiece> GetStartSequence(bool continueSequence)
    {
        int numberPieces = 8;

        List<TrackPiece> trackPiecesSequence = new List<TrackPiece>();

        for (int i = 0; i < numberPieces; i++)
        {
            // Unless the run continues an earlier one, slot 1 is an initial stairs piece; all
            // other slots are plain.
            if(i == 1 && !continueSequence)
            {
                trackPiecesSequence.Add(GetPiece(false, false, false, false, false, true));
            } else
            {
                trackPiecesSequence.Add(GetPiece(false, false, false, false, false, false));
            }
        }
        ResetWaitSequencePieces();

        return trackPiecesSequence;

    }

    public List<TrackPiece> GetSequence(bool door, bool turnPiece, List<Obstacle> obstacles, bool fallPieces)
    {
        int numberPieces = 8;

        List<TrackPiece> trackPiecesSequence = new List<TrackPiece>();

        if (door)
        {
            trackPiecesSequence.Add(GetPiece(false, false, true, false, false));
        }
        for (int i = 0; i < numberPieces; i++)
        {
            // Slot 7 may be a wait, last, turn or fall piece. Even slots are plain, and so are odd
            // slots kept free for obstacles: slot 1 when the first obstacle is twoForwardPiece, 1
            // and 3 when it is treeForwardPiece, 1, 3 and 5 when there are several obstacles.
            // Remaining odd slots allow wait pieces, plus turns and falls if requested.
            if (i == numberPieces - 1)
            {
                trackPiecesSequence.Add(GetPiece(true, true, false, true, true));
            }
            else if((i % 2 == 0) || obstacles.Count > 0 && ((obstacles[0].twoForwardPiece && i == 1) || (obstacles[0].treeForwardPiece && (i == 1 || i == 3)) || (obstacles.Count > 1 && (i == 1 || i == 3 || i==5))))
            {
                trackPiecesSequence.Add(GetPiece(false, false, false, false, false));
            } else
            {
                trackPiecesSequence.Add(GetPiece(true, false, false, turnPiece, fallPieces));
            }
        }
        ResetWaitSequencePieces();
        TrackPiece piece = trackPiecesSequence[trackPiecesSequence.Count - 1];
        // A final piece with two node groups that turns one way only gets a plain piece appended,
        // so a run has 8 to 10 pieces.
        if(piece.nodeGroups.Length == 2)
        {
            if((piece.turnLeft && !piece.turnRight) || (!piece.turnLeft && piece.turnRight))
            {
                trackPiecesSequence.Add(GetPiece(false, false, false, false, false));
            }
        }

        return trackPiecesSequence;
    }

    TrackPiece GetPiece(bool waitPiece, bool lastPiece, bool door, bool turnPiece, bool fallPiece, bool initialStairsPiece = false)
    {
        TrackPiece randomPiece = null;
        // Redraws without limit, so the pool must hold a match for every request. Door and initial
        // stairs requests check only that flag; every other draw also rejects door, stairs,
        // blocked and flag-excluded pieces.
        while(randomPiece == null)
        {
            TrackSequencePiece trackSequencePiece = sequencePieces[Random.Range(0, sequencePieces.Count)];
            if (door)
            {
                if (!trackSequencePiece.IsDoorPiece())
                {
                    continue;
                }
            }
            else if (initialStairsPiece)
            {
                if (!trackSequencePiece.IsInitialStairsPiece())
                {
                    continue;
                }
            }
            else if (!trackSequencePiece.CanSpawn() || (!waitPiece && trackSequencePiece.IsWaitPiece()) || (!lastPiece && trackSequencePiece.IsLastPiece()) || 
                (trackSequencePiece.IsDoorPiece()) || (!turnPiece && trackSequencePiece.IsTurnPiece()) || 
                (!fallPiece && trackSequencePiece.IsFallPiece()) || (trackSequencePiece.GetGameLevelExit() > Time.timeScale) || (lastPiece && trackSequencePiece.IsNoLastPiece()) ||
                trackSequencePiece.IsInitialStairsPiece())
            {
                continue;
            }

            randomPiece = trackSequencePiece.GetTrackPiece();
        }
        return randomPiece;
    }

    void ResetWaitSequencePieces()
    {
        for (int i = 0; i < sequencePieces.Count; i++)
        {
            if (sequencePieces[i].IsWaitPiece())
            {
                sequencePieces[i].ResetSpawn();
            }
        }
    }
}
