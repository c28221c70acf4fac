/*
 * Decides on entry whether to show a sign-in prompt for Google Play Games, then hands control to
 * the main menu. Enter picks one of three paths from saved user data. Players already
 * authenticated re-initialize the service and skip ahead, players who still allow the prompt see
 * the panel fade in, and everyone else skips ahead. The button handlers and Update talk only
 * through the two flags: onAutentication makes Update poll the sign-in until it finishes, and
 * toMainMenu makes the next Update exit this menu and enter the main menu.
 */
using UnityEngine;
using System;
using DG.Tweening;

public class CloudStorageMenu : Menu
{
    private UIPanel panel;

    public UIButton loginButton;
    public UIButton remeberButton;
    public UIButton noThanksButton;

    /// <summary>
    /// While true, Update polls GooglePlayGamesManager every frame, and a pending toMainMenu waits
    /// until polling ends.
    /// </summary>
    private bool onAutentication;
    private bool toMainMenu;

    public override void Initialize(MenuController controller)
    {
        base.Initialize(controller);
        panel = GetComponent<UIPanel>();

        EventDelegate.Set(loginButton.onClick, OnLoginButtonPressed);
        EventDelegate.Set(remeberButton.onClick, OnRemeberButtonPressed);
        EventDelegate.Set(noThanksButton.onClick, OnNoThanksButtonPressed);

        onAutentication = false;
        toMainMenu = false;
    }

    public override void Enter(Action callback = null)
    {
        gameObject.SetActive(true);

        this.endCallback = callback;
        this.panel.alpha = 0f;

        DisableAllInputs();

        if (UserData.googlePlayGamesAuthenticated)
        {
            GooglePlayGamesManager.Init();
            toMainMenu = true;
        }
        else if (UserData.googlePlayGamesShow)
        {
            DOTween.To(() => panel.alpha, alpha => panel.alpha = alpha, 1f, 0.5f).OnComplete(() =>
            {
                EnableStartInputs();
            });
        }
        else
        {
            toMainMenu = true;
        }
    }

    public void Update()
    {
        if (onAutentication)
        {
            // Once the sign-in attempt is no longer in progress, the result is stored only on
            // success, but the menu moves on to the main menu either way.
            if (!GooglePlayGamesManager.OnAuthentication())
            {
                if (GooglePlayGamesManager.IsAuthenticated())
                {
                    // UserData is reloaded before the flag is set and saved, the same Load, set,
                    // Save order the no-thanks handler uses.
                    UserData.Load();
                    UserData.googlePlayGamesAuthenticated = true;
                    UserData.Save();
                }

                toMainMenu = true;
                onAutentication = false;
            }
        }
        else if (toMainMenu)
        {
            toMainMenu = false;
            Exit();
            controller.mainMenu.Enter();
        }
    }

    public override void Exit(Action callback = null)
    {
        this.endCallback = callback;

        DisableAllInputs();

        // When Enter skipped the fade-in, alpha is still 0, so the panel is hidden at once instead
        // of tweened.
        if (this.panel.alpha > 0f)
        {
            DOTween.To(() => panel.alpha, alpha => panel.alpha = alpha, 0f, 0.5f).OnComplete(() =>
            {
                gameObject.SetActive(false);
            });
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    private void OnLoginButtonPressed()
    {
        // A press is ignored once a switch to the main menu is already pending.
        if (!toMainMenu)
        {
            DisableAllInputs();
            GooglePlayGamesManager.Init();
            onAutentication = true;
        }
    }

    /// <summary>
    /// googlePlayGamesShow is left untouched, so the prompt appears again on the next Enter.
    /// </summary>
    private void OnRemeberButtonPressed()
    {
        DisableAllInputs();
        toMainMenu = true;
    }

    /// <summary>
    /// Storing googlePlayGamesShow as false makes later Enter calls take the skip path.
    /// </summary>
    private void OnNoThanksButtonPressed()
    {
        DisableAllInputs();
        UserData.Load();
        UserData.googlePlayGamesShow = false;
        UserData.Save();
        toMainMenu = true;
    }
}
