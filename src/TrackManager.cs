/*
 * Builds and recycles an endless track from pooled TrackPiece prefabs. Initialize creates pools
 * and the pivot, feeds prefabs to the sequence creator and registers with the path follower.
 * CreateTrack then lays a start run, plus tutorial pieces if asked, into list 0 of
 * activeTrackPieces. Each AddPieces call spawns one branch sequence per end link of list 0's last
 * piece into lists 1..n, and adds obstacles, collectibles and decoration. When the follower hits a
 * start node inside a branch, UpdateTrack moves that branch into list 0, trims and recycles the
 * rest, and grows new branches.
 */
using System.Collections.Generic;
using UnityEngine;

public class TrackManager
{
    private Collectible collectible;
    private Collectible collectibleRandom;
    /// <summary>
    /// Returned by each piece's SpawnCollectible and passed to the next one, so collectible lanes
    /// carry on from piece to piece and batch to batch.
    /// </summary>
    private int currentCollectibleLane;

    public TrackPiece[] trackPiecesPrefab;
    public TrackPiece[] tutorialTrackPiecesPrefab;

    private Transform trackPivot;

    private TrackSequenceCreator sequenceCreator;
    private TrackPathFollower pathFollower;

    private List<Obstacle> obstacles = new List<Obstacle>();
    
    /// <summary>
    /// Index 0 is the path taken so far. Indexes 1..n are candidate branches, one per end link of
    /// the last piece in list 0.
    /// </summary>
    private List<List<TrackPiece>> activeTrackPieces = new List<List<TrackPiece>>();
    /// <summary>
    /// First pieces of branches that were not taken. They stay spawned for one more update, are
    /// still paused and resumed, and are recycled at the next RemovePieces.
    /// </summary>
    private List<TrackPiece> oldTrackPieces = new List<TrackPiece>();
    
    /// <summary>
    /// Color applied to newly spawned pieces. It only takes the pending value on start, tutorial
    /// and single-link batches.
    /// </summary>
    private int currentPiecesColor;
    /// <summary>
    /// Pending color set by SetTrackColor and returned by GetTrackColor.
    /// </summary>
    private int waitPiecesColor;
    /// <summary>
    /// Set when the pending color changes and passed to the sequence creator. It is cleared only
    /// after a batch grown from a single-link piece.
    /// </summary>
    private bool doorPieceColor = false;

    public void Initialize(TrackPathFollower pathFollower, Transform trackParent)
    {
        // Pools must exist before any Spawn, and the pivot before CreateTrack places pieces under
        // it.
        CreateTrackPool();
        
        trackPivot = new GameObject("Track").transform;
        trackPivot.transform.parent = trackParent;

        sequenceCreator = new TrackSequenceCreator();

        AddSequencePieces();

        activeTrackPieces.Add(new List<TrackPiece>());

        this.pathFollower = pathFollower;
        this.pathFollower.SetTrackManager(this);
        
        currentCollectibleLane = 0;
    }

    private void AddSequencePieces()
    {
        for (int i = 0; i < trackPiecesPrefab.Length; i++)
        {
            sequenceCreator.AddSequencePiece(trackPiecesPrefab[i]);
        }
    }

    public void SetPathFollowerOnPosition()
    {
        // Requires the start run to hold at least two pieces, since it uses the center start node
        // of the second one.
        pathFollower.SetOnNode(activeTrackPieces[0][1].GetCenterStartNode());
    }

    public void CreateTrack(bool tutorial, bool continueSequence)
    {
        TrackPiece lastTrackPiece = null;

        List<TrackPiece> creationTrackSequence = sequenceCreator.GetStartSequence(continueSequence);

        for (int i = 0; i < creationTrackSequence.Count; i++)
        {
            activeTrackPieces[0].Add(creationTrackSequence[i].Spawn(trackPivot));
            currentPiecesColor = waitPiecesColor;
            activeTrackPieces[0][i].SetPieceColor(currentPiecesColor);

            if (lastTrackPiece == null)
            {
                lastTrackPiece = activeTrackPieces[0][i];

                // Only the first piece is placed at the pivot; every later piece is positioned by
                // LinkNextPiece from the one before it.
                activeTrackPieces[0][i].transform.position = trackPivot.position;
                activeTrackPieces[0][i].transform.rotation = trackPivot.rotation;
            }
            else
            {
                lastTrackPiece.LinkNextPiece(activeTrackPieces[0][i]);
                lastTrackPiece = activeTrackPieces[0][i];
            }
        }

        if (tutorial == true)
        {
            AddTutorialPieces();
        }
        else
        {
            AddPieces();
        }
    }

