/*
 * An obstacle whose spikes start retracted and rise when triggered. Awake records each mesh's
 * raised local position, moves the mesh down by spikeLength in world space, and records that
 * lowered position. Reset, which runs on every enable, puts the meshes back in the lowered
 * position. ActiveSpikes starts the rise, and Update eases it each frame until progress passes
 * 0.99.
 */
using UnityEngine;

public class Spikes : Obstacle
{
    public Collider spikesTrigger;
    public Collider impactTrigger;

    public Transform[] spikeMeshes;
    /// <summary>
    /// Raised positions, the targets of the rise.
    /// </summary>
    private Vector3[] spikePositions;
    /// <summary>
    /// Lowered positions that Reset restores.
    /// </summary>
    private Vector3[] spikeOutPosition;
    private int spikeCount;
    
    public bool triggering;
    public bool triggered;

    public float spikeLength;
    public float speed;

    public ObstacleAnimation obstacleAnimation;
    public AudioSource spikesSound;

    private float progress;

    public override void Awake()
    {
        base.Awake();

        triggering = triggered = false;
        progress = 0;
        spikesTrigger.enabled = true;
        impactTrigger.enabled = true;

        spikeCount = spikeMeshes.Length;
        spikePositions = new Vector3[spikeCount];
        spikeOutPosition = new Vector3[spikeCount];

        for (int i = 0; i < spikeCount; i++)
        {
            spikePositions[i] = spikeMeshes[i].localPosition;
            spikeMeshes[i].Translate(spikeLength * Vector3.down, Space.World);
            spikeOutPosition[i] = spikeMeshes[i].localPosition;
        }
    }

    public void OnEnable()
    {
        Reset();
    }

    public void Reset()
    {
        obstacleAnimation.Reset();
        triggering = triggered = false;
        progress = 0;
        spikesTrigger.enabled = true;
        impactTrigger.enabled = true;

        for (int i = 0; i < spikeCount; i++)
        {
            spikeMeshes[i].localPosition = spikeOutPosition[i];
        }

        spikesSound.Stop();
    }

    void Update()
    {
        if (triggering)
        {
            // progress eases toward 1 and is also the lerp factor, so each mesh covers a growing
            // share of its remaining gap every frame; at 0.5, for example, a mesh closes half its
            // gap that frame.
            progress = Mathf.Lerp(progress, 1f, Time.deltaTime * speed);

            for (int i = 0; i < spikeCount; i++)
            {
                spikeMeshes[i].localPosition = Vector3.Lerp(spikeMeshes[i].localPosition, spikePositions[i], progress);
            }

            if (progress > 0.99f)
            {
                // Snapping progress to 1 and clearing triggering stops any further movement until
                // the next activation.
                progress = 1f;
                triggering = false;
            }
        }
    }

    public void ActiveSpikes()
    {
        triggering = true;
        // spikesTrigger stays disabled until Reset turns it back on.
        spikesTrigger.enabled = false;
        spikesSound.Play();
    }

    public override void DisappearObstacle()
    {
        // Flashes the obstacle and removes its impact collider; Reset enables the collider again.
        obstacleAnimation.StartFlashing();
        impactTrigger.enabled = false;
    }
}
