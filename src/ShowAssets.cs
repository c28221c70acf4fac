/*
 * Shows one of several showcase views at a time: Leo, the scorpion, the bat, or a series of
 * environment blocks, all under a pivot the player spins with horizontal mouse movement. UI
 * buttons call the public Button* methods, and each view method first hides everything, then shows
 * its model and buttons. For Leo, each action starts an animation, hides the Leo buttons and
 * stores the next reveal step in showButton. Update watches layer 0 of the animator and calls that
 * step when a new settled state is reached. So Leo's next buttons only appear once the animation
 * has moved on.
 */
using UnityEngine;

public class ShowAssets : MonoBehaviour
{
    /// <summary>
    /// Signature of the pending button-reveal step stored in showButton.
    /// </summary>
    private delegate void ShowButton();

    public GameObject leo;
    public LeoAnimation leoAnimation;
    public Animator leoAnimator;
    public Transform beamTarget;

    public GameObject scorpion;
    public ScorpionAnimation scorpionAnimation;

    public GameObject bat;
    public BatAnimation batAnimation;

    public GameObject[] environmentObjects;

    public GameObject buttonHelmet;
    public UILabel buttonHelmetText;
    public GameObject buttonNextBlock;
    public GameObject buttonIdleHelmet;
    public GameObject buttonRun;
    public GameObject buttonRunFast;
    public GameObject buttonShot;
    public GameObject buttonDownfall;
    public GameObject buttonImpact;
    public GameObject buttonSlide;
    public GameObject buttonJump;

    public GameObject buttonScorpionIdle;
    public GameObject buttonScorpionWalk;
    public GameObject buttonScorpionDisappear;

    public GameObject buttonBatAttack;
    public GameObject buttonBatDisappear;

    /// <summary>
    /// Index of the visible environment block. It is only meaningful after ShowEnvironment has run
    /// on a non-empty array.
    /// </summary>
    private int currentBlock;

    /// <summary>
    /// Multiplies the eased turn value to get degrees of pivot rotation per frame.
    /// </summary>
    public float turnSpeedFactor;
    /// <summary>
    /// Sets how fast turnSpeed eases toward the current mouse input, scaled by frame time.
    /// </summary>
    public float brakeFactor;

    protected float turnSpeed;

    /// <summary>
    /// Hash of the last settled animator state. Starting it at Idle means reaching Idle alone does
    /// not fire showButton.
    /// </summary>
    private int currentLeoAnimation;
    /// <summary>
    /// HelmetAppearing is treated as a passing state, so reaching it never reveals buttons.
    /// </summary>
    private int helmetAppearingStateHash;

    public Transform objectsPivot;

    /// <summary>
    /// Set only by Leo actions. It is null for the scorpion, bat and environment views, whose
    /// buttons are shown at once.
    /// </summary>
    private ShowButton showButton;

    public void Start ()
    {
        // Both hashes use the full "Base Layer." path so they can be compared with the animator's
        // nameHash in Update.
        currentLeoAnimation = Animator.StringToHash("Base Layer.Idle");
        helmetAppearingStateHash = Animator.StringToHash("Base Layer.HelmetAppearing");

        HideAll();
        ShowLeo();
        // Called directly because the Idle hash is already stored, so Update would not fire a
        // reveal for the first Idle.
        ShowButtonShowLeo();
        buttonHelmetText.text = "Con Casco";
    }

    private void HideEnvButtons()
    {
        buttonNextBlock.SetActive(false);
    }

    public void Update()
    {
        // GetKey quits on any frame the key is held, not only on the first press.
        if (Input.GetKey(KeyCode.Escape))
        {
            Application.Quit();
        }

        float turnValue = 0;

        // Input.anyKey is also true for mouse buttons, so holding a mouse button while moving
        // spins the pivot.
        if (Input.anyKey)
        {
            turnValue = Input.GetAxis("Mouse X");
        }

        // With no input, turnValue is 0 and turnSpeed decays toward it. For example, brakeFactor 5
        // at deltaTime 0.02 closes 10% of the gap each frame.
        turnSpeed = Mathf.Lerp(turnSpeed, turnValue, Time.deltaTime * brakeFactor);

        // The sign is reversed relative to mouse X.
        objectsPivot.Rotate(0, -turnSpeed * turnSpeedFactor, 0);

        // States are read only outside transitions, so a reveal fires on a settled state rather
        // than partway through a blend.
        if (!leoAnimator.IsInTransition(0))
        {
            var currentStateHash = leoAnimator.GetCurrentAnimatorStateInfo(0).nameHash;
            
            if (currentLeoAnimation != currentStateHash)
            {
                currentLeoAnimation = currentStateHash;
                
                // The delegate is not cleared after it runs, so it fires again on every later
                // settled state change until another action replaces it.
                if (showButton != null && currentLeoAnimation != helmetAppearingStateHash)
                {
                    showButton();
                }
            }
        }
    }

