/*
 * Waits just over a second after Setup, then runs the stored callback and closes itself; Setup
 * hides the tutorial hand and resets the timer.
 */
using UnityEngine;
using System;

public class DialogAutoLoading : UIDialog
{
    private float ftime;
    private Action ShowAction;

    public void Setup(Action action)
    {
        ShowAction = action;

        MonoInstance<TutorialsManager>.instance.SetHandFalse();

        ftime = 0;
    }


    void Update ()
    {
        ftime += Time.deltaTime;

        if (ftime > 1)
        {
            ShowAction();
            Close();
        }
    }
}
