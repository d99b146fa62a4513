/*
 * Setup stores three callbacks, and StealAction, HitAction and BuntAction each run their own
 * callback if it is set and then close the dialog.
 */
using System;
using UnityEngine;

public class DialogBatterChoices : UIDialog
{
    System.Action stealAction;
    System.Action hitAction;
    System.Action buntAction;
    public GameObject stealOption;

    public void StealAction()
    {
        if (stealAction != null)
        {
            stealAction();
        }

        // Close runs even with no callback set, so an unset choice just dismisses the dialog.
        Close();
    }

    public void HitAction()
    {
        if (hitAction != null)
        {
            hitAction();
        }

        Close();
    }

    public void BuntAction()
    {
        if (buntAction != null)
        {
            buntAction();
        }

        Close();
    }

    public void Setup(System.Action stealAction, System.Action hitAction, System.Action buntAction)
    {
        this.stealAction = stealAction;
        this.hitAction = hitAction;
        this.buntAction = buntAction;
    }
}