    public void ButtonShowLeo()
    {
        // Each view starts from the pivot's default facing.
        objectsPivot.rotation = Quaternion.identity;
        HideAll();
        ShowLeo();
        // Unlike Start, the helmet button here waits for Update to see a new settled state.
        showButton = ShowButtonShowLeo;
    }

    public void ButtonShowScorpion()
    {
        objectsPivot.rotation = Quaternion.identity;
        HideAll();
        ShowScorpion();
        ShowButtonScorpionWalk();
        // Cleared so that later state changes of Leo's animator cannot reshow Leo buttons while
        // another view is up.
        showButton = null;
    }

    public void ButtonShowBat()
    {
        objectsPivot.rotation = Quaternion.identity;
        HideAll();
        ShowBat();
        ShowBatButtons();
        showButton = null;
    }

    public void ButtonScorpionIdle()
    {
        scorpionAnimation.StopWalking();
        // Each scorpion toggle shows the opposite button, and the disappear button stays visible
        // in both cases.
        ShowButtonScorpionWalk();
    }

    public void ButtonScorpionWalk()
    {
        scorpionAnimation.StartWalking();
        ShowButtonScorpionIdle();
    }

    public void ButtonScorpionDisappear()
    {
        scorpionAnimation.StartFlashing();
        // After flashing starts, the Idle button is offered, the same as after walking.
        ShowButtonScorpionIdle();
    }

    public void ButtonBatAttack()
    {
        batAnimation.Attack();
    }

    public void ButtonBatDisappear()
    {
        batAnimation.StartFlashing();
    }

    private void ShowButtonShowLeo()
    {
        HideLeoButtons();
        HideEnvButtons();
        // The helmet button is the only entry point into Leo's action chain.
        buttonHelmet.SetActive(true);
    }

    public void ButtonShowHelmet()
    {
        leoAnimation.HelmetAppearing();
        HideLeoButtons();
        // Because Update skips HelmetAppearing, this step runs at the state that follows it.
        showButton = ShowButtonShowHelmet;
    }

    private void ShowButtonShowHelmet()
    {
        HideLeoButtons();
        buttonRun.SetActive(true);
    }

    private void ShowButtonScorpionIdle()
    {
        HideScorpionButtons();
        buttonScorpionIdle.SetActive(true);
        buttonScorpionDisappear.SetActive(true);
    }

    private void ShowButtonScorpionWalk()
    {
        HideScorpionButtons();
        buttonScorpionWalk.SetActive(true);
        buttonScorpionDisappear.SetActive(true);
    }

    public void ButtonIdleHelmet()
    {
        objectsPivot.rotation = Quaternion.identity;
        leoAnimation.HelmetIdle();
        HideLeoButtons();
        showButton = ShowButtonIdleHelmet;
    }

    private void ShowButtonIdleHelmet()
    {
        HideLeoButtons();
        buttonRun.SetActive(true);
    }

    public void ButtonRun()
    {
        // Sliding and falling are stopped before running starts.
        leoAnimation.StopSliding();
        leoAnimation.StopFalling();
        leoAnimation.StartRunning();
        HideLeoButtons();
        showButton = ShowButtonRun;
    }

    private void ShowButtonRun()
    {
        HideLeoButtons();
        buttonRunFast.SetActive(true);
        buttonShot.SetActive(true);
        buttonDownfall.SetActive(true);
        buttonImpact.SetActive(true);
        buttonSlide.SetActive(true);
        buttonJump.SetActive(true);
    }

    public void ButtonRunFast()
    {
        leoAnimation.StartRunningFast();
        HideLeoButtons();
        showButton = ShowButtonRunFast;
    }

    private void ShowButtonRunFast()
    {
        HideLeoButtons();
        buttonRun.SetActive(true);
    }

    public void ButtonShot()
    {
        // The shot is aimed at the current world position of beamTarget.
        leoAnimation.Shoot(beamTarget.position);
        HideLeoButtons();
        showButton = ShowButtonShot;
    }

