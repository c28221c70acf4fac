/*
 * Counts down on screen and then restarts play. Enter sets count to 4 with the timer at 0, so the
 * first Update drops straight to 3 and shows it. Each later step waits digitDuration seconds,
 * showing 2 and then 1, and the step that reaches 0 fades the panel out. Unless in test mode, the
 * end plays a sound and calls Resume when fromPause is set, or Continue otherwise.
 */
using UnityEngine;
using System;
using DG.Tweening;

public class Countdown : Menu
{
    public UILabel countLabel;
    public TweenScale countTween;
    public float digitDuration;

    protected UIPanel panel;
    protected int count;
    protected float timer;
    /// <summary>
    /// Set by the caller before Enter; ContinueMenu sets it to false.
    /// </summary>
    public bool fromPause;

    public override void Initialize(MenuController controller)
    {
        base.Initialize(controller);
        panel = GetComponent<UIPanel>();
        count = 0;
    }

    public override void Enter(Action callback = null)
    {
        gameObject.SetActive(true);

        this.endCallback = callback;
        this.panel.alpha = 0f;

        count = 4;
        timer = 0f;

        DOTween.To(() => panel.alpha, alpha => panel.alpha = alpha, 1f, 0.5f * enterTime).OnComplete(() =>
        {
            OnEndCallback();
        });
    }

    public override void Exit(Action callback = null)
    {
        this.endCallback = callback;

        DOTween.To(() => panel.alpha, alpha => panel.alpha = alpha, 0f, exitTime).OnComplete(() =>
        {
            gameObject.SetActive(false);
            OnEndCallback();
        });
    }

    private void Update()
    {
        // A count of 0 means idle, so Update does nothing before the first Enter or after a
        // countdown ends.
        if (count > 0)
        {
            timer -= Time.deltaTime;

            if (timer <= 0)
            {
                count--;

                if (count <= 0)
                {
                    Exit();

                    if (!controller.testMode)
                    {
                        controller.transitionSound.Play();

                        if (fromPause)
                        {
                            controller.game.Resume();
                        }
                        else
                        {
                            controller.game.Continue();
                        }
                    }
                }
                else
                {
                    controller.clickSound.Play();

                    // Adding rather than assigning carries any overshoot from this frame into the
                    // next step, which keeps the steps digitDuration apart.
                    timer += digitDuration;

                    countLabel.text = count.ToString();
                    countTween.ResetToBeginning();
                    countTween.PlayForward();
                }
            }
        }
    }
}
