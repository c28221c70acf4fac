/*
 * Forwards every trigger enter and stay event, from any collider, to ActiveSpikes on its Spikes.
 */
using UnityEngine;

public class SpikesTrigger : MonoBehaviour
{
    public Spikes spikes;
    private void OnTriggerEnter(Collider other)
    {
        spikes.ActiveSpikes();
    }

    private void OnTriggerStay(Collider other)
    {
        spikes.ActiveSpikes();
    }
}
