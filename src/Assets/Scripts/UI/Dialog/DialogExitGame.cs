/*
 * Exit confirmation dialog. Setup shows the small full-screen ad when Platform reports it ready
 * and spreads button and label apart, to y -150 and 250. Otherwise both sit at y 60, the layout
 * Hide also restores. YesAction calls AppManager.SetNotification before quitting; NoAction hides
 * the ad and closes.
 */
using UnityEngine;

public class DialogExitGame : UIDialog
{
    public Transform button;
    public Transform label;

    public void SetOpen()
    {
        button.localPosition = new Vector3(0, -150, 0);
        label.localPosition = new Vector3(0, 250, 0);
    }

    public void SetClose()
    {
        button.localPosition = new Vector3(0, 60, 0);
        label.localPosition = new Vector3(0, 60, 0);
    }

    public void Setup()
    {
        if (Platform.IsFullScreenSmallReady())
        {
            Platform.ShowFullScreenExitSmall();
            SetOpen();
        }
        else
        {
            SetClose();
        }
    }

    public void YesAction()
    {       
        AppManager.instance.SetNotification();
        Application.Quit();
    }

    public void NoAction()
    {
        Platform.HideFullScreenSmall();
        Close();
    }

    public void ShowMoreGames()
    {
        Platform.ShowMoreGames();
    }

    public void Hide()
    {
        SetClose();
    }
}
