using UnityEngine;

/// <summary>
/// Basic header class; a component that is to be attached to the same GameObject as a ControlStateController
/// </summary>
public class ShellHeader : MonoBehaviour
{
    #region Members

    public GameObject[] TabForegrounds;
    public GameObject[] TabInactiveStates;
    public ControlStateController mainController;
    public ShellManager parent;

    #endregion Members

    #region Methods

    public ControlStateController Controller
    {
        get
        { return mainController; }
    }

    /// <summary>
    /// Called right before the header is loaded - a good place to initialize general page settings like the title bar, etc
    /// </summary>
    public virtual void Init()
    {
    }

    /// <summary>
    /// Called when a page using this header has been brought in
    /// </summary>
    public virtual void OnEnter()
    {
    }

    /// <summary>
    /// Called when a page using this header is exiting
    /// </summary>
    public virtual void OnExit()
    {
    }

    /// <summary>
    /// Highlights the tab at the given index and shows the inactive state of all other tabs
    /// </summary>
    /// <param name="index"></param>
    public virtual void SetActiveTabIndex(int index)
    {
        int i = 0;

        for (i = 0; i < TabForegrounds.Length; i++)
        {
            TabForegrounds[i].SetActiveRecursively(false);
        }

        for (i = 0; i < TabInactiveStates.Length; i++)
        {
            TabInactiveStates[i].SetActiveRecursively(true);
        }

        if (index >= 0 && index < TabForegrounds.Length && index < TabInactiveStates.Length)
        {
            TabForegrounds[index].SetActiveRecursively(true);
            TabInactiveStates[index].SetActiveRecursively(false);
        }
    }

    #endregion Methods 
}
