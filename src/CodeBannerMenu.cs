/*
 * A fading banner over the main menu that either closes itself or leads into the code-entry menu.
 * While it is shown, the main menu's settings button is hidden, and Exit shows it again. The code
 * and icon buttons share one handler, which closes both the banner and the main menu and then
 * opens the code menu.
 */
using UnityEngine;
using System;
using DG.Tweening;

public class CodeBannerMenu : Menu
{
    public UIButton closeButton;
    public UIButton codeButton;
    public UIButton iconButton;

    protected UIPanel panel;

    public override void Initialize(MenuController controller)
    {
        base.Initialize(controller);
        panel = GetComponent<UIPanel>();

        EventDelegate.Set(closeButton.onClick, OnCloseButtonPressed);
        EventDelegate.Set(codeButton.onClick, OnCodeButtonPressed);
        EventDelegate.Set(iconButton.onClick, OnCodeButtonPressed);
    }

    public override void Enter(Action callback = null)
    {
        gameObject.SetActive(true);

        this.endCallback = callback;
        this.panel.alpha = 0f;

        this.controller.mainMenu.settingsButton.gameObject.SetActive(false);
        DisableAllInputs();

        // Inputs return and the Enter callback runs only after the fade-in ends, and the fade
        // takes half of enterTime.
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

        this.controller.mainMenu.settingsButton.gameObject.SetActive(true);

        // Unlike the fade-in, the fade-out takes the full exitTime.
        DOTween.To(() => panel.alpha, alpha => panel.alpha = alpha, 0f, exitTime).OnComplete(() =>
        {
            gameObject.SetActive(false);
            OnEndCallback();
        });
    }

    private void OnCloseButtonPressed()
    {
        controller.clickSound.Play();
        controller.swooshInSound.Play();
        Exit();
    }

    private void OnCodeButtonPressed()
    {
        controller.clickSound.Play();
        controller.swooshInSound.Play();
        Exit();
        controller.mainMenu.Exit();
        controller.codeMenu.Enter();
    }
}
