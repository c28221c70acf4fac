/*
 * A track segment made of node groups, each holding left, centre and right TrackNodes, with group
 * 0 acting as its start. Pieces are chained by LinkNextPiece, which joins a free end group to the
 * next piece's free start group and moves that piece into place, and Reset undoes the links and
 * recycles what was spawned so the piece can be placed again. The piece also keeps the
 * collectibles and obstacles it spawns at its marker transforms and chooses which color and
 * decoration objects are shown.
 */
using UnityEngine;
using System.Collections.Generic;
public class TrackPiece : CachedBehaviour
{
    /// <summary>
    /// Group 0 is the start group; a piece with a single group uses it as both start and end.
    /// </summary>
    public TrackLinkNodeGroup[] nodeGroups;
    public GameObject[] pieceColors;
    public GameObject[] pieceDecorations;
    public bool turnLeft = false;
    public bool turnRight = false;
    public bool waitPiece = false;
    public bool lastPiece = false;
    public bool doorPiece = false;
    public bool fallPiece = false;
    public bool upDownSequencePiece = false;
    public bool noLastPiece = false;
    public bool abyssPiece = false;
    public bool initialStairsPiece = false;
    public bool turnOnlyOnSide = false;
    /// <summary>
    /// Ordinary draws by the sequence creator skip this piece while this value exceeds
    /// Time.timeScale.
    /// </summary>
    public float gameLevelExit = 0;

    public Transform[] enemyObstalcesSpawns;

    public Transform[] collectiblesLeftSpawns;
    public Transform[] collectiblesCenterSpawns;
    public Transform[] collectiblesRightSpawns;

    public Transform[] collectiblesCompleteLeftSpawns;
    public Transform[] collectiblesCompleteCenterSpawns;
    public Transform[] collectiblesCompleteRightSpawns;

    public int numberObjectPool = 1;

    List<Collectible> collectiblesSpawned = new List<Collectible>();
    List<Obstacle> obstacleSpawned = new List<Obstacle>();

    public void LinkNextPiece(TrackPiece nextPiece)
    {
        // Both groups must exist: GetLinkNodeGroup returns null when no free group of that kind is
        // left.
        TrackLinkNodeGroup originLinkNodeGroup = GetLinkNodeGroup(true, false);
        TrackLinkNodeGroup destinyLinkNodeGroup = nextPiece.GetLinkNodeGroup(false, false);
        // Lanes are joined like to like, forward through endLinkNodes and back through
        // previousNode.
        originLinkNodeGroup.leftNode.endLinkNodes.Add(destinyLinkNodeGroup.leftNode);
        originLinkNodeGroup.centerNode.endLinkNodes.Add(destinyLinkNodeGroup.centerNode);
        originLinkNodeGroup.rightNode.endLinkNodes.Add(destinyLinkNodeGroup.rightNode);
        destinyLinkNodeGroup.leftNode.previousNode = originLinkNodeGroup.leftNode;
        destinyLinkNodeGroup.centerNode.previousNode = originLinkNodeGroup.centerNode;
        destinyLinkNodeGroup.rightNode.previousNode = originLinkNodeGroup.rightNode;
        // The next piece is moved and turned to sit on this group's nextNode marker.
        nextPiece.transform.position = originLinkNodeGroup.nextNode.position;
        nextPiece.transform.rotation = originLinkNodeGroup.nextNode.rotation;
    }

    public void ClearLinks()
    {
        // A single group is both ends, so both its forward links and back links are cleared.
        if (nodeGroups.Length == 1)
        {
            nodeGroups[0].leftNode.endLinkNodes.Clear();
            nodeGroups[0].centerNode.endLinkNodes.Clear();
            nodeGroups[0].rightNode.endLinkNodes.Clear();
            nodeGroups[0].leftNode.previousNode = null;
            nodeGroups[0].centerNode.previousNode = null;
            nodeGroups[0].rightNode.previousNode = null;
        }
        else
        {
            for (int i = 0; i < nodeGroups.Length; i++)
            {
                // End groups lose their forward links and the others their back links.
                if (nodeGroups[i].IsEnd())
                {
                    nodeGroups[i].leftNode.endLinkNodes.Clear();
                    nodeGroups[i].centerNode.endLinkNodes.Clear();
                    nodeGroups[i].rightNode.endLinkNodes.Clear();
                }
                else
                {
                    nodeGroups[i].leftNode.previousNode = null;
                    nodeGroups[i].centerNode.previousNode = null;
                    nodeGroups[i].rightNode.previousNode = null;
                }
            }
        }
    }


