/*
 * On every enable, deactivates disabledNumber spikes picked at random with no repeats and
 * activates all the others, giving a fresh pattern each time. The working list is refilled from
 * spikes first and is empty again by the end.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpikesChessboard : Obstacle
{
    public GameObject[] spikes;
    public int disabledNumber = 4;
    private List<GameObject> availableSpikes = new List<GameObject>();

    public void OnEnable()
    {
        availableSpikes.Clear();
        for (int i = 0; i < spikes.Length; i++)
        {
            availableSpikes.Add(spikes[i]);
        }

        for (int i = 0; i < disabledNumber; i++)
        {
            // Random.Range with int arguments excludes the maximum, so number is always a valid
            // index into the shrinking list.
            int number = UnityEngine.Random.Range(0, availableSpikes.Count);
            availableSpikes[number].SetActive(false);
            availableSpikes.RemoveAt(number);
        }

        while (availableSpikes.Count > 0)
        {
            availableSpikes[0].SetActive(true);
            availableSpikes.RemoveAt(0);
        }
    }
}
