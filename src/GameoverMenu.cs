/*
 * Runs the end-of-run screen. Enter fades the panel in, fills the mission widgets from the two
 * lists stored by SetMissions, and slides the two buttons from their start positions to their
 * layout positions. When the slide finishes, the Animate coroutine counts coins, then distance,
 * then mission bonus points up into the labels, with sounds and scale bounces. Exit fades the
 * panel out and only then stops that coroutine. The power-up button resets the run and opens the
 * power-up menu; the home button goes to the main menu in test mode, and otherwise calls the
 * game's Home.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class GameoverMenu : Menu
{
    public UIButton powerUpButton;
    public UIButton homeButton;

    public UILabel coinLabel;
    public TweenScale coinBounce;
    public UILabel distanceLabel;
    public TweenScale distanceBounce;
    public UILabel multiplierLabel;
    public TweenScale multiplierBounce;
    public UILabel pointLabel;
    public UILabel pointDeltaLabel;
    public TweenScale pointBounce;
    public TweenScale pointDeltaBounce;

    public Transform effectRotation;
    /// <summary>
    /// Added in Update, scaled by unscaled delta time, as an Euler rotation about the z axis, in
    /// degrees per second.
    /// </summary>
    private Vector3 effectRotationSpeed = new Vector3(0, 0, -7);

    public GameObject powerUpsNotificationFrame;
    public UILabel powerUpsNotificationLabel;

    protected UIPanel panel;
    protected Vector3 powerUpButtonPosition;
    protected Vector3 homeButtonPosition;
    public Vector3 powerUpButtonStartPosition;
    public Vector3 homeButtonStartPosition;
    protected IEnumerator animationCoroutine;
        
    protected int currentBling;

    public MissionWidget[] missionWidgets;
    public TweenScale[] missionBounces;
    public GameObject missionsList;
    public GameObject missionsCompletedText;

    /// <summary>
    /// These are units counted per second before Animate multiplies them by its speedFactor. Coins
    /// and distance share maxTime as a target total duration; pointSpeed is used unscaled for
    /// mission points.
    /// </summary>
    protected float coinSpeed = 100f;
    protected float distanceSpeed = 1000f;
    protected float maxTime = 5f;
    protected float pointSpeed = 5000f;

    /// <summary>
    /// Both lists are only references set by SetMissions, and Enter reads them. SetMissions must
    /// therefore run before Enter, or Enter throws on a null list.
    /// </summary>
    protected List<Mission> unlockedMissions;
    protected List<Mission> lockedMissions;


    public override void Initialize(MenuController controller)
    {
        base.Initialize(controller);

        panel = GetComponent<UIPanel>();
        // The positions from the scene layout are saved here as slide targets. Enter moves the
        // buttons away to the start positions, so Initialize must run before the first Enter.
        powerUpButtonPosition = powerUpButton.transform.localPosition;
        homeButtonPosition = homeButton.transform.localPosition;

        EventDelegate.Set(powerUpButton.onClick, OnPowerUpButtonClicked);
        EventDelegate.Set(homeButton.onClick, OnHomeButtonClicked);

        currentBling = 0; 
    }

    public override void Enter(System.Action callback = null)
    {
        gameObject.SetActive(true);
        endCallback = callback;
        panel.alpha = 0;
        DisableAllInputs();

        // Widgets are filled with unlocked missions first, then locked ones, and any widget left
        // over gets a null mission. Example: 3 widgets, 1 unlocked and 5 locked gives unlocked[0],
        // locked[0], locked[1].
        int unlockedCounter = 0;
        int lockedCounter = 0;
        for (int i = 0; i < missionWidgets.Length; ++i)
        {
            Mission mission = null;
            bool isUnlocked = false;
            if (unlockedCounter < unlockedMissions.Count)
            {
                mission = unlockedMissions[unlockedCounter];
                isUnlocked = true;
                unlockedCounter++;
            }
            else if (lockedCounter < lockedMissions.Count)
            {
                mission = lockedMissions[lockedCounter];
                isUnlocked = false;
                lockedCounter++;
            }

            missionWidgets[i].SetMission(mission, isUnlocked);
        }

        // This reads the mission manager's own locked list, not the lockedMissions field. The
        // "completed" text shows only when that list and the unlocked list are both empty.
        if (controller.game.missionManager.lockedMissions.Count > 0 || unlockedMissions.Count > 0)
        {
            missionsList.SetActive(true);
            missionsCompletedText.SetActive(false);
        }
        else
        {
            missionsList.SetActive(false);
            missionsCompletedText.SetActive(true);
        }

        if (!controller.testMode)
        {
            controller.game.blurEnabled = true;
        }

        pointDeltaLabel.enabled = false;

        // Every checkmark starts hidden so that Animate can reveal them one by one for unlocked
        // widgets.
        for (int lockedMissionIndex = 0; lockedMissionIndex < missionWidgets.Length; lockedMissionIndex++)
        {
            missionWidgets[lockedMissionIndex].checkmark.SetActive(false);
        }
            
        this.powerUpButton.transform.localPosition = this.powerUpButtonStartPosition;
        this.homeButton.transform.localPosition = this.homeButtonStartPosition;

        coinLabel.text = "0";
        multiplierLabel.text = GameplayData.PowerUpMultiplierValue().ToString();
        pointLabel.text = "0";
        distanceLabel.text = "0";

        CheckNotificationPowerUp();
                
        // The fade takes half of enterTime and the button slide takes the other half. Counting,
        // inputs and the end callback all start when the slide completes, so the callback fires as
        // counting begins, not when it ends.
        DOTween.To(() => panel.alpha, alpha => panel.alpha = alpha, 1, .5f * enterTime).OnComplete(() =>
        {
            powerUpButton.transform.DOLocalMove(powerUpButtonPosition, .5f * enterTime);
            homeButton.transform.DOLocalMove(homeButtonPosition, .5f * enterTime).
                OnComplete(() =>
                {
                    animationCoroutine = this.Animate();
                    StartCoroutine(animationCoroutine);

                    EnableStartInputs();
                    OnEndCallback();
                });
        });
    }

    public void Update()
    {
        // Unscaled time keeps the effect spinning even when the time scale is zero.
        effectRotation.Rotate(effectRotationSpeed*Time.unscaledDeltaTime);
    }

    private IEnumerator Animate()
    {
        EgyxosGame game = controller.game;

        long coins = 0;
        long multiplierCoins = 0;
        int multiplier = GameplayData.PowerUpMultiplierValue();
        long distance = 0;
        long points = 0;

        // For example, 300 coins take 3 s and 4000 distance takes 4 s, a total of 7 s, so
        // speedFactor is 7/5 = 1.4 and both counts end in about 5 s. Totals under 5 s keep a
        // factor of 1.
        float totalTime = game.coins/coinSpeed + game.distance/distanceSpeed;
        float speedFactor = Mathf.Max(1, totalTime/maxTime);

        controller.blingSound.Play();

        // Animate just the coins
        float timer = 0f;
        while (coins < game.coins)
        {
            // The timer collects fractional units; each frame only whole units are moved, and the
            // remainder carries to the next frame. It uses scaled Time.deltaTime, so counting
            // follows the game clock.
            timer += Time.deltaTime*coinSpeed*speedFactor;
            long delta = System.Math.Min((long)timer, game.coins - coins);
            if (delta > 0)
            {
                timer -= delta;
                coins += delta;
                // Digits are grouped in threes with spaces, and a zero still shows as one digit.
                coinLabel.text = coins.ToString("### ### ### ##0");

                // Each coin is worth 25 × multiplier points. The multiplier rises after multiplier
                // × 50 coins, and any excess coins carry over. Example starting at 1: the first 50
                // coins give 1250 points, and the next 100 coins give 50 each.
                for (int i = 0; i < delta; i++)
                {
                    points += multiplier * 25;
                    multiplierCoins++;

                    int nextMultiplierThreshold = multiplier * 50;
                    if (multiplierCoins >= nextMultiplierThreshold)
                    {
                        multiplierCoins -= nextMultiplierThreshold;
                        multiplier++;
                        multiplierLabel.text = multiplier.ToString();
                        multiplierBounce.ResetToBeginning();
                        multiplierBounce.PlayForward();
                    }
                }

                pointLabel.text = points.ToString("### ### ### ##0");
            }
            yield return null;
        }

        coinBounce.ResetToBeginning();
        coinBounce.PlayForward();

        controller.blingSound.Stop();
        controller.finalBlingSound.Play();
        // This pause lasts one second of scaled time. The loop yields before adding time, so it
        // always waits at least one frame.
        timer = 0;
        while (timer < 1f)
        {
            yield return null;
            timer += Time.deltaTime;
        }
        controller.blingSound.Play();

        // Animate just the distance
        timer = 0f;
        // The game distance is cast to long, so any fraction is dropped. Each distance unit adds
        // one point.
        while (distance < (long)game.distance)
        {
            timer += Time.deltaTime*distanceSpeed*speedFactor;
            long delta = System.Math.Min((long)timer, (long)game.distance - distance);
            if (delta > 0)
            {
                timer -= delta;
                distance += delta;
                points += delta;
                distanceLabel.text = distance.ToString("### ### ### ##0");
                pointLabel.text = points.ToString("### ### ### ##0");
            }
            yield return null;
        }

        distanceBounce.ResetToBeginning();
        distanceBounce.PlayForward();

        controller.blingSound.Stop();
        controller.finalBlingSound.Play();
        timer = 0;
        while (timer < 1f)
        {
            yield return null;
            timer += Time.deltaTime;
        }

        // Animate just the unlocked missions
        pointDeltaBounce.ResetToBeginning();
        // Each unlocked widget gets its checkmark and a bounce, and adds level × 50 to a pending
        // bonus, with 0.4 s between widgets. Example: levels 2 and 3 show "+ 100", then "+ 250".
        long pointDelta = 0;
        bool missionUnlocked = false;
        for (int i = 0; i < missionWidgets.Length; i++)
        {
            if (missionWidgets[i].isUnlocked)
            {
                missionWidgets[i].checkmark.SetActive(true);
                missionBounces[i].ResetToBeginning();
                missionBounces[i].PlayForward();
                controller.finalBlingSound.Play();

                pointDelta += (long)missionWidgets[i].mission.level * 50;
                pointDeltaLabel.enabled = true;
                pointDeltaLabel.text = "+ " + pointDelta.ToString("### ### ### ##0");
                pointDeltaBounce.PlayForward();

                missionUnlocked = true;

                timer = 0;
                while (timer < 0.4f)
                {
                    yield return null;
                    timer += Time.deltaTime;
                }
            }
        }

        if (missionUnlocked)
        {
            timer = 0;
            while (timer < 0.6f)
            {
                yield return null;
                timer += Time.deltaTime;
            }

            controller.blingSound.Play();

            // Animate the mission points
            while (pointDelta > 0)
            {
                timer += Time.deltaTime * pointSpeed;
                long delta = (long)timer;
                if (delta > 0)
                {
                    timer -= delta;
                    // The clamp stops the last step from moving more than what remains, so
                    // pointDelta ends at exactly zero.
                    delta = System.Math.Min(delta, pointDelta);
                    pointDelta -= delta;
                    points += delta;
                    pointDeltaLabel.text = "+ " + pointDelta.ToString("### ### ### ##0");
                    pointLabel.text = points.ToString("### ### ### ##0");
                }

                yield return null;
            }
        }

        pointDeltaLabel.enabled = false;
        pointBounce.ResetToBeginning();

        controller.blingSound.Stop();
        pointBounce.PlayForward();
        controller.finalBlingSound.Play();
    }

    /// <summary>
    /// The coroutine is stopped only once the fade-out completes, so counting can go on during the
    /// fade. It is null if Exit runs before any Enter has finished.
    /// </summary>
    public override void Exit(System.Action callback = null)
    {
        endCallback = callback;
        DisableAllInputs();

        if (!controller.testMode)
        {
            controller.game.blurEnabled = false;
        }
        DOTween.To(() => panel.alpha, alpha => panel.alpha = alpha, 0, exitTime).OnComplete(() =>
        {
            if (animationCoroutine != null)
            {
                StopCoroutine(animationCoroutine);
            }
            gameObject.SetActive(false);
            OnEndCallback();
        });
    }

    protected void OnPowerUpButtonClicked()
    {
        controller.clickSound.Play();
        // Exit is not awaited: the game reset and the power-up menu's Enter run at once, while
        // this panel is still fading out.
        Exit();

        // Adjust back to home camera
        controller.game.SaveAndReset();
        controller.game.cameraController.ToHomePosition();
        controller.game.labyrinthExternal.Reset();
        controller.game.labyrinthExternal.externalCamera.gameObject.SetActive(true);
        controller.game.labyrinth.SetActive(false);

        controller.powerUpMenu.Enter();
    }

    protected void OnHomeButtonClicked()
    {
        controller.transitionSound.Play();
        controller.clickSound.Play();

        Exit();

        // In test mode, go to main menu, otherwise call the adapter
        if (controller.testMode)
        {
            controller.mainMenu.Enter();
        }
        else
        {
            controller.game.Home();
        }
    }

    public void SetMissions(List<Mission> unlockedMissions, List<Mission> lockedMissions)
    {
        this.unlockedMissions = unlockedMissions;
        this.lockedMissions = lockedMissions;
    }

    private void CheckNotificationPowerUp()
    {
        // Coins shown = saved coins + this run's coins − coins already credited, so that coins
        // already added to the saved total are not counted twice. The sum is cast to int before
        // the count is taken.
        int count = controller.PowerUpsAvailableCount((int)(UserData.coins + controller.game.coins - controller.game.alreadyCreditedCoins));
        if (count > 0)
        {
            powerUpsNotificationFrame.SetActive(true);
            powerUpsNotificationLabel.text = count.ToString();
        }
        else
        {
            powerUpsNotificationFrame.SetActive(false);
        }
    }
}
