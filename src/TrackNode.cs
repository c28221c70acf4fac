/*
 * A node in the track's lane graph. Awake fills back-links on neighbors: forwardNode gets
 * previousNode and leftNode gets rightNode, so only forward and left links are set by hand.
 * DirectionNode compares facings by the y of their cross product. GetEndLinkNode picks the end
 * link facing along a given vector.
 */
using System.Collections.Generic;
using UnityEngine;

public class TrackNode : CachedBehaviour
{
    public TrackNode forwardNode;
    public TrackNode leftNode;

    [HideInInspector]
    public TrackNode rightNode;
    [HideInInspector]
    public TrackNode previousNode;
    [HideInInspector]
    public List<TrackNode> endLinkNodes;

    public override void Awake()
    {
        base.Awake();

        if (forwardNode != null)
        {
            forwardNode.previousNode = this;
        }

        if (leftNode != null)
        {
            leftNode.rightNode = this;
        }
    }

    public int DirectionNode(TrackNode trackNode)
    {
        Vector3 firstNodeForward = transform.forward;
        Vector3 secondNodeForward = trackNode.transform.forward;

        Vector3 area = Vector3.Cross(firstNodeForward, secondNodeForward);

        // The y of the cross product, with a ±0.1 dead zone. Nearly parallel forwards give 0.
        if (area.y > 0.1f)
        {
            // For example, this node facing (0,0,1) and the other facing (1,0,0) gives y = 1, so
            // the result is 1.
            return 1;
        }
        else if(area.y < -0.1f)
        {
            return -1;
        }

        return 0;
    }

    public TrackNode GetEndLinkNode(Vector3 nodeForward)
    {
        TrackNode currentTrackNode = null;

        for (int i = 0; i < endLinkNodes.Count; i++)
        {
            Vector3 area = Vector3.Cross(nodeForward, endLinkNodes[i].transform.forward);

            // Opposite facings also pass, since their cross product is near zero too. When several
            // links match, the last one wins; null is returned when none do.
            if (area.y < 0.1f && area.y > -0.1f)
            {
                currentTrackNode = endLinkNodes[i];
            }
        }

        return currentTrackNode;
    }
}