    private void AddPieces()
    {
        // Branches always grow from the last piece on the taken path.
        TrackPiece lastTrackPiece = activeTrackPieces[0][activeTrackPieces[0].Count - 1];

        // One sequence per end link. For example, a fork with 2 end links adds lists 1 and 2, each
        // linked to the same last piece.
        for (int k = 0; k < lastTrackPiece.GetEndLinksCount(); k++)
        {
            //active new sequence for execution
            List<TrackPiece> creationTrackSequence = sequenceCreator.GetSequence(doorPieceColor && lastTrackPiece.GetEndLinksCount() == 1,
                        lastTrackPiece.GetEndLinksCount() < 2 || lastTrackPiece.upDownSequencePiece, obstacles, !lastTrackPiece.upDownSequencePiece);
            // The door flag is passed only when there is a single end link, and every branch in
            // the batch is offered the same obstacles list.
            List<TrackPiece> nextTrackPieces = new List<TrackPiece>();

            // On a fork, all branches keep the current color; the pending one applies only to a
            // single continuation.
            if (lastTrackPiece.GetEndLinksCount() == 1)
            {
                currentPiecesColor = waitPiecesColor;
            }

            //spawn active track and setting reference center, left, right and forward node
            for (int i = 0; i < creationTrackSequence.Count; i++)
            {
                nextTrackPieces.Add(creationTrackSequence[i].Spawn(trackPivot));
                nextTrackPieces[i].SetPieceColor(currentPiecesColor);

                if (i == 0)
                {
                    lastTrackPiece.LinkNextPiece(nextTrackPieces[i]);
                }
                else
                {
                    nextTrackPieces[i - 1].LinkNextPiece(nextTrackPieces[i]);
                }
            }

            // Each branch gets its own obstacle and collectible layout from the same queued
            // obstacles.
            SetObjectsAndDecorationOnTrack(nextTrackPieces);

            activeTrackPieces.Add(nextTrackPieces);
        }

        // Queued obstacles and the special collectible are used for this one batch only; later
        // batches get none unless they are set again.
        obstacles.Clear();
        collectibleRandom = null;
        
        // After a fork, doorPieceColor stays set, so the color change is still requested on the
        // next batch.
        if(lastTrackPiece.GetEndLinksCount() == 1)
        {
            doorPieceColor = false;
        }
    }

    private void AddTutorialPieces()
    {
        TrackPiece lastTrackPiece = activeTrackPieces[0][activeTrackPieces[0].Count - 1];

        for (int i = 0; i < tutorialTrackPiecesPrefab.Length; i++)
        {
            activeTrackPieces[0].Add(tutorialTrackPiecesPrefab[i].Spawn(trackPivot));
            currentPiecesColor = waitPiecesColor;
            activeTrackPieces[0][activeTrackPieces[0].Count - 1].SetPieceColor(currentPiecesColor);
            lastTrackPiece.LinkNextPiece(activeTrackPieces[0][activeTrackPieces[0].Count - 1]);
            lastTrackPiece = activeTrackPieces[0][activeTrackPieces[0].Count - 1];

            // The tutorial layout is fixed by index: pieces 6–8 get plain collectibles, piece 19
            // the first queued obstacle and piece 26 the second. Obstacle pieces get no
            // decoration. Reaching those indexes requires two queued obstacles.
            if (i > 5 && i < 9)
            {
                lastTrackPiece.SpawnCollectible(collectible, null, 0, 0, false);
                lastTrackPiece.SetDecoration();
            }
            else if (i == 19)
            {
                lastTrackPiece.SpawnObstacle(obstacles[0], true);
            }
            else if (i == 26)
            {
                 lastTrackPiece.SpawnObstacle(obstacles[1], true);
            }
            else
            {
                lastTrackPiece.SetDecoration();
            }
        }

        // Cleared so AddPieces does not place the tutorial obstacles again on the branches that
        // follow.
        obstacles.Clear();

        AddPieces();
    }

