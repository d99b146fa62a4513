/*
 * Base component for a menu screen. It holds header and sub-header references with their indices
 * and a state controller, and it offers empty virtual lifecycle hooks that derived menus override.
 */
using UnityEngine;

public class ShellMenu : MonoBehaviour {
	public ShellHeader header;
    public int headerIndex = 0;
	
	public ShellHeader subHeader;
    public int subHeaderIndex = 0;
	
    public ControlStateController mainController;

    public ControlStateController Controller { 
        get { return mainController; }
    }

    public int State {
        set;
        get;
    }

	public virtual void Init() {
		
	}
	
	public virtual void OnEnter() {

	}
	
	public virtual void OnExit() {

	}

    public virtual void Refresh() {
        
    }

    /// <summary>
    /// Passing true includes inactive children, so forwarders under hidden objects are retargeted
    /// too.
    /// </summary>
    public static void SetForwardEventsTarget(GameObject original,GameObject target)
    {
        UIForwardEvents [] forwarders = original.GetComponentsInChildren<UIForwardEvents>(true );
        for( int i = 0 ; i < forwarders.Length; ++i )
        {
            forwarders[i].target = target;	
        }
    }
    public virtual void SetupMiscVariables()
    {}


    /// <summary>
    /// The base version handles nothing and reports false.
    /// </summary>
    public virtual bool OnBack() {
        return false;
    }
}
