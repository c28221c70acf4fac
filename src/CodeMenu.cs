/*
 * Lets the player type a redeem code on an on-screen keyboard, sends it to the game for checking,
 * and shows the outcome, crediting coins on success. Each key press turns the button's name into a
 * symbol sprite in the next slot and appends the name to codeProduct. Filling every slot locks the
 * keyboard and shows the confirm button. Confirm passes the string to
 * controller.game.CheckProductCode with OnCheckCodeProduckResult as the callback, which picks a
 * result frame. Update returns from any result frame to the new-code frame after returnNewCodeTime
 * seconds, just as the frame's own button does.
 */
using UnityEngine;
using System;
using DG.Tweening;
using System.Collections.Generic;

public class CodeMenu : Menu
{
    public UIButton closeButton;
    public UIButton yesButton;
    public UIButton noButton;
    public UIButton codeOkButton;
    public UIButton codeWrongButton;
    public UIButton codeUsedButton;
    public UIButton codeConnectionErrorButton;
    public UIButton[] keyboadButtons;
    public UIButton resetCodeButton;
    public UIButton confirmButton;

    public GameObject newCodeFrame;
    public GameObject okCodeFrame;
    public GameObject wrongCodeFrame;
    public GameObject usedCodeFrame;
    public GameObject connectionErrorFrame;
    public GameObject code4Frame;
    public GameObject code8Frame;

    public UILabel okCodeLabel;

    /// <summary>
    /// Set by whoever opens this menu to choose where closing returns to; OnCloseButtonPressed
    /// clears both flags afterwards.
    /// </summary>
    [HideInInspector]
    public bool fromPowerUpMenu;

    [HideInInspector]
    public bool fromPurchaseMenu;

    //Generamos un diccionario con las keys de cada boton por si luego cambiamos teclado solo se ha de actualizar en el prefab los nombres de cada boton

    private Dictionary<string, string> keyboardKey = new Dictionary<string, string>();

    public UISprite[] code4Letters;
    public UISprite[] code8Letters;
    /// <summary>
    /// Set in Enter to code8Letters when the system language is Russian, otherwise code4Letters;
    /// ResetCode and key presses both use it, so Enter must run before either.
    /// </summary>
    private UISprite[] codeLetters;

    protected UIPanel panel;
    private string codeProduct;
    /// <summary>
    /// Equals codeLetters.Length after ResetCode, and reaching it ends input.
    /// </summary>
    private int codeProductMaxLength;

    /// <summary>
    /// Seconds spent on a result frame, reset by Enter and by confirm.
    /// </summary>
    private float returnNewCodeTimer;
    private float returnNewCodeTime = 5.0f;
    /// <summary>
    /// Stays false until the first Enter, so Update does nothing before codeLetters and the frames
    /// are set up.
    /// </summary>
    private bool initialized;

    public override void Initialize(MenuController controller)
    {
        base.Initialize(controller);
        panel = GetComponent<UIPanel>();

        AddKeyboardKeyValue();

        for (int i = 0; i < keyboadButtons.Length; i++)
        {
            EventDelegate.Set(keyboadButtons[i].onClick, OnKeyboardButtonPressed);
        }
        EventDelegate.Set(closeButton.onClick, OnCloseButtonPressed);
        EventDelegate.Set(yesButton.onClick, OnYesButtonPressed);
        EventDelegate.Set(noButton.onClick, OnCloseButtonPressed);
        EventDelegate.Set(codeOkButton.onClick,OnOkWrongButtonPressed);
        EventDelegate.Set(codeWrongButton.onClick, OnOkWrongButtonPressed);
        EventDelegate.Set(codeUsedButton.onClick, OnOkWrongButtonPressed);
        EventDelegate.Set(codeConnectionErrorButton.onClick, OnOkWrongButtonPressed);
        EventDelegate.Set(resetCodeButton.onClick, OnResetCodeButtonPressed);
        EventDelegate.Set(confirmButton.onClick, OnConfirmButtonPressed);
    }

