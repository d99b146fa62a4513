/*
 * Level-up dialog whose Setup does no work.
 */
using UnityEngine;

public class DialogGetLevelUp : UIDialog
{
    public void Setup()
    {
    }
}
