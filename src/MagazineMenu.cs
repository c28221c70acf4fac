/*
 * Shows a magazine image in a panel that fades in and out. Closing it fades the panel away and
 * then re-enables the main menu's start inputs, because the magazine is opened over that menu.
 */
using DG.Tweening;
using UnityEngine;

public class MagazineMenu : Menu
{
    public UIButton closeButton;
    public UITexture magazineImage;

    protected UIPanel panel;

    public override void Initialize(MenuController controller)
    {
        base.Initialize(controller);

        panel = GetComponent<UIPanel>();

        EventDelegate.Set(closeButton.onClick, OnCloseButtonClicked);
    }

    public override void Enter(System.Action callback = null)
    {
        gameObject.SetActive(true);

        endCallback = callback;

        panel.alpha = 0;

        DisableAllInputs();

        DOTween.To(() => panel.alpha, alpha => panel.alpha = alpha, 
                   1, .5f * enterTime).OnComplete(() =>
        {
            EnableStartInputs();
            OnEndCallback();
        });
    }

    public override void Exit(System.Action callback = null)
    {
        endCallback = callback;
        DisableAllInputs();

        DOTween.To(() => panel.alpha, alpha => panel.alpha = alpha, 
                   0, exitTime).OnComplete(() =>
        {
            gameObject.SetActive(false);
            // The main menu's inputs come back only after the fade completes.
            controller.mainMenu.EnableStartInputs();
            OnEndCallback();
        });
    }

    public void SetMagazineImgage(Texture image)
    {
        // The image can be swapped before or during display.
        magazineImage.mainTexture = image;
    }

    protected void OnCloseButtonClicked()
    {
        controller.clickSound.Play();
        controller.swooshOutSound.Play();

        Exit();
    }
}
