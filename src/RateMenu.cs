/*
 * Shows the rate prompt. Each of its three buttons plays the click sounds, fades the prompt out
 * and sends the matching message to UniRate.Instance. The Escape key acts as remind-me-later.
 */
using System;
using UnityEngine;
using DG.Tweening;

public class RateMenu : Menu 
{
	public UIButton rateNowButton;
	public UIButton remindMeLaterButton;
	public UIButton noThanksButton;
	
	protected UIPanel panel;

	/// <summary>
	/// Stays true during the fade-out, until OnComplete deactivates the object.
	/// </summary>
	public bool IsVisible{get{ return gameObject.activeInHierarchy;}}
	
	public override void Initialize(MenuController controller)
	{
		base.Initialize(controller);
		
		panel = GetComponent<UIPanel>();

		EventDelegate.Set(rateNowButton.onClick, OnRateNowButtonClicked);
		EventDelegate.Set(remindMeLaterButton.onClick, OnRemindMeLaterButtonClicked);
		EventDelegate.Set(noThanksButton.onClick, OnNoThanksButtonClicked);
	}
	
	public override void Enter(System.Action callback = null)
	{
		gameObject.SetActive(true);
		endCallback = callback;

		panel.alpha = 0.0f;

		DisableAllInputs();

		DOTween.To(()=> panel.alpha, (alpha)=> panel.alpha = alpha, 1.0f, 0.5f * enterTime).OnComplete(()=>
		{
			EnableStartInputs();
			OnEndCallback();
		});
	} 
	
	public override void Exit(System.Action callback = null)
	{
		endCallback = callback;
		
		DisableAllInputs();
		
		// The exit fade lasts the full exitTime, while the enter fade lasts half of enterTime.
		DOTween.To(()=> panel.alpha, (alpha)=> panel.alpha = alpha, 0.0f, exitTime).OnComplete(()=>
		{
			gameObject.SetActive(false);
			
			OnEndCallback();
		});
	}

	protected void OnRateNowButtonClicked()
	{
		controller.clickSound.Play ();
		controller.swooshOutSound.Play ();
		
		Exit();

		// trigger user wants to rate your app
		UniRate.Instance.SendMessage("UniRateUserWantToRate");
	}
	
	protected void OnRemindMeLaterButtonClicked()
	{	
		controller.clickSound.Play ();
		controller.swooshOutSound.Play ();
		
		Exit();

		// trigger user wants to be reminded
		UniRate.Instance.SendMessage("UniRateUserWantRemind");
	}
	
	protected void OnNoThanksButtonClicked()
	{
		controller.clickSound.Play ();
		controller.swooshOutSound.Play ();
		
		Exit();

		// trigger user deciding not to rate your app
		UniRate.Instance.SendMessage("UniRateUserDeclinedPrompt");
	}

	/// <summary>
	/// Escape acts only while remindMeLaterButton.isEnabled is true, so it follows the same enabled
	/// state as that button.
	/// </summary>
	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			if (remindMeLaterButton.isEnabled)
			{
				OnRemindMeLaterButtonClicked();
			}
		}
	}
}
