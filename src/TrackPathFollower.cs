/*
 * Moves a point through a graph of TrackNode lanes: each UpdateMove steps it toward the next node
 * and, once that node is reached or passed, snaps it there, informs the TrackManager and reselects
 * neighbours. SetTrackManager must precede SetOnNode and UpdateMove, which ask the manager which
 * piece owns a node. GoLeft and GoRight hop to a neighbour lane or, on a piece that allows a turn,
 * arm a turn committed at the next node, after which node axes are read a quarter turn round.
 */
using UnityEngine;

public class TrackPathFollower
{

    /// <summary>
    /// Raised at each node arrival with the piece held before the arrival is processed, so on
    /// crossing into a new piece subscribers get the one being left.
    /// </summary>
    public delegate void ChangeCurrentPieceEventHandler(TrackPiece currentPiece);
    public event ChangeCurrentPieceEventHandler changeCurrentPieceEvent;

    float speed = 5f;

    Vector3 pathFollowerForward = Vector3.forward;

    TrackPiece currentTrackPiece;

    TrackNode currentNode;
    TrackNode nextNode;
    TrackNode leftNode;
    TrackNode rightNode;

    /// <summary>
    /// turnLeft and turnRight hold what the current piece allows, turnWait flags a turn armed by
    /// input and awaiting the next node, and turned marks a turn already taken on this piece.
    /// </summary>
    bool turnLeft = false;
    bool turnRight = false;
    bool turnWaitLeft = false;
    bool turnWaitRight = false;
    bool turnedLeft = false;
    bool turnedRight = false;

    Vector3 currentTranformForward;
    Vector3 currentTranformLeft;
    Vector3 currentTranformRight;

    TrackManager trackManager;

    Vector3 pathFollowerPosition;

    bool nextPieceNull = false;

    Vector3 direction;

    int currentLane;
    public Vector3 GetPosition()
    {
        return pathFollowerPosition;
    }

    public void SetPosition(Vector3 position)
    {
        pathFollowerPosition = position;
    }

    public Vector3 GetFollowerForward()
    {
        return pathFollowerForward;
    }

    public void SetSpeed(float speed)
    {
        this.speed = speed;
    }

    public float GetSpeed()
    {
        return speed;
    }

    public bool GetNextPieceNull()
    {
        return nextPieceNull;
    }

    public void SetTrackManager(TrackManager trackManager)
    {
        this.trackManager = trackManager;
    }

    public void SetOnNode(TrackNode trackNode)
    {
        // The piece is set first because SetFollowerNodes reads its turn flags and start nodes.
        SetCurrentTrackPiece(trackManager.GetActiveTrackPiece(trackNode));
        SetFollowerNodes(trackNode);
        pathFollowerPosition = currentNode.transform.position;
        pathFollowerForward = currentTranformForward;
        nextPieceNull = false;
    }

    public void GoLeft()
    {
        if (turnLeft && !turnedLeft && !turnedRight && !turnWaitRight)
        {
            // Reads as (turnOnlyOnSide and lane -1) or not turnOnlyOnSide, so a side-only turn can
            // be armed only from the leftmost lane; elsewhere the call falls through to a lane
            // change.
            if (currentTrackPiece.turnOnlyOnSide && GetCurrentLane() == -1 || !currentTrackPiece.turnOnlyOnSide)
            {
                turnWaitLeft = true;
                return;
            }
        } 
        // Shifting by the node-to-node offset keeps progress along the lane; no hop happens while
        // either turn is pending.
        if (leftNode && !turnWaitLeft && !turnWaitRight)
        {
            Vector3 move = leftNode.transform.position - currentNode.transform.position;
            pathFollowerPosition += move;
            SetFollowerNodes(leftNode);
        }
        
    }

    public void GoRight()
    {
        if (turnRight && !turnedRight && !turnedLeft && !turnWaitLeft)
        {
            if (currentTrackPiece.turnOnlyOnSide && GetCurrentLane() == 1 || !currentTrackPiece.turnOnlyOnSide)
            {
                turnWaitRight = true;
                return;
            }
        } 
        if (rightNode && !turnWaitLeft && !turnWaitRight)
        {
            Vector3 move = rightNode.transform.position - currentNode.transform.position;
            pathFollowerPosition += move;
            SetFollowerNodes(rightNode);
        }
    }

    public float UpdateMove(float delta)
    {
        if (nextNode)
        {
            direction = (nextNode.transform.position - pathFollowerPosition).normalized;
        }
        float distance = speed * delta;
        pathFollowerPosition += direction * distance;
        if (nextNode)
        {
            Vector3 toTarget = nextNode.transform.position - pathFollowerPosition;
            // A non-positive dot product means this step reached or overshot the node: heading
            // (0,0,1) with the node 0.2 behind gives -0.2.
            if (Vector3.Dot(direction, toTarget) <= 0)
            {
                TrackPiece nextPiece = trackManager.GetActiveTrackPiece(nextNode);
                // Crossing into another piece drops a pending turn, so a turn is only committed at
                // a node of the piece that offers it.
                if(nextPiece != null && nextPiece != currentTrackPiece)
                {
                    ResetTurn();
                }
                if (turnWaitLeft && !turnedLeft)
                {
                    turnedLeft = true;
                    turnWaitLeft = false;
                    // Uses the frame of the node being left, which SetFollowerNodes below
                    // replaces.
                    pathFollowerForward = currentTranformLeft;
                }

                if (turnWaitRight && !turnedRight)
                {
                    turnedRight = true;
                    turnWaitRight = false;
                    pathFollowerForward = currentTranformRight;
                }

                trackManager.UpdateTrack(nextNode);
                if(changeCurrentPieceEvent != null)
                {
                    changeCurrentPieceEvent(currentTrackPiece);
                }
                SetCurrentTrackPiece(trackManager.GetActiveTrackPiece(nextNode));
                SetFollowerNodes(nextNode);
                // Snapping to the node drops the overshoot, yet the full step distance is
                // returned.
                pathFollowerPosition = currentNode.transform.position;
            }
        } else
        {
            nextPieceNull = true;
        }
        return distance;
    }