    /// <summary>
    /// Places at most two obstacles and then fills the remaining pieces with collectibles and
    /// decoration.
    /// </summary>
    private void SetObjectsAndDecorationOnTrack(List<TrackPiece> spawnedPieces)
    {
        bool obstaclePlaced = false;
        bool obstacleExtraPlaced = false;
        bool endObjectPlaced = false;

        int firstObstacleLane = -1;
        int secondObstacleLane = -1;
        int firstObstaclePieceIndex = -1;
        int secondObstaclePieceIndex = -1;

        // Per piece, the lane collectibles must avoid; -1 means no restriction.
        int[] obstacleCollectibleEmptyLane = new int[spawnedPieces.Count];

        for (int i = 0; i < obstacleCollectibleEmptyLane.Length; i++)
        {
            obstacleCollectibleEmptyLane[i] = -1;
        }
 
        for (int i = 0; i < spawnedPieces.Count; i++)
        {
            // The first obstacle needs its own piece and the previous one to have spawn points.
            // The next piece and the pieces two and three back are also required, unless the
            // obstacle's previousPiece, twoForwardPiece or treeForwardPiece flag is false. Note
            // that `a && b || c` groups as `(a && b) || c`.
            if (obstacles.Count > 0 && !obstaclePlaced)
            {
                bool linkForward = i < spawnedPieces.Count-1 && spawnedPieces[i + 1].enemyObstalcesSpawns.Length > 0 || obstacles[0].previousPiece == false;
                bool currentIsGround = spawnedPieces[i].enemyObstalcesSpawns.Length > 0;
                bool currentIsLinked = i>0 && spawnedPieces[i - 1].enemyObstalcesSpawns.Length > 0;
                bool twoForward = currentIsLinked && i > 1 && spawnedPieces[i - 2].enemyObstalcesSpawns.Length > 0 || obstacles[0].twoForwardPiece == false;
                bool forwardIsGround = twoForward && i > 2 && spawnedPieces[i - 3].enemyObstalcesSpawns.Length > 0 || obstacles[0].treeForwardPiece == false;
                
                if(linkForward == true && currentIsGround == true && currentIsLinked == true && twoForward == true && forwardIsGround == true)
                {
                    if (!obstaclePlaced)
                    {
                        firstObstacleLane = spawnedPieces[i].SpawnObstacle(obstacles[0], false);
                        firstObstaclePieceIndex = i;
                        obstaclePlaced = true;
                        
                        if(obstacles[0].emptyCollectibleLane == true)
                        {
                            // currentIsLinked guarantees i > 0 here, so i - 1 is in range.
                            obstacleCollectibleEmptyLane[i - 1] = firstObstacleLane;

                            // twoForward can be true only through the obstacle's flag, in which
                            // case the piece two back is marked even without spawn points.
                            if(twoForward == true && i > 1)
                            {
                                obstacleCollectibleEmptyLane[i - 2] = firstObstacleLane;
                            }

                            if (forwardIsGround == true && i > 2)
                            {
                                obstacleCollectibleEmptyLane[i - 3] = firstObstacleLane;
                            }
                        }
                    }

                    continue;
                }
            }
            else if (obstacles.Count > 1 && !obstacleExtraPlaced && endObjectPlaced)
            {
                secondObstacleLane = spawnedPieces[i].SpawnObstacle(obstacles[1], false);
                secondObstaclePieceIndex = i;
                obstacleExtraPlaced = true;

                if (obstacles[1].emptyCollectibleLane == true)
                {
                    obstacleCollectibleEmptyLane[i-1] = secondObstacleLane;
                }

                continue;
            }

            if(obstaclePlaced && !endObjectPlaced)
            {
                endObjectPlaced = true;
            }
        }

        // An index is drawn even without a special collectible; it then has no effect, because
        // null is passed either way.
        int collectiblePieceIndex = Random.Range(0, spawnedPieces.Count);

        if (collectibleRandom != null)
        {
            // Redraws until the piece has enemy spawn points and holds neither obstacle.
            while (spawnedPieces[collectiblePieceIndex].enemyObstalcesSpawns.Length == 0 || collectiblePieceIndex == firstObstaclePieceIndex || collectiblePieceIndex == secondObstaclePieceIndex)
            {
                collectiblePieceIndex = Random.Range(0, spawnedPieces.Count);
            }
        }

        for (int i = 0; i < spawnedPieces.Count; i++)
        {
            if (i != firstObstaclePieceIndex && i != secondObstaclePieceIndex)
            {
                // Obstacle pieces get no collectibles or decoration. CompleteCollectible is rolled
                // separately for each piece.
                currentCollectibleLane = spawnedPieces[i].SpawnCollectible(collectible, ((i == collectiblePieceIndex) ? collectibleRandom : null), currentCollectibleLane, obstacleCollectibleEmptyLane[i], CompleteCollectible());
                spawnedPieces[i].SetDecoration();
            }
        }
    }