    public TrackLinkNodeGroup GetLinkNodeGroup(bool endLink, bool linked)
    {
        // With one group the endLink flag is ignored; otherwise the first group in array order
        // matching both flags wins, and null means none.
        if (nodeGroups.Length == 1)
        {
            if (nodeGroups[0].IsLinked() == linked)
            {
                return nodeGroups[0];
            }
        } 
        else
        {
            for (int i = 0; i < nodeGroups.Length; i++)
            {
                if (nodeGroups[i].IsEnd() == endLink && nodeGroups[i].IsLinked() == linked)
                {
                    return nodeGroups[i];
                }
            }
        }
       
        return null;
    }

    public int GetEndLinksCount()
    {
        int count = 0;
        for (int i = 0; i < nodeGroups.Length; i++)
        {
            if (nodeGroups[i].IsEnd())
            {
                count += 1;
            }
        }
        return count;
    }

    public bool IsNodeOfTrackPiece(TrackNode trackNode)
    {
        for (int i = 0; i < nodeGroups.Length; i++)
        {
            if (nodeGroups[i].leftNode == trackNode)
            {
                return true;
            } 
            if (nodeGroups[i].centerNode == trackNode)
            {
                return true;
            }
            if(nodeGroups[i].rightNode == trackNode)
            {
                return true;
            }
        }
        return false;
    }

    public bool IsStartNodeOfTrackPiece(TrackNode trackNode)
    {
        // Only group 0 is checked, so at least one group is required.
        if (nodeGroups[0].leftNode == trackNode)
        {
            return true;
        }
        if (nodeGroups[0].centerNode == trackNode)
        {
            return true;
        }
        if (nodeGroups[0].rightNode == trackNode)
        {
            return true;
        }

        return false;
    }

    public TrackNode GetCenterStartNode()
    {
        return nodeGroups[0].centerNode;
    }
    
    public void SetPieceColor(int colorPiece)
    {
        // Reduces the index into range by repeated subtraction: with 3 colors, 7 becomes 4 then 1,
        // showing child 1 only; a negative index hides every color.
        while(colorPiece >= pieceColors.Length)
        {
            colorPiece = colorPiece - pieceColors.Length;
        }
        for(int i = 0; i < pieceColors.Length; i++)
        {
            if(i % pieceColors.Length == colorPiece)
            {
                pieceColors[i].SetActive(true);
            } else
            {
                pieceColors[i].SetActive(false);

            }
        }
    }

    public void SetDecoration()
    {
        if(pieceDecorations.Length == 0)
        {
            return;
        }
        int randomDecoration = Random.Range(0, pieceDecorations.Length);
        // Integer Range(0, 3) yields 0, 1 or 2, so two calls in three show only the chosen
        // decoration; otherwise the current state is left as is.
        if (Random.Range(0, 3) < 2)
        {
            for (int i = 0; i < pieceDecorations.Length; i++)
            {
                if(i == randomDecoration)
                {
                    pieceDecorations[i].SetActive(true);
                } else
                {
                    pieceDecorations[i].SetActive(false);
                }
            }
        }
    }

    public void HideDecoration()
    {
        for (int i = 0; i < pieceDecorations.Length; i++)
        {
            pieceDecorations[i].SetActive(false);
        }
    }

