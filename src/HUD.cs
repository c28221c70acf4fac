/*
 * Drives the in-game overlay. It shows labels for distance, coins, points and multiplier, which
 * are rewritten only when a value changes; a scarab fill gauge with three staggered rims; a shield
 * icon; gem holder slots; and a feedback banner that hides on a timer. Update shows at most one
 * pop-up at a time, and only while input is enabled, taking a tutorial message first, then a
 * mission message, then queued mission-unlocked messages. messagesOnScreen works as the lock:
 * HideMessage clears it for tutorial and mission messages, while an unlocked message clears it by
 * itself after sliding back out. Reset returns every widget to its state at the start of a run.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class HUD : Menu
{
    public enum FeedbackType
    {
        FIRE_GEM,
        AIR_GEM,
        WATER_GEM,
        SHIELD,
        FAST_RUN
    }

    /// <summary>
    /// This is the width that FormatLabelValue pads coin and point labels to with leading zeros.
    /// </summary>
    protected const int digitCount = 7;

    public UIButton pauseButton;
    public UILabel distanceLabel;
    /// <summary>
    /// Inserted by FormatLabelValue between the padding zeros and the digits.
    /// </summary>
    public string significantDigitColor;
    public UILabel coinLabel;
    public UILabel pointLabel;
    public UILabel multiplierLabel;
    public TweenScale multiplierBounce;
    public TweenScale scarabBounce;

    public UISprite scarabFiller;
    public UISprite[] scarabRims;
    public UISprite shieldIcon;

    public UIWidget feedback;
    public GameObject fireGemFeedback;
    public GameObject airGemFeedback;
    public GameObject waterGemFeedback;
    public GameObject shieldFeedback;
    public GameObject fastRunFeedback;

    public UISprite[] gemHolderGemIcons;

    public TweenPosition messageDialogTween;
    public UILabel messageDialogLabel;
    public GameObject messageFrame;
    public GameObject missionFrame;
    public GameObject missionUnlockedFrame;
    public GameObject tutorialMenu;

    public GameObject crossAir;

    public GameObject upArrow;
    public GameObject downArrow;
    public GameObject leftArrow;
    public GameObject rightArrow;
    public GameObject coinArrow;

    /// <summary>
    /// Set by the caller before Enter. Enter reads it to choose the longer black-overlay fade, then
    /// clears it.
    /// </summary>
    [HideInInspector]
    public bool fromMainMenu;

    protected UIPanel panel;
    public bool messagesOnScreen;
    /// <summary>
    /// A tutorial message and a mission message each hold only the latest string, since a new one
    /// overwrites an unshown one. Unlocked messages queue and show in the order they were added.
    /// </summary>
    protected List<string> missionUnlockedMessages;
    protected string tutorialMessage;
    protected string missionMessage;

    protected Tween shieldTween;
    protected Tween feedbackTween;

    /// <summary>
    /// Recomputed by each FeedbackShow from its duration.
    /// </summary>
    private float feedbackTime = 5f;
    private float feedbackShowHideTime = 0.5f;
    private bool feedbackOn;
    private float feedbackTimer;

    /// <summary>
    /// The cached values start at -1 so that the first Set call always writes its label.
    /// </summary>
    private long oldDistance = -1;
    private int oldMultiplier = -1;

    private long oldCoins = -1;
    private long oldPoints = -1;

    protected int gemIconIndex;

    // Cache delegates
    private static EventDelegate.Callback dx;
    private static EventDelegate.Callback dy;

    /// <summary>
    /// Gates the Escape key and the pop-up messages. It becomes true only after the fade-in
    /// completes.
    /// </summary>
    protected bool inputEnabled;

    public override void Initialize(MenuController controller)
    {
        base.Initialize(controller);

        panel = GetComponent<UIPanel>();

        missionUnlockedMessages = new List<string>();
        messagesOnScreen = false;

        EventDelegate.Set(pauseButton.onClick, OnPauseButtonClicked);
    }

    public override void Enter(System.Action callback = null)
    {
        gameObject.SetActive(true);

        endCallback = callback;

        panel.alpha = 0f;

        controller.overlayBlackPanel.alpha = 0f;

        DisableAllInputs();
        inputEnabled = false;

        // Coming from the main menu, the screen starts fully black and fades over 2 s before the
        // panel fades in over half of enterTime.
        if (fromMainMenu)
        {
            controller.overlayBlackPanel.alpha = 1f;

            DOTween.To(() => controller.overlayBlackPanel.alpha,
                alphaOvelay => controller.overlayBlackPanel.alpha = alphaOvelay, 0f, 2f).OnComplete(() =>
                    {
                        DOTween.To(() => panel.alpha, alpha => panel.alpha = alpha, 1f, 0.5f*enterTime).OnComplete(() =>
                            {
                                inputEnabled = true;

                                EnableStartInputs();
                                OnEndCallback();
                            });
                    });
        }
        else
        {
            DOTween.To(() => panel.alpha, alpha => panel.alpha = alpha, 1f, 0.5f*enterTime).OnComplete(() =>
                {
                    inputEnabled = true;
                    EnableStartInputs();
                    OnEndCallback();
                });
        }

        // The tweens above have already chosen their path, so clearing the flag at once only
        // affects the next Enter.
        fromMainMenu = false;
    }

    public override void Exit(System.Action callback = null)
    {
        endCallback = callback;
        DisableAllInputs();
        inputEnabled = false;

        DOTween.To(() => panel.alpha, alpha => panel.alpha = alpha, 0f, exitTime).OnComplete(() =>
            {
                gameObject.SetActive(false);
                OnEndCallback();
            });
    }

    protected void OnPauseButtonClicked()
    {
        controller.clickSound.Play();
        controller.transitionSound.Play();

        Exit();
        controller.pauseMenu.Enter();

        if (controller.game != null)
        {
            controller.game.Pause();
        }
    }

    private void Update()
    {
        if (inputEnabled)
        {
            // Escape behaves exactly like the pause button.
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                OnPauseButtonClicked();
            }

            // Show messages if requested
            if (tutorialMessage != null && !messagesOnScreen)
            {
                messagesOnScreen = true;
                messageDialogLabel.text = tutorialMessage;
                tutorialMessage = null;

                messageFrame.SetActive(true);
                missionFrame.SetActive(false);
                missionUnlockedFrame.SetActive(false);

                // Snapping the dialog to its start position makes each message slide in from the
                // same place.
                messageDialogTween.cachedTransform.position = messageDialogTween.from;
                messageDialogTween.delay = 0;
                messageDialogTween.SetOnFinished(() => { });
                messageDialogTween.PlayForward();
            }
            else if (missionMessage != null && !messagesOnScreen)
            {
                messagesOnScreen = true;
                messageDialogLabel.text = missionMessage;
                missionMessage = null;

                messageFrame.SetActive(false);
                missionFrame.SetActive(true);
                missionUnlockedFrame.SetActive(false);

                messageDialogTween.cachedTransform.position = messageDialogTween.from;
                messageDialogTween.delay = 0;
                messageDialogTween.SetOnFinished(() => { });
                messageDialogTween.PlayForward();
            }
            else if (missionUnlockedMessages != null && missionUnlockedMessages.Count > 0 && !messagesOnScreen)
            {
                messagesOnScreen = true;
                messageDialogLabel.text = missionUnlockedMessages[0];
                missionUnlockedMessages.RemoveAt(0);

                messageFrame.SetActive(false);
                missionFrame.SetActive(false);
                missionUnlockedFrame.SetActive(true);

                messageDialogTween.cachedTransform.position = messageDialogTween.from;
                messageDialogTween.delay = 0;
                // An unlocked message slides in, then plays back out after a 1 s delay. Its last
                // handler clears the lock so the next queued message can show. The delay is set
                // back to 0 the next time a message shows.
                messageDialogTween.PlayForward();
                messageDialogTween.SetOnFinished(() =>
                    {
                        messageDialogTween.delay = 1;
                        messageDialogTween.PlayReverse();
                        messageDialogTween.SetOnFinished(() => { messagesOnScreen = false; });
                    });
            }
        }

        // The feedback countdown runs even while input is disabled.
        if (feedbackOn)
        {
            feedbackTimer += Time.deltaTime;
            if (feedbackTimer >= feedbackTime)
            {
                FeedbackHide();
            }
        }
    }

    public void Reset()
    {
        SetCoins(0);
        SetPoints(0);
        SetMultiplier(GameplayData.PowerUpMultiplierValue());
        SetDistance(0);

        // SetScarabRim(0) leaves rims 1 and 2 at 0.05 and 0.1, so the loop below sets every rim to
        // zero.
        SetScarabFill(0);
        SetScarabRim(0);

        FeedbackReset();
        ShieldReset();

        scarabFiller.fillAmount = 0;
        for (int i = 0; i < scarabRims.Length; i++)
        {
            scarabRims[i].fillAmount = 0;
        }

        GemHolderReset();

        missionUnlockedMessages.Clear();
        messagesOnScreen = false;
        // The dialog snaps back off screen at once, without a reverse tween.
        messageDialogTween.cachedTransform.position = messageDialogTween.from;
        tutorialMenu.SetActive(false);
    }

    private void BounceMultiplier()
    {
        multiplierBounce.ResetToBeginning();
        // When the bounce finishes, the rim progress empties, so it restarts after each multiplier
        // change.
        multiplierBounce.SetOnFinished(() => SetScarabRim(0));
        multiplierBounce.PlayForward();
    }

    private void BounceScarab()
    {
        scarabBounce.ResetToBeginning();
        scarabBounce.SetOnFinished(() => SetScarabFill(0));
        scarabBounce.PlayForward();
    }

    public void SetScarabFill(float percentage)
    {
        scarabFiller.fillAmount = Mathf.Clamp01(percentage);
        // A value of 1 or more shows a full gauge, bounces, and then empties it. Example: 1.3
        // fills, bounces, then goes to 0.
        if (percentage >= 1)
        {
            BounceScarab();
        }
    }

    public void SetScarabRim(float percentage)
    {
        // Rims are staggered by 0.05 each; example: 0.5 gives 0.5, 0.55 and 0.6. At least three
        // rims must be assigned.
        scarabRims[0].fillAmount = Mathf.Clamp01(percentage);
        scarabRims[1].fillAmount = Mathf.Clamp01(percentage + .05f);
        scarabRims[2].fillAmount = Mathf.Clamp01(percentage + .1f);
    }

    public void SetDistance(long value)
    {
        // Skipping equal values avoids rebuilding label text on every frame.
        if (oldDistance != value)
        {
            oldDistance = value;
            distanceLabel.text = value.ToString();
        }
    }

    public void SetMultiplier(int value)
    {
        if (oldMultiplier != value)
        {
            oldMultiplier = value;
            multiplierLabel.text = value.ToString();

            // A value of 1 updates the text without a bounce. Any other change bounces, and that
            // bounce also empties the rims.
            if (value != 1)
            {
                BounceMultiplier();
            }
        }
    }

    public void SetCoins(long value)
    {
        if (oldCoins != value)
        {
            oldCoins = value;
            coinLabel.text = FormatLabelValue(value);
        }
    }

    public void SetPoints(long value)
    {
        if (oldPoints != value)
        {
            oldPoints = value;
            pointLabel.text = FormatLabelValue(value);
        }
    }

    /// <summary>
    /// Puts zero padding before the colour code so the padding draws in the label's base colour.
    /// For value 42, log10(42) floors to 1, so two digits: five zeros, then the colour, then "42".
    /// </summary>
    private string FormatLabelValue(long value)
    {
        // Max(1, value) lets 0 count as one digit. When a value has more than digitCount digits,
        // the zero count is negative, the loop does not run, and no padding is added.
        int num = Mathf.FloorToInt(Mathf.Log10(Mathf.Max(1, value))) + 1;
        int numberZeros = digitCount - num;

        System.Text.StringBuilder builder = new System.Text.StringBuilder();
        for (int i = 0; i < numberZeros; ++i)
        {
            builder.Append('0');
        }

        builder.Append(significantDigitColor);
        builder.Append(value);

        return builder.ToString();
    }

    public void ShowMissionUnlockMessage(string message)
    {
        missionUnlockedMessages.Add(message);
    }

    public void ShowTutorialMessage(string message)
    {
        tutorialMessage = message;
    }

    public void ShowMissionMessage(string message)
    {
        missionMessage = message;
    }

    public void HideMessage()
    {
        if (messagesOnScreen)
        {
            messageDialogTween.SetOnFinished(() =>
                {
                    messagesOnScreen = false;
                });
            // The finish handler is replaced first, so reversing clears the lock. This also
            // overrides the delayed reverse of an unlocked message that is still showing.
            messageDialogTween.PlayReverse();
        }
    }

    public void ShieldShow()
    {
        // The icon fades in over 0.5 s and the shield feedback banner also shows.
        shieldIcon.alpha = 0;
        shieldIcon.gameObject.SetActive(true);
        shieldTween = DOTween.To(() => shieldIcon.alpha,
            alpha => shieldIcon.alpha = alpha, 1f, .5f).OnComplete(() =>
            {
                shieldTween = null;
            });

        FeedbackShow(FeedbackType.SHIELD);
    }

    public void ShieldHide()
    {
        // After the fade the icon stays active at alpha 0; only ShieldReset deactivates it.
        shieldIcon.alpha = 1f;
        shieldIcon.gameObject.SetActive(true);
        shieldTween = DOTween.To(() => shieldIcon.alpha,
            alpha => shieldIcon.alpha = alpha, 0f, .5f).OnComplete(() =>
            {
                shieldTween = null;
            });
    }

    public void ShieldReset()
    {
        if (shieldTween != null)
        {
            // Killing the tween stops a running fade from changing the icon after the reset.
            shieldTween.Kill();
            shieldTween = null;
        }
        shieldIcon.gameObject.SetActive(false);
    }

    public void GemHolderSetFireGem()
    {
        GemHolderSetGem("fireGem");
        FeedbackShow(FeedbackType.FIRE_GEM);
    }

    public void GemHolderSetAirGem()
    {
        GemHolderSetGem("airGem");
        FeedbackShow(FeedbackType.AIR_GEM);
    }

    public void GemHolderSetWaterGem()
    {
        GemHolderSetGem("waterGem");
        FeedbackShow(FeedbackType.WATER_GEM);
    }

    private void GemHolderSetGem(string spriteName)
    {
        // When every slot is filled, the next gem first resets the holder. With three slots, the
        // fourth gem goes into slot 0 and the others dim.
        if (gemIconIndex >= gemHolderGemIcons.Length) GemHolderReset();
        gemHolderGemIcons[gemIconIndex].spriteName = spriteName;
        gemHolderGemIcons[gemIconIndex].alpha = 1f;
        gemIconIndex++;
    }

    public void GemHolderReset()
    {
        gemIconIndex = 0;
        for (int i = 0; i < gemHolderGemIcons.Length; ++i)
        {
            if (i == 0)
            {
                // Slots 0 to 2 get fixed sprites and any later slot keeps its sprite; every slot
                // dims to half alpha.
                gemHolderGemIcons[i].spriteName = "fireGem";
            }
            else if (i == 1)
            {
                gemHolderGemIcons[i].spriteName = "airGem";
            }
            else if (i == 2)
            {
                gemHolderGemIcons[i].spriteName = "waterGem";
            }

            gemHolderGemIcons[i].alpha = .5f;
        }
    }

    public void FeedbackShow(FeedbackType type, float fbTime = 5f)
    {
        // A fade still running is killed, so its completion cannot hide the new feedback.
        if (feedbackTween != null)
        {
            feedbackTween.Kill();
        }
        feedbackTimer = 0f;
        feedbackOn = true;

        // All banners are turned off first so that only the chosen type shows.
        fireGemFeedback.SetActive(false);
        airGemFeedback.SetActive(false);
        waterGemFeedback.SetActive(false);
        shieldFeedback.SetActive(false);
        fastRunFeedback.SetActive(false);

        // The banner starts to hide once the timer reaches this value. With the default of 5 s, it
        // fades in over 0.5 s, starts hiding at 4 s, and is gone at 4.5 s.
        feedbackTime = fbTime - feedbackShowHideTime*2;

        switch (type)
        {
            case FeedbackType.AIR_GEM:
                airGemFeedback.SetActive(true);
                break;
            case FeedbackType.FIRE_GEM:
                fireGemFeedback.SetActive(true);
                break;
            case FeedbackType.WATER_GEM:
                waterGemFeedback.SetActive(true);
                break;
            case FeedbackType.SHIELD:
                shieldFeedback.SetActive(true);
                break;
            case FeedbackType.FAST_RUN:
                fastRunFeedback.SetActive(true);
                break;
        }

        feedback.alpha = 0;
        feedback.gameObject.SetActive(true);
        feedbackTween = DOTween.To(() => feedback.alpha,
                alpha => feedback.alpha = alpha, 1f, feedbackShowHideTime).OnComplete(() =>
        {
            feedbackTween = null;
        });
    }

    private void FeedbackHide()
    {
        feedbackOn = false;

        // The fade-out starts from full alpha even if the fade-in had not finished. The banner is
        // deactivated only when the fade ends.
        feedback.alpha = 1;
        feedback.gameObject.SetActive(true);
        feedbackTween = DOTween.To(() => feedback.alpha,
                                   alpha => feedback.alpha = alpha, 0f, feedbackShowHideTime).OnComplete(() =>
                                                                                                           {
                                                                                                               feedbackTween = null;
                                                                                                               feedback.gameObject.SetActive(false);
                                                                                                           });
    }

    private void FeedbackReset()
    {
        if (feedbackTween != null)
        {
            feedbackTween.Kill();
            feedbackTween = null;
        }
        feedback.gameObject.SetActive(false);
        feedbackOn = false;
        feedbackTimer = 0f;
        // Restores the default duration so that Update has a valid value before any FeedbackShow.
        feedbackTime = 5f;
    }
}