    public void UpdateTrack(TrackNode trackNode)
    {
        // 0 means the node is on the taken path or not found, and then nothing changes.
        int currentSequence = SearchTrackStartNode(trackNode);

        if (currentSequence != 0)
        {
            UpdateActiveTrackPieces(currentSequence);
            RemovePieces(false);
            AddPieces();
        }
    }

    /// <summary>
    /// Appends the chosen branch to the end of list 0 in order, leaving that branch's list empty.
    /// </summary>
    private void UpdateActiveTrackPieces(int currentChoise)
    {
        while (activeTrackPieces[currentChoise].Count > 0)
        {
            activeTrackPieces[0].Add(activeTrackPieces[currentChoise][0]);
            activeTrackPieces[currentChoise].RemoveAt(0);
        }
    }

    /// <summary>
    /// With false, it recycles last update's parked pieces and trims list 0 to its newest 11. Each
    /// other branch parks its first piece in oldTrackPieces and has the rest recycled. With true,
    /// every active piece is recycled, though parked pieces are still handled first. Either way
    /// only list 0 remains.
    /// </summary>
    private void RemovePieces(bool allPieces)
    {
        //recycle all row old sequence
        while (oldTrackPieces.Count > 0)
        {
            oldTrackPieces[0].Reset();
            oldTrackPieces[0].Recycle();
            oldTrackPieces.RemoveAt(0);
        }

        for (int i = 0; i < activeTrackPieces.Count; i++)
        {
            if(i == 0)
            {
                if(allPieces == true)
                {
                    while (activeTrackPieces[i].Count > 0)
                    {
                        activeTrackPieces[i][0].Reset();
                        activeTrackPieces[i][0].Recycle();
                        activeTrackPieces[i].RemoveAt(0);
                    }
                }
                else
                {
                    // For example, 15 pieces lose their oldest 4, keeping the pieces just behind
                    // the follower.
                    while (activeTrackPieces[i].Count > 11)
                    {
                        activeTrackPieces[i][0].Reset();
                        activeTrackPieces[i][0].Recycle();
                        activeTrackPieces[i].RemoveAt(0);
                    }
                }
            }
            else if(!allPieces)
            {
                if(activeTrackPieces[i].Count > 0)
                {
                    oldTrackPieces.Add(activeTrackPieces[i][0]);
                }

                // Removed from the end so the parked first piece at index 0 stays in the list
                // until the list itself is dropped.
                while (activeTrackPieces[i].Count > 1)
                {
                    activeTrackPieces[i][activeTrackPieces[i].Count - 1].Reset();
                    activeTrackPieces[i][activeTrackPieces[i].Count - 1].Recycle();
                    activeTrackPieces[i].RemoveAt(activeTrackPieces[i].Count - 1);
                }
            }
            else
            {
                while (activeTrackPieces[i].Count > 0)
                {
                    activeTrackPieces[i][0].Reset();
                    activeTrackPieces[i][0].Recycle();
                    activeTrackPieces[i].RemoveAt(0);
                }
            }
        }

        while(activeTrackPieces.Count > 1)
        {
            activeTrackPieces.RemoveAt(1);
        }
    }