    public TrackNode GetCurrentNode()
    {
        return currentNode;
    }

    void SetCurrentTrackPiece(TrackPiece trackPiece)
    {
        if (trackPiece == null)
        {
            return;
        }
        // Re-entering the same piece keeps turn progress; only a different piece reloads the
        // allowed turns and clears the rest.
        if (trackPiece != currentTrackPiece)
        {
            this.currentTrackPiece = trackPiece;

            turnLeft = trackPiece.turnLeft;
            turnRight = trackPiece.turnRight;
            turnedLeft = false;
            turnedRight = false;
            turnWaitLeft = false;
            turnWaitRight = false;
        }
    }

    void SetFollowerNodes(TrackNode trackNode)
    {
        this.currentNode = trackNode;
        nextNode = null;
        leftNode = null;
        rightNode = null;
        // After a left turn the piece is crossed sideways: the backward link becomes the left
        // lane, the forward link the right lane, and travel follows the node's left links.
        if (turnLeft && turnedLeft)
        {
            // A neighbour that is a start node of the current piece is not offered as a lane.
            if (currentNode.previousNode && !currentTrackPiece.IsStartNodeOfTrackPiece(currentNode.previousNode))
            {
                leftNode = currentNode.previousNode;
            }
            rightNode = currentNode.forwardNode;
            currentTranformForward = -currentNode.transform.right;
            currentTranformLeft = -currentNode.transform.forward;
            currentTranformRight = currentNode.transform.forward;
            if (currentNode.leftNode)
            {
                nextNode = currentNode.leftNode;
            }
            else
            {
                nextNode = currentNode.GetEndLinkNode(currentTranformForward);
            }

        }
        else if (turnRight && turnedRight)
        {
            if (currentNode.previousNode && !currentTrackPiece.IsStartNodeOfTrackPiece(currentNode.previousNode))
            {
                rightNode = currentNode.previousNode;
            }
            leftNode = currentNode.forwardNode;
            currentTranformForward = currentNode.transform.right;
            currentTranformLeft = currentNode.transform.forward;
            currentTranformRight = -currentNode.transform.forward;
            if (currentNode.rightNode)
            {
                nextNode = currentNode.rightNode;
            }
            else
            {
                nextNode = currentNode.GetEndLinkNode(currentTranformForward);
            }

        }
        else
        {
            leftNode = currentNode.leftNode;
            rightNode = currentNode.rightNode;
            currentTranformForward = currentNode.transform.forward;
            currentTranformLeft = -currentNode.transform.right;
            currentTranformRight = currentNode.transform.right;
            if (currentNode.forwardNode)
            {
                nextNode = currentNode.forwardNode;
            }
            else
            {
                nextNode = currentNode.GetEndLinkNode(currentTranformForward);
            }
        }
    }

    /// <summary>
    /// Unlike a piece change, this also clears the allowed turns, which stay off until a different
    /// piece is set.
    /// </summary>
    public void ResetTurn()
    {
        turnLeft = false;
        turnRight = false;
        turnWaitLeft = false;
        turnWaitRight = false;
        turnedLeft = false;
        turnedRight = false;
    }

    /// <summary>
    /// Speed, the track manager and event subscribers survive; with a zero direction the follower
    /// stays put until SetOnNode places it.
    /// </summary>
    public void Reset()
    {
        currentTrackPiece = null;
        currentNode = null;
        nextNode = null;
        leftNode = null;
        rightNode = null;
        ResetTurn();
        currentTranformForward = Vector3.zero;
        currentTranformLeft = Vector3.zero;
        currentTranformRight = Vector3.zero;
        pathFollowerPosition = Vector3.zero;
        pathFollowerForward = Vector3.zero;
        nextPieceNull = false;
        direction = Vector3.zero;
    }

    /// <summary>
    /// -1 means only a right neighbour, 1 only a left neighbour, 0 both or no node; a node with
    /// neither returns the previous result. Uses the node's own links, not the turned frame.
    /// </summary>
    public int GetCurrentLane()
    {
        if (!currentNode)
        {
            currentLane = 0;
            return currentLane;
        }
        if (currentNode.leftNode && currentNode.rightNode)
        {
            currentLane = 0;
        }
        else if (currentNode.leftNode && !currentNode.rightNode)
        {
            currentLane = 1;
        }
        else if (!currentNode.leftNode && currentNode.rightNode)
        {
            currentLane = -1;
        }
        return currentLane;
    }

    public void GoToCenterLane()
    {
        // Each test reads the lane afresh, so the second sees the first move; on a turning piece
        // without turnOnlyOnSide, GoRight may arm a turn instead.
        if (GetCurrentLane() == -1)
        {
            GoRight();
        }

        if (GetCurrentLane() == 1)
        {
            GoLeft();
        }
    }

    public bool AlreadyTurned()
    {
        // True when the piece needs no turn or its allowed turn is already taken.
        if (!turnLeft && !turnRight)
        {
            return true;
        }

        if(turnLeft && turnedLeft)
        {
            return true;
        }

        if (turnRight && turnedRight)
        {
            return true;
        }

        return false;
    }

}
