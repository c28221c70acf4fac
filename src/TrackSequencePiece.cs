/// <summary>
/// Wraps a TrackPiece template for the sequence creator with a spawn permit: a wait piece starts
/// blocked, is blocked again whenever GetTrackPiece hands it out and is reopened only by
/// ResetSpawn, while other pieces are always spawnable.
/// </summary>
public class TrackSequencePiece 
{
    TrackPiece trackPiece;

    bool canSpawn;
    public TrackSequencePiece(TrackPiece trackPiece)
    {
        this.trackPiece = trackPiece;
        if(trackPiece.waitPiece)
        {
            canSpawn = false;
        } else
        {
            canSpawn = true;
        }
    }

    public TrackPiece GetTrackPiece()
    {
        // Handing the piece out is what uses up a wait piece's permit.
        if (trackPiece.waitPiece)
        {
            canSpawn = false;
        }
        return trackPiece;
    }

    public bool IsWaitPiece()
    {
        return trackPiece.waitPiece;
    }

    public bool IsLastPiece()
    {
        return trackPiece.lastPiece;
    }

    public void ResetSpawn()
    {
        canSpawn = true;
    }

    public bool CanSpawn()
    {
        return canSpawn;
    }

    public bool IsDoorPiece()
    {
        return trackPiece.doorPiece;
    }

    public bool IsTurnPiece()
    {
        // Either turn flag makes it a turn piece.
        return trackPiece.turnLeft || trackPiece.turnRight;
    }

    public bool IsFallPiece()
    {
        return trackPiece.fallPiece;
    }

    public float GetGameLevelExit()
    {
        return trackPiece.gameLevelExit;
    }

    public bool IsNoLastPiece()
    {
        return trackPiece.noLastPiece;
    }

    public bool IsInitialStairsPiece()
    {
        return trackPiece.initialStairsPiece;
    }

}
