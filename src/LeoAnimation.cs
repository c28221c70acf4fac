/*
 * Drives the character's Animator and the effects tied to it. Public methods such as StartRunning,
 * Shoot or Reset set Animator parameters. Update keeps the leg shadows, dust and super-run
 * particle in step with the flags those methods set. LateUpdate reads the animated "Beam" curve to
 * show, stretch and scroll the shooting beam toward beamTarget. Initialize must run before Update
 * or LateUpdate, because both use the cached animator and beam material.
 */
using System;
using UnityEngine;
using DG.Tweening;

public class LeoAnimation : MonoBehaviour
{
     


	protected Animator animator;
    public Transform calfLeft;
    public Transform calfRight;
    public Transform shadowLeft;
    public Transform shadowRight;
    public GameObject shadowCenter;

    public Vector3 beamTarget;
    public Transform beam;
    public Transform beamEnd;
    public Renderer beamRenderer;

    protected Material beamMaterial;
	protected Vector2 beamTextureScale;
    protected Transform beamRendererTransform;

    public Vector2 beamAnimationSpeed;

    /// <summary>
    /// Beam length at startup, used as the divisor that turns the current beam length into a
    /// stretch ratio.
    /// </summary>
    protected float beamRestLength;
    public bool isShooting = false;
    public GameObject dust;

    bool isSliding = false;

    public GameObject superRunParticle;

    public bool superRun = false;

    private int helmetAppearingStateHash;
    private int shootStateHash;

    /// <summary>
    /// Lets Initialize be called before Awake without Awake repeating it.
    /// </summary>
    protected bool initialized = false;

    /// <summary>
    /// Invoked from OnFootstep when set. A null listener is skipped.
    /// </summary>
    public System.Action footstepListener;

	public ObstacleAnimation shieldAnimation;

    public void Awake()
    {
        if (!initialized)
        {
            Initialize();
        }
    }

    /// <summary>
    /// Needs beamRenderer, beam and beamEnd assigned, or it throws NullReferenceException. The flag
    /// is set first, so Awake will not run it a second time.
    /// </summary>
    public void Initialize()
    {
        initialized = true;

        animator = GetComponent<Animator>();

        helmetAppearingStateHash = Animator.StringToHash("Base Layer.HelmetAppearing");
        shootStateHash = Animator.StringToHash("Base Layer.Shoot");

        // Renderer.material gives this renderer its own material instance, so the texture scale
        // and offset edits below affect only this beam.
        beamMaterial = beamRenderer.material;
        beamRendererTransform = beamRenderer.transform;
        // Original tiling, kept so each frame scales from it rather than compounding the previous
        // frame's value.
        beamTextureScale = beamMaterial.mainTextureScale;
        beamRestLength = Vector3.Distance(beam.position, beamEnd.position);

        isSliding = false;
    }

    void OnShotCompleted()
    {
        animator.SetBool("Shoot", false);
    }

    void OnFootstep()
    {
        if (footstepListener != null)
        {
            footstepListener();
        }
    }

    void Update()
    {
        UpdateShadow();

        dust.SetActive(isSliding);

        // Toggles the particle only when its state differs from superRun, avoiding a SetActive
        // call every frame.
        if (!superRunParticle.activeSelf && superRun)
            superRunParticle.SetActive(true);
        else if (superRunParticle.activeSelf && !superRun)
            superRunParticle.SetActive(false);
    }