    public override void Enter(Action callback = null)
    {
        if (Application.systemLanguage == SystemLanguage.Russian) {
            codeLetters = code8Letters;
        } else {
            codeLetters = code4Letters;
        }

        initialized = true;

        gameObject.SetActive(true);

        this.endCallback = callback;
        this.panel.alpha = 0f;

        DisableAllInputs();
        // Keyboard colliders are switched back on here because a full code from a previous visit
        // leaves them off.
        SetKeyboardCollider(true);

        confirmButton.gameObject.SetActive(false);
        closeButton.gameObject.SetActive(true);

        // Must follow the choice of codeLetters, since it sizes the code from that array.
        ResetCode();
        returnNewCodeTimer = 0f;

        newCodeFrame.SetActive(false);
        okCodeFrame.SetActive(false);
        wrongCodeFrame.SetActive(false);
        usedCodeFrame.SetActive(false);
        connectionErrorFrame.SetActive(false);
        CodeFrameResetButtonSetActive(true);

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

        DOTween.To(() => panel.alpha, alpha => panel.alpha = alpha, 0f, 0.5f * exitTime).OnComplete(() =>
        {
            gameObject.SetActive(false);
            OnEndCallback();
        });
    }

    public void Update()
    {
        if (!initialized)
            return;

        // Time counts only while a result frame is visible. For example, with returnNewCodeTime at
        // 5, a result left on screen for 5 seconds returns to the new-code frame as if its button
        // were pressed.
        if (okCodeFrame.activeInHierarchy || wrongCodeFrame.activeInHierarchy || usedCodeFrame.activeInHierarchy || connectionErrorFrame.activeInHierarchy)
        {
            returnNewCodeTimer += Time.deltaTime;

            if (returnNewCodeTimer >= returnNewCodeTime)
            {
                OnOkWrongButtonPressed();
            }
        }
    }

    private void ResetCode()
    {
        codeProduct = string.Empty;
        // Slots are hidden by zero size and an empty sprite name rather than being deactivated.
        codeProductMaxLength = codeLetters.Length;

        for (int i = 0; i < codeLetters.Length; i++)
        {
            codeLetters[i].width = 0;
            codeLetters[i].height = 0;
            codeLetters[i].spriteName = string.Empty;
        }
    }

    private void OnKeyboardButtonPressed()
    {
        for (int i = 0; i < keyboadButtons.Length; i++)
        {
            // UIButton.current tells which key raised this shared click handler.
            if (UIButton.current == keyboadButtons[i])
            {
                // The next slot is the current code length: the first press fills slot 0, the
                // second slot 1. This stays in step because each key name is one character long.
                int letterIndex = codeProduct.Length;

                // The button name is looked up in keyboardKey to build the sprite name; for
                // example, a button named "q" shows sprite codeSymbol_01.
                codeLetters[letterIndex].spriteName = "codeSymbol_" + keyboardKey[keyboadButtons[i].name];
                var symbol = codeLetters[letterIndex].GetAtlasSprite();
                // Each slot is sized to twice the pixel size of its atlas sprite.
                codeLetters[letterIndex].width = symbol.width * 2;
                codeLetters[letterIndex].height = symbol.height * 2;

                codeProduct += keyboadButtons[i].name;
            }
        }

        // Once the code reaches full length, the keys are disabled so that no slot past the end is
        // written, and confirm appears.
        if (codeProduct.Length >= codeProductMaxLength)
        {
            SetKeyboardCollider(false);
            confirmButton.gameObject.SetActive(true);
        }

        controller.clickSound.Play();
    }

    private void CheckProductCode()
    {
        controller.game.CheckProductCode(codeProduct, OnCheckCodeProduckResult);
    }

    private void OnCheckCodeProduckResult(int checkCodeResult)
    {
        // Close was hidden by confirm and comes back once a result arrives.
        closeButton.gameObject.SetActive(true);

        // Result -3 or -2 shows the connection-error frame, -1 the wrong-code frame, and 0 the
        // used-code frame; any other value is treated as a coin amount.
        switch (checkCodeResult)
        {
            case -3:
            case -2:
                connectionErrorFrame.SetActive(true);
                CodeFrameResetButtonSetActive(false);
                break;
            case -1:
                wrongCodeFrame.SetActive(true);
                CodeFrameResetButtonSetActive(false);
                break;
            case 0:
                usedCodeFrame.SetActive(true);
                CodeFrameResetButtonSetActive(false);
                break;
            default:
                // For example, a result of 500 puts 500 into the localized message, adds 500 coins
                // to UserData and saves.
                okCodeLabel.text = Localization.Format("code_menu_feedback_ok", checkCodeResult);
                okCodeFrame.SetActive(true);
                CodeFrameResetButtonSetActive(false);
				UserData.coins += checkCodeResult;
                UserData.Save();
                controller.buyBlingSound.Play();
                break;
        }
    }