    public int SpawnCollectible(Collectible collectible , Collectible collectibleRandom, int lane, int emptyLane, bool completeSpawn)
    {
        Transform[] transformSpawns = null;
        int minLane = 0;
        int maxLane = 3;

        // The allowed range depends on the incoming lane: 0 allows 0 or 1, 2 allows 1 or 2,
        // anything else 0 to 2, since the upper bound is exclusive.
        if(lane == 0)
        {
            minLane = 0;
            maxLane = 2;
        } else if(lane == 2)
        {
            minLane = 1;
            maxLane = 3;
        }

        // With no lane to avoid a fresh lane is drawn; otherwise the incoming lane is kept unless
        // it equals emptyLane, e.g. lane 0 with emptyLane 0 redraws until 1.
        if(emptyLane == -1)
        {
            lane = Random.Range(minLane, maxLane);
        } else
        {
            while(emptyLane == lane)
            {
                lane = Random.Range(minLane, maxLane);
            }

        }
        // Availability is judged on the regular left and right arrays even for a complete spawn;
        // anything that fails falls back to the center and reports lane 1.
        if(lane == 0 && collectiblesLeftSpawns != null && collectiblesLeftSpawns.Length > 0)
        {
            if (completeSpawn)
            {
                transformSpawns = collectiblesCompleteLeftSpawns;
            }
            else
            {
                transformSpawns = collectiblesLeftSpawns;
            }
            
        } else if(lane == 2 && collectiblesRightSpawns != null && collectiblesRightSpawns.Length > 0)
        {
            if (completeSpawn)
            {
                transformSpawns = collectiblesCompleteRightSpawns;
            }
            else
            {
                transformSpawns = collectiblesRightSpawns;
            }
        }
        else
        {
            if (completeSpawn)
            {
                transformSpawns = collectiblesCompleteCenterSpawns;
            }
            else
            {
                transformSpawns = collectiblesCenterSpawns;
            }
            lane = 1;
        }
        Vector3 pivotRotationEuler = Vector3.zero;
        if (transformSpawns != null && transformSpawns.Length > 0)
        {
            for (int i = 0; i < transformSpawns.Length; i++)
            {
                // One item per spawn point, with the last point taking collectibleRandom when
                // given; each pivot turns 30 degrees more in yaw than the previous one, so 0, 30,
                // 60.
                if(collectibleRandom != null && i == transformSpawns.Length - 1)
                {
                    collectiblesSpawned.Add(collectibleRandom.Spawn<Collectible>(transform));
                }
                else
                {
                    collectiblesSpawned.Add(collectible.Spawn<Collectible>(transform));
                }
                // Indexing by i places the right items only when the list was empty on entry, as
                // after DeleteCollectible or Reset.
                collectiblesSpawned[i].transform.position = transformSpawns[i].position;
                collectiblesSpawned[i].pivot.transform.eulerAngles = pivotRotationEuler;
                pivotRotationEuler.y = pivotRotationEuler.y + 30;
            }
        }
        // Returns the lane actually used, which can differ from both arguments.
        return lane;
    }

    public void DeleteCollectible()
    {
        // Recycles from the front until the list is empty.
        while(collectiblesSpawned.Count > 0)
        {
            collectiblesSpawned[0].Recycle();
            collectiblesSpawned.RemoveAt(0);
        }
    }

    public void Reset()
    {
        // Undoes links, returns spawned objects via Recycle and hides decorations so the piece can
        // be linked again.
        ClearLinks();
        DeleteCollectible();
        DeleteObstacle();
        HideDecoration();
    }

    public void DeleteObstacle()
    {
        while (obstacleSpawned.Count > 0)
        {
            obstacleSpawned[0].Recycle();
            obstacleSpawned.RemoveAt(0);
        }
    }

    public int SpawnObstacle(Obstacle obstacle, bool onlyOnCenter)
    {
        obstacleSpawned.Add(obstacle.Spawn<Obstacle>(transform));
        // Spawn point 1 is the default and center lane, so at least two points are needed.
        Vector3 position = enemyObstalcesSpawns[1].position;
        Vector3 rotation = enemyObstalcesSpawns[1].eulerAngles;
        int lane = 1;

        // A random spawn point is used only when neither the obstacle nor the caller asks for the
        // center; its index is returned as the lane.
        if (!obstacle.centerLane && !onlyOnCenter)
        {
            lane = Random.Range(0, enemyObstalcesSpawns.Length);
            position = enemyObstalcesSpawns[lane].position;
            rotation = enemyObstalcesSpawns[lane].eulerAngles;
        }

        obstacleSpawned[obstacleSpawned.Count - 1].transform.position = position;
        obstacleSpawned[obstacleSpawned.Count - 1].transform.eulerAngles = rotation;

        return lane;
    }

    public void ObstaclePause()
    {
        for(int i = 0; i < obstacleSpawned.Count; i++)
        {
            obstacleSpawned[i].Pause();
        }
    }

    public void ObstacleResume()
    {
        for (int i = 0; i < obstacleSpawned.Count; i++)
        {
            obstacleSpawned[i].Resume();
        }
    }

    public bool ObstacleOnPiece()
    {
        for (int i = 0; i < obstacleSpawned.Count; i++)
        {
            // Counts any spawned obstacle that is not an Enemy.
            if(!(obstacleSpawned[i] is Enemy))
            {
                return true;
            }
            
        }
        return false;
    }

    public bool ObstacleIronBallOnPiece()
    {
        for (int i = 0; i < obstacleSpawned.Count; i++)
        {
            if (obstacleSpawned[i] is ObstacleIronBall)
            {
                return true;
            }

        }
        return false;
    }


}
