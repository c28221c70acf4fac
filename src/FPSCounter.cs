/*
 * Measures the frame rate over short intervals and shows it on the UILabel on the same object,
 * which starts hidden and is toggled with the T key. Start launches a coroutine that samples frame
 * count and real time every `frequency` seconds and stores the rounded rate in fps. The coroutine
 * rewrites the label only when the value changes while the label is shown.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(UILabel))]
public class FPSCounter : MonoBehaviour
{
    UILabel label;
    public float frequency = 0.5f;
    /// <summary>
    /// -1 means no interval has finished yet, and Update relies on it to leave the text alone until
    /// then.
    /// </summary>
    public int fps = -1;

    void Start()
    {
        label = GetComponent<UILabel>();
        label.enabled = false;
        StartCoroutine(FPS());
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.T))
        {
            label.enabled = !label.enabled;
            // The last reading shows at once; a steady rate would otherwise never be written.
            if (fps >= 0) label.text = "" + fps + " fps";
        }
    }

    IEnumerator FPS()
    {
        while (true)
        {
            int lastFrameCount = Time.frameCount;
            float lastTime = Time.realtimeSinceStartup;
            yield return new WaitForSeconds(frequency);
            float timeSpan = Time.realtimeSinceStartup - lastTime;
            int frameCount = Time.frameCount - lastFrameCount;
            int oldFps = this.fps;
            // The rate is divided by the measured real time, not by frequency, so any overshoot of
            // the wait is absorbed. For example, 31 frames over 0.52 s rounds to 60.
            this.fps = Mathf.RoundToInt(frameCount / timeSpan);
            if (this.fps != oldFps && label.enabled)
                label.text = "" + this.fps + " fps";
        }
    }
}