    private void SetKeyboardCollider (bool enabled)
    {
        for (int i = 0; i < keyboadButtons.Length; i++)
        {
            keyboadButtons[i].GetComponent<Collider>().enabled = enabled;
        }
    }

    /// <summary>
    /// Yes dismisses the new-code frame and reopens the keyboard; the code was already cleared when
    /// that frame appeared.
    /// </summary>
    private void OnYesButtonPressed()
    {
        SetKeyboardCollider(true);
        confirmButton.gameObject.SetActive(false);
        newCodeFrame.SetActive(false);
        CodeFrameResetButtonSetActive(true);
        controller.clickSound.Play();
    }

    /// <summary>
    /// Shared by every result frame's button and by the Update timeout. It clears the code and
    /// swaps the result frame for the new-code frame, keeping the keyboard locked until yes is
    /// pressed.
    /// </summary>
    private void OnOkWrongButtonPressed()
    {
        SetKeyboardCollider(false);
        confirmButton.gameObject.SetActive(false);
        ResetCode();

        newCodeFrame.SetActive(true);
        okCodeFrame.SetActive(false);
        wrongCodeFrame.SetActive(false);
        usedCodeFrame.SetActive(false);
        connectionErrorFrame.SetActive(false);
        CodeFrameResetButtonSetActive(false);

        controller.clickSound.Play();
    }

    /// <summary>
    /// The return target is the power-up menu first, then the purchase menu, and otherwise the main
    /// menu.
    /// </summary>
    private void OnCloseButtonPressed()
    {
        controller.clickSound.Play();
        controller.swooshInSound.Play();
        Exit();

        if (fromPowerUpMenu)
        {
            controller.powerUpMenu.Enter();
        }
        else if (fromPurchaseMenu)
        {
            controller.purchaseMenu.Enter();
        }
        else
        {
            controller.mainMenu.Enter();
        }

        fromPowerUpMenu = false;
        fromPurchaseMenu = false;
    }

    private void OnResetCodeButtonPressed()
    {
        SetKeyboardCollider(true);
        confirmButton.gameObject.SetActive(false);
        ResetCode();
        controller.clickSound.Play();
    }

    /// <summary>
    /// Confirm, reset and close are hidden, so nothing else can be pressed until the check result
    /// arrives and shows close again.
    /// </summary>
    private void OnConfirmButtonPressed()
    {
        confirmButton.gameObject.SetActive(false);
        resetCodeButton.gameObject.SetActive(false);
        closeButton.gameObject.SetActive(false);

        CheckProductCode();

        returnNewCodeTimer = 0f;

        controller.clickSound.Play();
    }

    /// <summary>
    /// Maps each keyboard button's name to the suffix of its symbol sprite. A button whose name is
    /// not a key here makes the lookup in OnKeyboardButtonPressed throw, and calling this twice
    /// would throw on duplicate keys.
    /// </summary>
    private void AddKeyboardKeyValue()
    {
        keyboardKey.Add("q", "01");
        keyboardKey.Add("f", "02");
        keyboardKey.Add("M", "03");
        keyboardKey.Add("Z", "04");
        keyboardKey.Add("Q", "05");
        keyboardKey.Add("n", "06");
        keyboardKey.Add("s", "07");
        keyboardKey.Add("g", "08");
        keyboardKey.Add("B", "09");
        keyboardKey.Add("I", "10");
        keyboardKey.Add("h", "11");
        keyboardKey.Add("j", "12");
        keyboardKey.Add("c", "13");
        keyboardKey.Add("X", "14");
        keyboardKey.Add("l", "15");
        keyboardKey.Add("3", "16");
    }

    /// <summary>
    /// Shows only the code frame that matches the current slot set, or none, and shows or hides the
    /// reset button to match.
    /// </summary>
    private void CodeFrameResetButtonSetActive(bool active)
    {
        code4Frame.SetActive(false);
        code8Frame.SetActive(false);

        if (active)
        {
            if (Application.systemLanguage == SystemLanguage.Russian) {
                code8Frame.SetActive(true);
            } else {
                code4Frame.SetActive(true);
            }
        }

        resetCodeButton.gameObject.SetActive(active);
    }
}
