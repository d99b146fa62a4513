/*
 * Dialog component that registers its GameObject with BackKeyManager on Awake. On closing, it
 * removes the object from that stack, invokes OnClose and destroys the object. If a
 * ControlStateController is assigned, or is found on the same object, closing plays the
 * controller's Dismiss and the cleanup waits for OnDismissComplete. Without a controller, Close
 * cleans up at once.
 */
using UnityEngine;

public class UIDialog : MonoBehaviour
{
	public ControlStateController controller = null;
	public bool			force = false;
	
	public System.Action OnClose;
		
	/// <summary>
	/// A controller already assigned in the inspector takes priority over one found on this
	/// GameObject.
	/// </summary>
	void Awake () {
        BackKeyManager.Instance.AddToStack(this.gameObject);
        if (controller == null)
		{
			controller = gameObject.GetComponent<ControlStateController>();	
		}
		
		if (controller != null)
		{
			controller.OnDismissComplete += OnDismissFinished;	
		}
	}
	
	public void Close()
	{
		if (controller != null)
		{
			controller.Dismiss();
		}
		else
		{
			BackKeyManager.Instance.RemoveFromStack(this.gameObject);
			if (OnClose != null)
			{
				OnClose();
			}
			GameObject.Destroy(this.gameObject);
		}
	}
	
	/// <summary>
	/// Skips any dismiss animation and cleans up at once, even when a controller exists.
	/// </summary>
	public void CloseImmediate()
	{
		BackKeyManager.Instance.RemoveFromStack(this.gameObject);
		if (OnClose != null)
		{
			OnClose();
		}
		GameObject.Destroy(this.gameObject);
	}
	
	void OnDismissFinished(ControlStateController control)
	{
        BackKeyManager.Instance.RemoveFromStack(this.gameObject);
        if (OnClose != null)
		{
			OnClose();
		}
		// Unsubscribing before Destroy keeps the controller from holding a handler for a destroyed
		// dialog.
		controller.OnDismissComplete -= OnDismissFinished;
		GameObject.Destroy(this.gameObject);
	}

    public static void SetButtonMessageWithParamTarget(GameObject original, GameObject target, object userParam, string functionName)
    {
        if (original != null)
        {
        }
    }

    protected void SetForwardEventsTarget(GameObject original,GameObject target)
    {
        UIForwardEvents [] forwarders = original.GetComponentsInChildren<UIForwardEvents>(true );
        for( int i = 0 ; i < forwarders.Length; ++i )
        {
            forwarders[i].target = target;	
        }
    }
	
	public virtual void Show()
	{
		if (controller != null)
		{
			controller.BringIn();	
		}
        else
        {
            // Without a controller, showing just activates this object and all its children.
            gameObject.SetActiveRecursively(true);
        }
	}
}
