/*
 * Holds a left, center and right track node. IsEnd is true when nextNode is set, and IsLinked is
 * true when the center node has end links.
 */
using UnityEngine;

public class TrackLinkNodeGroup : MonoBehaviour
{
    public TrackNode leftNode;
    public TrackNode centerNode;
    public TrackNode rightNode;
    public Transform nextNode;

    public bool IsEnd()
    {
        return nextNode != null;
    }

    public bool IsLinked()
    {
        return centerNode.endLinkNodes.Count > 0;
    }
}