    /// <summary>
    /// Returns the index of the first list containing a piece whose start node matches. A match in
    /// list 0 also returns 0.
    /// </summary>
    private int SearchTrackStartNode(TrackNode trackNode)
    {
        for (int i = 0; i < activeTrackPieces.Count; i++)
        {
            for (int j = 0; j < activeTrackPieces[i].Count; j++)
            {
                if(activeTrackPieces[i][j].IsStartNodeOfTrackPiece(trackNode))
                {
                    return i;
                }
            }
        }

        return 0;
    }

    /// <summary>
    /// Matches any node of a piece. Parked old pieces are not searched; returns null when no piece
    /// matches.
    /// </summary>
    public TrackPiece GetActiveTrackPiece(TrackNode trackNode)
    {
        for (int i = 0; i < activeTrackPieces.Count; i++)
        {
            for (int j = 0; j < activeTrackPieces[i].Count; j++)
            {
                if (activeTrackPieces[i][j].IsNodeOfTrackPiece(trackNode))
                {
                    return activeTrackPieces[i][j];
                }
            }
        }

        return null;
    }

    public void Setcollectible(Collectible collectible)
    {
        this.collectible = collectible;
    }

    public void SetCollectibleRandom(Collectible collectibleRandom)
    {
        this.collectibleRandom = collectibleRandom;
    }

    public void SpawnObstacles(List<Obstacle> obstacles)
    {
        // The queue is replaced, not added to. Entries are copied into the manager's own list, so
        // later changes to the caller's list do not affect it.
        this.obstacles.Clear();

        for (int i = 0; i < obstacles.Count; i++)
        {
            this.obstacles.Add(obstacles[i]);
        }
    }

    public void SetTrackColor(int piecesColor)
    {
        // Negative colors are clamped to 0. Setting the same value again does not raise
        // doorPieceColor.
        if (piecesColor < 0)
        {
            piecesColor = 0;
        }

        if (waitPiecesColor != piecesColor)
        {
            doorPieceColor = true;
            waitPiecesColor = piecesColor;
        }
    }

    public int GetTrackColor()
    {
        // Returns the pending color, which may not yet be on any spawned piece.
        return waitPiecesColor;
    }

    public void Reset()
    {
        RemovePieces(true);
        pathFollower.Reset();
    }

    private void CreateTrackPool()
    {
        for (int i = 0; i < trackPiecesPrefab.Length; i++)
        {
            trackPiecesPrefab[i].CreatePool(trackPiecesPrefab[i].numberObjectPool);
        }
    }

    /// <summary>
    /// Parked pieces are included because they are still in the scene.
    /// </summary>
    public void ObstaclePause()
    {
        for (int i = 0; i < activeTrackPieces.Count; i++)
        {
            for (int j = 0; j < activeTrackPieces[i].Count; j++)
            {
                activeTrackPieces[i][j].ObstaclePause();
            }
        }

        for (int i = 0; i < oldTrackPieces.Count; i++)
        {
            oldTrackPieces[i].ObstaclePause();
        }
    }

    public void ObstacleResume()
    {
        for (int i = 0; i < activeTrackPieces.Count; i++)
        {
            for (int j = 0; j < activeTrackPieces[i].Count; j++)
            {
                activeTrackPieces[i][j].ObstacleResume();
            }
        }


        for (int i = 0; i < oldTrackPieces.Count; i++)
        {
            oldTrackPieces[i].ObstacleResume();
        }
    }
    
    private bool CompleteCollectible()
    {
        // Percent chance. For example, a value of 25 is true for 25 of the 100 integers 0–99.
        return Random.Range(0, 100) < GameplayData.PowerUpCoinsValue();
    }
}
