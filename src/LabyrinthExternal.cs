/*
 * Drives the animated title scene through an animator that idles, plays a randomly timed
 * interactive clip, and plays an exit clip when a run starts. Helmet pieces are shown only for
 * that exit. Nothing in Update runs until Initialize has wired the animation-event relay to the
 * two callbacks, cached the state hashes and reset the animator. A start requested through
 * PlayerStartRun is deferred until the animator settles in Idle or Interactive, and LateUpdate
 * clears the request bools once the animator has left Idle.
 */
using UnityEngine;

public class LabyrinthExternal : MonoBehaviour
{
    public Animator leoApisAnimator;
    public GameObject[] helmetPieces;
    public GameObject externalIllustration;
    public Transform externalCamera;
    public TweenPosition tweenCameraPosition;
    public LabyrinthExternalEvent labyrinthExternalEvent;

    public GameObject egyxosLogo;
    public GameObject egyxosLogoRU;

    public System.Action startTransformationCallback;
    public System.Action exitAnimationEndCallback;

    public bool externalTest = false;

    private int idleStateHash;
    private int interactiveStateHash;
    private int outStateHash;

    private float interactiveTime;
    private float interactiveTimer;
    private bool initialized;
    private bool playerStartRun;

    private float titleTimer;
    private float titleTime = 8f;

    public void Initialize()
    {
        // Animation events raised on the relay component are forwarded to whatever handlers are
        // assigned to the two public callbacks.
        labyrinthExternalEvent.transformationEvent = OnStartTransformationEvent;
        labyrinthExternalEvent.exitAnimationEvent = OnExitAnimationEndEvent;

        idleStateHash = Animator.StringToHash("Base Layer.Idle");
        interactiveStateHash = Animator.StringToHash("Base Layer.Interactive");
        outStateHash = Animator.StringToHash("Base Layer.Out");

        // Reset also draws the first random wait before the interactive clip plays.
        Reset();

        externalIllustration.SetActive(true);
        titleTimer = 0f;

        // Exactly one logo is active, and the Russian one is shown only when the stored language
        // is Russian.
        egyxosLogo.SetActive(UserData.Language != SystemLanguage.Russian);
        egyxosLogoRU.SetActive(UserData.Language == SystemLanguage.Russian);

        initialized = true;
    }

    public void Update()
    {
        if (!initialized)
        {
            // In test mode the scene initializes itself on its first frame; otherwise Update does
            // nothing until Initialize is called.
            if (externalTest)
            {
                Initialize();
            }

            return;
        }

        if (Input.anyKeyDown && externalTest)
        {
            // In test mode any key starts the exit from Idle or Interactive, and once in Out it
            // rewinds to the idle loop.
            if (idleStateHash == leoApisAnimator.GetCurrentAnimatorStateInfo(0).nameHash ||
                interactiveStateHash == leoApisAnimator.GetCurrentAnimatorStateInfo(0).nameHash)
            {
                StartRun();
            }
            else if (outStateHash == leoApisAnimator.GetCurrentAnimatorStateInfo(0).nameHash)
            {
                Reset();
            }
        }

        interactiveTimer += Time.deltaTime;

        if (interactiveTimer >= interactiveTime)
        {
            interactiveTimer = 0;
            // Each wait is redrawn between 17 and 25 seconds, so the interactive clip never plays
            // on a fixed rhythm.
            interactiveTime = Random.Range(17f, 25f);

            leoApisAnimator.SetBool("Interactive", true);
        }

        // The deferred start waits until the animator is out of any transition and in Idle or
        // Interactive, the same states the test keys accept.
        if (playerStartRun && !leoApisAnimator.IsInTransition(0) &&
            (idleStateHash == leoApisAnimator.GetCurrentAnimatorStateInfo(0).nameHash ||
            interactiveStateHash == leoApisAnimator.GetCurrentAnimatorStateInfo(0).nameHash))
        {
            playerStartRun = false;
            StartRun();
        }

        if (externalIllustration.activeSelf)
        {
            titleTimer += Time.deltaTime;
            // The illustration hides itself once titleTime, 8 seconds counted from Initialize, has
            // passed.
            if (titleTimer > titleTime)
            {
                externalIllustration.SetActive(false);
            }
        }
    }

    public void Reset()
    {
        leoApisAnimator.SetBool("Out", false);
        leoApisAnimator.SetBool("Interactive", false);
        leoApisAnimator.SetBool("Reset", true);

        foreach (GameObject obj in helmetPieces)
        {
            obj.SetActive(false);
        }

        interactiveTimer = 0;
        interactiveTime = Random.Range(17f, 25f);

        playerStartRun = false;
    }

    public void PlayerStartRun()
    {
        playerStartRun = true;
    }

    public void StartRun()
    {
        leoApisAnimator.SetBool("Out", true);

        foreach (GameObject obj in helmetPieces)
        {
            obj.SetActive(true);
        }
    }

    public void LateUpdate()
    {
        // When a transition ends in any state other than Idle, Out and Interactive are cleared so
        // each request acts once. Back in Idle, the Reset bool set by Reset is cleared the same
        // way.
        if (!leoApisAnimator.IsInTransition(0))
        {
            if (idleStateHash != leoApisAnimator.GetCurrentAnimatorStateInfo(0).nameHash)
            {
                leoApisAnimator.SetBool("Out", false);
                leoApisAnimator.SetBool("Interactive", false);
            }
            else
            {
                leoApisAnimator.SetBool("Reset", false);
            }
        }
    }

    void OnStartTransformationEvent()
    {
        if (startTransformationCallback != null)
            startTransformationCallback();
    }

    void OnExitAnimationEndEvent()
    {
        if (exitAnimationEndCallback != null)
            exitAnimationEndCallback();
    }
}
