/*
 * A continue prompt showing a coin amount and a fill bar, which other code drives through
 * SetCoinAmount and SetContinueTimer. Entering turns on the game blur and clears the press flags,
 * and exiting turns the blur off. Pressing continue exits, resets the track and the HUD shield,
 * and starts the countdown in non-pause mode. In test mode, every call into controller.game and
 * controller.hud here is skipped.
 */
using UnityEngine;
using System;
using DG.Tweening;

public class ContinueMenu : Menu
{
    public UILabel coinAmountLabel;
    public UIButton continueButton;
    public UISprite continueTimeSlider;

    /// <summary>
    /// pressed follows the hold state from OnPress and OnRelease.
    /// </summary>
    [HideInInspector]
    public bool pressed;

    /// <summary>
    /// True after a press that began while not held, false after a repeated press; it is not
    /// cleared on release.
    /// </summary>
    [HideInInspector]
    public bool justPressed;

    /// <summary>
    /// Lets other code learn that continue was chosen; it is cleared on Enter.
    /// </summary>
    [HideInInspector]
    public bool continuePressed;

    protected UIPanel panel;
    protected Vector3 continueButtonPosition;

    public override void Initialize(MenuController controller)
    {
        base.Initialize(controller);
        panel = GetComponent<UIPanel>();
        continueButtonPosition = continueButton.transform.position;

        EventDelegate.Set(continueButton.onClick, OnContinueButtonClicked);
    }

    public override void Enter(Action callback = null)
    {
        gameObject.SetActive(true);

        this.endCallback = callback;
        this.panel.alpha = 0f;

        DisableAllInputs();
        if (!controller.testMode)
        {
            controller.game.blurEnabled = true;
        }

        continuePressed = false;
        pressed = false;
        continueTimeSlider.fillAmount = 0f;

        DOTween.To(() => panel.alpha, alpha => panel.alpha = alpha, 1f, 0.5f * enterTime).OnComplete(() =>
        {
            EnableStartInputs();
            OnEndCallback();
        });
    }

    public override void Exit(Action callback = null)
    {
        this.endCallback = callback;

        DisableAllInputs();

        if (!controller.testMode)
        {
            controller.game.blurEnabled = false;
        }

        DOTween.To(() => panel.alpha, alpha => panel.alpha = alpha, 0f, exitTime).OnComplete(() =>
        {
            gameObject.SetActive(false);
            OnEndCallback();
        });
    }

    public void SetCoinAmount(long amount)
    {
        coinAmountLabel.text = amount.ToString();
    }

    /// <summary>
    /// percentage is the sprite's fill fraction, from 0 for empty to 1 for full.
    /// </summary>
    public void SetContinueTimer(float percentage)
    {
        continueTimeSlider.fillAmount = percentage;
    }

    protected void OnContinueButtonClicked()
    {
        continuePressed = true;
        controller.clickSound.Play();
        Exit();

        if (!controller.testMode)
        {
            controller.game.ResetTrack(-1, false, true);
            controller.hud.ShieldReset();

            // The gem holder is reset only when all three gem counts are zero.
            if (controller.game.airGemCount == 0 && controller.game.fireGemCount == 0 && controller.game.waterGemCount == 0)
            {
                controller.hud.GemHolderReset();
            }
        }

        // With fromPause set to false, the countdown calls Continue rather than Resume when it
        // ends.
        controller.countdown.fromPause = false;
        controller.countdown.Enter();
    }

    public void OnPress()
    {
        controller.clickSound.Play();
        justPressed = !pressed;
        pressed = true;
    }

    public void OnRelease()
    {
        pressed = false;
    }
}
