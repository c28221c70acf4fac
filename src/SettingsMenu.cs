/*
 * Runs a settings screen built from sliding sections: a main section of buttons plus language,
 * credits, quality and reset subsections. Initialize wires the button and toggle handlers and
 * seeds the toggles from UserData. Enter fades the panel in with the main section centred and the
 * others parked off-screen, and ToSection swaps sections by sliding while currentSection tracks
 * which one is shown. Preference handlers reload UserData, change one value and save it. Update
 * maps Escape to close or back and scrolls the credit labels while scrollCredits is set.
 */
using DG.Tweening;
using UnityEngine;
using System;

public class SettingsMenu : Menu
{
	public UIButton closeButton;

	public Transform mainSection;
	public Transform mainSectionButtonPivot;
	public UIButton soundButton;
	public UILabel soundLabel;
	public UIButton languageButton;
	public UIButton trailerButton;
	public UIButton creditsButton;
	public UIButton resetButton;
	public UIButton qualityButton;

	public Transform languageSection;
	public UIToggle italianToggle;
	public UIToggle englishToggle;
	public UIToggle russianToggle;
	public UIToggle frenchToggle;
	public UIButton languageBackButton;

	public Transform creditsSection;
	public UIButton creditsBackButton;

	public Transform qualitySection;
	public UIToggle highQualityToggle;
	public UIToggle mediumQualityToggle;
	public UIToggle lowQualityToggle;
	public UIButton qualityBackButton;

	public Transform resetSection;
	public UIButton resetConfirmationButton;
	public UIButton resetBackButton;

	public float transitionTime;

	protected UIPanel panel;

	public UIPanel contentPanel;
	protected Vector3 outOfScreenPosition;
	protected Transform currentSection;

	public UIPanel creditPanel;
	public Transform[] creditLabels;
	public float creditSpeed;
	protected float creditCurrentSpeed;
	public float creditPitch;
	protected Vector3[] creditStartPositions;
	protected bool scrollCredits;

	/// <summary>
	/// Vertical shift applied to the main section's button pivot when the quality button is hidden,
	/// so the remaining buttons are re-centred.
	/// </summary>
	float notAllButtonActiveOffset = -105f;
	
	public override void Initialize(MenuController controller)
	{
		base.Initialize(controller);

		panel = GetComponent<UIPanel>();

		// One panel width to the right, e.g. a width of 720 gives (720, 0, 0); ToSection negates
		// it to park the main section on the left.
		outOfScreenPosition = Vector3.right * contentPanel.width;

        #region event delegation

		EventDelegate.Set(closeButton.onClick, OnCloseButtonClicked);
		
		EventDelegate.Set(soundButton.onClick, OnSoundButtonClicked);
		
		EventDelegate.Set(languageButton.onClick, OnLanguageButtonClicked);
		
		EventDelegate.Set(trailerButton.onClick, OnTrailerButtonClicked);
		
		EventDelegate.Set(creditsButton.onClick, OnCreditsButtonClicked);
		
		EventDelegate.Set(resetButton.onClick, OnResetButtonClicked);

		EventDelegate.Set(qualityButton.onClick, OnQualityButtonClicked);


		// The toggles are seeded before their onChange handlers are added, so seeding plays no
		// sound and saves nothing; if the stored language is none of these four, all stay off.
		italianToggle.value = UserData.Language == SystemLanguage.Italian;
		englishToggle.value = UserData.Language == SystemLanguage.English;
		russianToggle.value = UserData.Language == SystemLanguage.Russian;
		frenchToggle.value = UserData.Language == SystemLanguage.French;
		
		// Add is used here, and the handlers fire on both switching on and off, which is why each
		// one checks UIToggle.current.value.
		EventDelegate.Add(italianToggle.onChange, OnItalianButtonClicked);
		EventDelegate.Add(englishToggle.onChange, OnEnglishButtonClicked);
		EventDelegate.Add(russianToggle.onChange, OnRussianButtonClicked);
		EventDelegate.Add(frenchToggle.onChange, OnFrenchButtonClicked);

		EventDelegate.Set(languageBackButton.onClick, OnBackButtonClicked);

		EventDelegate.Set(creditsBackButton.onClick, OnBackButtonClicked);


		// Level 2 maps to high, 1 to medium and 0 to low; any other stored value leaves all three
		// off.
		highQualityToggle.value = UserData.qualityLevel == 2;
		mediumQualityToggle.value = UserData.qualityLevel == 1;
		lowQualityToggle.value = UserData.qualityLevel == 0;

		EventDelegate.Add(highQualityToggle.onChange, OnHighQualityButtonClicked);
		EventDelegate.Add(mediumQualityToggle.onChange, OnMediumQualityButtonClicked);
		EventDelegate.Add(lowQualityToggle.onChange, OnLowQualityButtonClicked);

		EventDelegate.Set(qualityBackButton.onClick, OnBackButtonClicked);


		EventDelegate.Set(resetConfirmationButton.onClick, OnResetConfirmationButtonClicked);

		EventDelegate.Set(resetBackButton.onClick, OnBackButtonClicked);

        #endregion

		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			qualityButton.gameObject.SetActive(false);
			mainSectionButtonPivot.localPosition = new Vector3(0f, notAllButtonActiveOffset, 0f);
		}

