/*
 * Fades a widget in from transparent and spins its rings, using unscaled time so Time.timeScale
 * does not slow or stop the animation.
 */
using UnityEngine;

public class CrossAir : MonoBehaviour
{
    public float fadingSpeed;
    public float rotationSpeed;

    protected UIWidget widget;
    public Transform[] circles;
    public Transform[] circleShadows;

    private void Awake()
    {
        widget = GetComponent<UIWidget>();
        widget.alpha = 0f;
    }

    private void Update()
    {
        widget.alpha = Mathf.Clamp01(widget.alpha + fadingSpeed * Time.unscaledDeltaTime);

        for (int i = 0; i < circles.Length; i++)
        {
            // Ring i turns (i+1) times rotationSpeed degrees per second, with even-index rings
            // turning the other way; each shadow turns with its ring, so circleShadows needs at
            // least as many entries as circles.
            float rotation = (i + 1) * rotationSpeed * Time.unscaledDeltaTime;
            if (i%2 == 0){
                rotation = rotation*-1;
            }
            circles[i].Rotate(0, 0, rotation);
            circleShadows[i].Rotate(0, 0, rotation);
        }
    }
}