	public void LateUpdate()
    {
        // "Beam" is read as an animated float. Above 0.7 the beam extends, between 0.1 and 0.7
        // only its origin is shown, and otherwise it is hidden.
        var val = animator.GetFloat("Beam");
        if (val > 0.7f)
        {
            isShooting = true;
            beam.gameObject.SetActive(true);
            beam.LookAt(beamTarget);

            // Lerp factor maps 0.7–1.0 to 0–1. For example, val 0.85 gives 0.5, moving the end
            // halfway to the target this frame.
            beamEnd.position = Vector3.Lerp(beamEnd.position, beamTarget, (val - 0.7f) / 0.3f);
            beamEnd.gameObject.SetActive(true);

            // Active textured beam
            var diff = Vector3.Distance(beam.position, beamEnd.position) / beamRestLength;
            beamMaterial.mainTextureScale = new Vector2(beamTextureScale.x, beamTextureScale.y * diff);
            beamRenderer.gameObject.SetActive(true);
            beamRendererTransform.localScale = new Vector3(1, diff, 1);
            Vector2 offset = beamMaterial.mainTextureOffset;
            // Repeat wraps the scrolling offset into 0–1 so it never grows without bound.
            offset.x = Mathf.Repeat(offset.x + beamAnimationSpeed.x * Time.deltaTime, 1.0f);
            offset.y = Mathf.Repeat(offset.y + beamAnimationSpeed.y * Time.deltaTime, 1.0f);
            beamMaterial.mainTextureOffset = offset;

        }
        else if(val > 0.1)
        {
            isShooting = true;
            beam.gameObject.SetActive(true);
            beam.LookAt(beamTarget);

            beamEnd.gameObject.SetActive(false);
            // Snapping the end back to the origin makes the next extension lerp start from the
            // beam's base.
            beamEnd.position = beam.position;

            beamRenderer.gameObject.SetActive(false);
        } else
        {
            isShooting = false;
            beam.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Clears every parameter first, so StartIdle begins from a known state.
    /// </summary>
    public void StartIdle()
    {
        Reset();
        animator.SetBool("StartIdle", true);
        animator.SetFloat("Speed", 0);
    }

    public void HelmetIdle()
    {
        animator.SetBool("HelmetIdle", true);
        animator.SetFloat("Speed", 0);
    }

    public void SetSpeed(float speed)
    {
        animator.SetFloat("Speed", speed);
    }

    public void StartRunning()
    {
        animator.SetFloat("Speed", 0.5f);
        superRun = false;
    }

    public void StopRunning()
    {
        animator.SetFloat("Speed", 0);
    }

    public void StartRunningFast()
    {
        animator.SetFloat("Speed", 1f);
        superRun = true;
    }

    public void HelmetAppearing()
    {
        animator.SetBool("Helmet", true);
    }

    public void StartJumping()
    {
        animator.SetBool("Jump", true);
        animator.SetBool("Fall", true);
    }

    public void StopFalling()
    {
        animator.SetBool("Fall", false);
    }

    public void StartSliding()
    {
        isSliding = true;
        animator.SetBool("Slide", true);
    }

    public void StopSliding()
    {
        isSliding = false;
        animator.SetBool("Slide", false);
    }

    public void StartFalling()
    {
        animator.SetBool("Fall", true);
    }

    public void Shoot(Vector3 target)
    {
        beamTarget = target;
        animator.SetBool("Shoot", true);
    }

    public void Impact()
    {
        animator.SetBool("Impact", true);
    }

    public void Downfall()
    {
        animator.SetBool("Downfall", true);
    }

    public void Thorns()
    {
        animator.SetBool("Thorns", true);
    }

    /// <summary>
    /// Disabling the Animator freezes the pose; Resume and Reset re-enable it.
    /// </summary>
    public void Pause()
    {
        animator.enabled = false;
    }

    public void Resume()
    {
        animator.enabled = true;
    }

    /// <summary>
    /// Returns all Animator bools and Speed to their defaults and clears the sliding and super-run
    /// flags. It does not touch the beam or shield.
    /// </summary>
    public void Reset()
    {
        animator.enabled = true;
        animator.SetBool("StartIdle", false);
        animator.SetBool("Helmet", false);
        animator.SetFloat("Speed", 0);
        animator.SetBool("Shoot", false);
        animator.SetBool("Fall", false);
        animator.SetBool("Downfall", false);
        animator.SetBool("Impact", false);
        animator.SetBool("HelmetIdle", false);
        animator.SetBool("Slide", false);
        animator.SetBool("Jump", false);
        animator.SetBool("Thorns", false);
        isSliding = false;
        superRun = false;
    }

	/// <summary>
	/// Turning on activates the shield if needed and resets its animation. Turning off only starts
	/// flashing and leaves the shield object active.
	/// </summary>
	public void ShieldOn(bool shieldOn)
	{
		if(shieldOn)
		{
			if(!shieldAnimation.gameObject.activeSelf)
			{
				shieldAnimation.gameObject.SetActive(shieldOn);
			}

			ShieldReset(shieldOn);
		}
		else
		{
			shieldAnimation.StartFlashing();
		}
	}

	public void ShieldReset(bool visible)
	{
		shieldAnimation.Reset();
		shieldAnimation.gameObject.SetActive(visible);
	}

    /// <summary>
    /// Moves each shadow to its calf in world space, then pins its local height to 0.01 so it stays
    /// just above the parent's ground plane.
    /// </summary>
    void UpdateShadow()
    {
        shadowLeft.transform.position = calfLeft.position;
        var pos = shadowLeft.transform.localPosition;
        pos.y = 0.01f;
        shadowLeft.transform.localPosition = pos;
        shadowRight.transform.position = calfRight.position;
        pos = shadowRight.transform.localPosition;
        pos.y = 0.01f;
        shadowRight.transform.localPosition = pos;
    }

    public void ShadowShow()
    {
        shadowLeft.gameObject.SetActive(true);
        shadowRight.gameObject.SetActive(true);
        shadowCenter.SetActive(true);
    }

    public void ShadowHide()
    {
        shadowLeft.gameObject.SetActive(false);
        shadowRight.gameObject.SetActive(false);
        shadowCenter.SetActive(true);
    }
}