        // Starting positions are kept so OnCreditsButtonClicked can restart the scroll from the
        // top each time.
        creditStartPositions = new Vector3[creditLabels.Length];
        for (int i = 0; i < creditLabels.Length; i++)
        {
            creditStartPositions[i] = creditLabels[i].transform.localPosition;
        }

        scrollCredits = false;
	}

	public override void Enter(Action callback = null)
	{
		gameObject.SetActive(true);

		endCallback = callback;
		panel.alpha = 0f;

		// Input stays disabled until the fade-in completes and EnableStartInputs runs.
		DisableAllInputs();

		mainSection.localPosition = Vector3.zero;
		mainSection.gameObject.SetActive(true);

		languageSection.localPosition = outOfScreenPosition;
		languageSection.gameObject.SetActive(false);

		creditsSection.localPosition = outOfScreenPosition;
		creditsSection.gameObject.SetActive(false);

		qualitySection.localPosition = outOfScreenPosition;
		qualitySection.gameObject.SetActive(false);

		resetSection.localPosition = outOfScreenPosition;
		resetSection.gameObject.SetActive(false);

		currentSection = mainSection;

		RefreshSoundButton();
		soundButton.GetComponent<UIToggle>().startsActive = UserData.soundOn;
		
		// The fade-in uses half of enterTime, while Exit fades over the full exitTime.
		DOTween.To(()=> panel.alpha, (alpha)=> panel.alpha = alpha, 1f, 0.5f * enterTime).OnComplete(() => {
			EnableStartInputs();
			OnEndCallback();
		});
	}

	public override void Exit(Action callback = null)
	{
		endCallback = callback;
		
		DisableAllInputs();

		DOTween.To(()=> panel.alpha, (alpha)=> panel.alpha = alpha, 0f, exitTime).OnComplete(() => {
			gameObject.SetActive(false);
			OnEndCallback();
		});
	}

	protected void ToSection(Transform toSection)
	{
		Transform fromSection = currentSection;
		Vector3 fromPosition = outOfScreenPosition;

		// Subsections enter from the right, so going forward sends main left and going back sends
		// the subsection right, with main returning from the left.
		if (currentSection == mainSection) {
			fromPosition = -fromPosition;
		}

		DisableAllInputs();

		controller.transitionSound.Play();
		
		// The outgoing section is deactivated, and input is restored, only when its tween ends;
		// both tweens use transitionTime, so they finish together.
		fromSection.DOLocalMove(fromPosition, transitionTime).OnComplete(() => {
			fromSection.gameObject.SetActive(false);
			EnableStartInputs();
		});
		
		currentSection = toSection;
		
		currentSection.gameObject.SetActive(true);
		currentSection.DOLocalMove(Vector3.zero, transitionTime);

        // Scrolling stops on every transition; OnCreditsButtonClicked sets it back to true after
        // calling this, so that order matters.
        scrollCredits = false;
	}

	protected void OnSoundButtonClicked()
	{
		controller.clickSound.Play();

		// Reloading before the flip makes the change apply to the stored data, which Save then
		// writes back.
		UserData.Load();
		UserData.soundOn = !UserData.soundOn;
		UserData.Save();

		RefreshSoundButton();
	}

	protected void RefreshSoundButton()
	{
		soundLabel.text = Localization.Get(UserData.soundOn ? "sound_on_button" : "sound_off_button");
	}

	/// <summary>
	/// Re-reads the sound label text so it follows the current language.
	/// </summary>
	void OnLocalize()
	{
		RefreshSoundButton();
	}

	protected void OnLanguageButtonClicked()
	{
		controller.clickSound.Play();

		ToSection(languageSection);
	}

	protected void OnTrailerButtonClicked()
	{
		controller.clickSound.Play();
        controller.game.ShowTrailer();
	}

	protected void OnCreditsButtonClicked()
	{
        controller.clickSound.Play();

        // Labels go back to their starting positions before the credits section slides in.
        for (int i = 0; i < creditLabels.Length; i++)
        {
            creditLabels[i].transform.localPosition = creditStartPositions[i];
        }

		ToSection(creditsSection);

        scrollCredits = true;
        // Speed starts at zero and eases up toward creditSpeed in Update.
        creditCurrentSpeed = 0f;
	}

    protected void OnResetButtonClicked()
	{
		controller.clickSound.Play();

		ToSection(resetSection);
	}

	protected void OnQualityButtonClicked()
	{
		controller.clickSound.Play();

		ToSection(qualitySection);
	}

	protected void OnHighQualityButtonClicked()
	{
		// Only the toggle being switched on acts; in testMode the quality level is not applied.
		if (UIToggle.current.value) {
			controller.clickSound.Play();
			if (!controller.testMode) controller.game.SetQualityLevel(2);
		}
	}

    protected void OnMediumQualityButtonClicked()
	{
		if (UIToggle.current.value) {
			controller.clickSound.Play();
			if (!controller.testMode) controller.game.SetQualityLevel(1);
		}
	}

    protected void OnLowQualityButtonClicked()
	{
		if (UIToggle.current.value) {
			controller.clickSound.Play();
			if (!controller.testMode) controller.game.SetQualityLevel(0);
		}
	}

	protected void OnItalianButtonClicked()
	{
		// The same on-only check keeps the toggle being switched off from saving its language.
		if (UIToggle.current.value) {
			controller.clickSound.Play();
			
			UserData.Load();
			UserData.Language = SystemLanguage.Italian;
			UserData.Save();
		}
	}

	protected void OnEnglishButtonClicked()
	{
		if (UIToggle.current.value) {
			controller.clickSound.Play();

			UserData.Load();
			UserData.Language = SystemLanguage.English;
			UserData.Save();
		}
	}

	protected void OnRussianButtonClicked()
	{
		if (UIToggle.current.value) {
			controller.clickSound.Play();

			UserData.Load();
			UserData.Language = SystemLanguage.Russian;
			UserData.Save();
		}
	}

	protected void OnFrenchButtonClicked()
	{
		if (UIToggle.current.value) {
			controller.clickSound.Play();
			UserData.Load();
			UserData.Language = SystemLanguage.French;
			UserData.Save();
		}
	}

	protected void OnResetConfirmationButtonClicked()
	{
		controller.clickSound.Play();

		// Saved data is cleared first, then controller state, then game state unless in testMode,
		// and only then does the view slide back to main.
		UserData.Reset();
		
		controller.Reset();

		if (!controller.testMode) {
			controller.game.Reset();
			controller.game.ResetTrack(0, true, false);
			// Missions are rebuilt from the freshly reset UserData.missions before new ones are
			// selected.
			controller.game.missionManager.Initialize(UserData.missions);
			controller.game.SelectMissions();
		}

		ToSection(mainSection);
	}

	protected void OnCloseButtonClicked()
	{
		controller.clickSound.Play();
		controller.swooshOutSound.Play();
		
		// Exit and the main menu's Enter start together, so the two fades overlap.
		Exit();

		controller.mainMenu.Enter();
	}

	protected void OnBackButtonClicked()
	{
		controller.clickSound.Play();

		ToSection(mainSection);
	}

	void Update()
	{
		// Escape only acts while the close button is enabled, and it goes back from a subsection
		// or closes from main.
		if (Input.GetKeyDown(KeyCode.Escape) && closeButton.isEnabled) {
			if (currentSection == mainSection) {
				OnCloseButtonClicked();
			} else {
				OnBackButtonClicked();
			}
		}

        if (scrollCredits)
        {
            // Speed eases toward creditSpeed by a factor of creditSpeed times deltaTime, e.g.
            // speed 2 at 0.02 s gives t 0.04 and a first-frame speed of 0.08. It is added per
            // frame, not scaled by time.
            creditCurrentSpeed = Mathf.Lerp(creditCurrentSpeed, creditSpeed, creditSpeed * Time.deltaTime);
            for (int i = 0; i < creditLabels.Length; i++)
            {
                creditLabels[i].localPosition += creditCurrentSpeed * Vector3.up;
                // A label that passes 1.6 times the clip height wraps down by creditPitch, e.g.
                // with a height of 500 the threshold is 800, and with a pitch of 1200 a label at
                // 801 moves to -399.
                if (creditLabels[i].localPosition.y > 1.6f * creditPanel.baseClipRegion.w)
                {
                    creditLabels[i].localPosition -= creditPitch * Vector3.up;
                }
            }
        }
	}
}