    /// <summary>
    /// Offers the same set as ShowButtonRun, except Run itself.
    /// </summary>
    private void ShowButtonShot()
    {
        HideLeoButtons();
        buttonRunFast.SetActive(true);
        buttonShot.SetActive(true);
        buttonDownfall.SetActive(true);
        buttonImpact.SetActive(true);
        buttonSlide.SetActive(true);
        buttonJump.SetActive(true);
    }

    public void ButtonDownfall()
    {
        leoAnimation.Downfall();
        HideLeoButtons();
        showButton = ShowButtonDownfall;
    }

    private void ShowButtonDownfall()
    {
        HideLeoButtons();
        // Downfall and Impact lead only to IdleHelmet, which then leads back to Run.
        buttonIdleHelmet.SetActive(true);
    }

    public void ButtonImpact()
    {
        leoAnimation.Impact();
        HideLeoButtons();
        showButton = ShowButtonImpact;
    }

    private void ShowButtonImpact()
    {
        HideLeoButtons();
        buttonIdleHelmet.SetActive(true);
    }

    public void ButtonSlide()
    {
        leoAnimation.StartSliding();
        HideLeoButtons();
        showButton = ShowButtonSlide;
    }

    private void ShowButtonSlide()
    {
        HideLeoButtons();
        buttonRun.SetActive(true);
    }

    public void ButtonJump()
    {
        leoAnimation.StartJumping();
        HideLeoButtons();
        showButton = ShowButtonJump;
    }

    private void ShowButtonJump()
    {
        HideLeoButtons();
        buttonRun.SetActive(true);
    }

    /// <summary>
    /// Also hides the helmet button, so each Show* step leaves only the buttons it turns back on.
    /// </summary>
    private void HideLeoButtons()
    {
        buttonIdleHelmet.SetActive(false);
        buttonRun.SetActive(false);
        buttonRunFast.SetActive(false);
        buttonShot.SetActive(false);
        buttonDownfall.SetActive(false);
        buttonImpact.SetActive(false);
        buttonSlide.SetActive(false);
        buttonJump.SetActive(false);
        buttonHelmet.SetActive(false);
    }

    private void HideScorpionButtons()
    {
        buttonScorpionWalk.SetActive(false);
        buttonScorpionIdle.SetActive(false);
        buttonScorpionDisappear.SetActive(false);
    }

    private void HideBatButtons()
    {
        buttonBatAttack.SetActive(false);
        buttonBatDisappear.SetActive(false);
    }

    private void ShowBatButtons()
    {
        buttonBatAttack.SetActive(true);
        buttonBatDisappear.SetActive(true);
    }

    public void ButtonShowEnvironment()
    {
        objectsPivot.rotation = Quaternion.identity;
        HideAll();
        ShowEnvironment();
        // The next-block button is shown only in the environment view.
        buttonNextBlock.SetActive(true);
    }

    public void ButtonNextBlock()
    {
        NextBlock();
    }

    private void ShowLeo()
    {
        leo.SetActive(true);
        leoAnimation.StartIdle();
    }

    private void ShowScorpion()
    {
        scorpion.SetActive(true);
        scorpionAnimation.Reset();
    }

    private void ShowBat()
    {
        bat.SetActive(true);
        batAnimation.Reset();
    }

    /// <summary>
    /// Hides every model, block and button group so the next view starts from a blank scene.
    /// </summary>
    private void HideAll()
    {
        HideBat();
        HideScorpion();
        HideLeo();
        HideEnvironments();
        HideBatButtons();
        HideScorpionButtons();
        HideLeoButtons();
        HideEnvButtons();
    }

    private void HideBat()
    {
        bat.SetActive(false);
    }

    private void HideLeo()
    {
        leo.SetActive(false);
    }

    private void HideScorpion()
    {
        scorpion.SetActive(false);
    }

    private void ShowEnvironment()
    {
        // With an empty array nothing is shown and currentBlock keeps its old value.
        if (environmentObjects.Length > 0)
        {
            currentBlock = 0;
            environmentObjects[currentBlock].SetActive(true);
        }
    }

    /// <summary>
    /// Requires a non-empty array. It wraps around: with 3 blocks the index goes 2, then 3, which
    /// resets to 0.
    /// </summary>
    private void NextBlock()
    {
        environmentObjects[currentBlock].SetActive(false);
        currentBlock++;

        if (currentBlock >= environmentObjects.Length)
        {
            currentBlock = 0;
        }

        environmentObjects[currentBlock].SetActive(true);
    }

    private void HideEnvironments()
    {
        for (int i = 0; i < environmentObjects.Length; i++)
        {
            environmentObjects[i].SetActive(false);
        }
    }
}
