/*
 * Drives a UI control through Inactive, BringIn, Active and Dismiss by playing tween groups and
 * switching its anchors and colliders. Awake collects the tweens. BringIn and Dismiss either start
 * a tween group or snap it to its end, depending on Judge. Update then watches for the moment no
 * Once-style tween is still playing, moves BringIn to Active or Dismiss to Inactive, and fires the
 * matching callback. While the state is Inactive, LateUpdate can deactivate the whole object and
 * then disables this component until a later call enables it again.
 */
using System;
using UnityEngine;

/// <summary>
/// Hooks time based state transitions into a standard Unity MonoBehaviour
/// </summary>
[AddComponentMenu("Scripts/UI/ControlStateController")]
public class ControlStateController : MonoBehaviour
{
	/// <summary>
	/// State of control.
	/// </summary>
	public enum ControlState
	{ Inactive,
		BringIn,
		Active,
		Dismiss}

	;
	private UIAnchor[] anchors;
	
	private UnityEngine.Collider[] colliders;
	
	/// <summary>
	/// Toggles the are colliders active.
	/// </summary>
	public bool modifyActiveStateOfColliders;
	
	/// <summary>
	/// Toggles are tweens active.
	/// </summary>
	public bool modifyActiveStateOfTweeners;

	// When set, transitions are always animated regardless of quality.
	public bool spicalState;
	
	/// <summary>
	/// Called when [bring in complete].
	/// </summary>
	public Action<ControlStateController> OnBringInComplete;
	
	/// <summary>
	/// Called when [dismiss complete].
	/// </summary>
	public Action<ControlStateController> OnDismissComplete;
	/// <summary>
	/// Starts as Inactive, the enum default, which Awake relies on to keep group tweens from
	/// playing on their own.
	/// </summary>
	private ControlState state;
	private UITweener[] tweens;
	
	/// <summary>
	/// The bring in tween group.
	/// </summary>
	public int bringInTweenGroup = 2;
	
	/// <summary>
	/// The dismiss tween group.
	/// </summary>
	public int dismissTweenGroup = 1;
	
	/// <summary>
	/// The find tweeners in children.
	/// </summary>
	public bool findTweenersInChildren = true;
	
	/// <summary>
	/// Toggles the are anchors active.
	/// </summary>
	public bool modifyActiveStateOfAnchors = true;
	
	private void Awake()
	{
		UITweener[] selftweens = GetComponents<UITweener>();
		UITweener[] childtweens = null;
		if (findTweenersInChildren)
		{
			childtweens = GetComponentsInChildren<UITweener>(true);
		}

		// Own tweens come first and child tweens follow, so the array length is the sum of both
		// counts.
		tweens = new UITweener[(selftweens == null ? 0 : selftweens.Length) +
			(childtweens == null ? 0 : childtweens.Length)];
		
		int count = 0;
		if (selftweens != null)
		{
			for (int i = 0; i < selftweens.Length; i++)
			{
				tweens[count++] = selftweens[i];
			}
		}
		if (childtweens != null)
		{
			for (int i = 0; i < childtweens.Length; i++)
			{
				tweens[count++] = childtweens[i];
			}
		}
		
		if (tweens != null && state == ControlState.Inactive)
		{
			foreach (UITweener t in tweens)
			{
				if (t != null && t.tweenGroup == bringInTweenGroup || t.tweenGroup == dismissTweenGroup)
				{
					t.enabled = false;
				}
			}
		}

		// Update only counts Once-style tweens when it checks whether a transition has finished,
		// so a group tween with another style would not hold the state back.
		foreach (UITweener t in tweens)
		{
			if (t != null && t.tweenGroup == bringInTweenGroup || t.tweenGroup == dismissTweenGroup)
			{
				if (t.style != UITweener.Style.Once)
				{
					Debug.LogError(" UI TWEEN Style is not set to ONCE. \n Tweener Object name =  " + t.gameObject.name + " \n Root Game object name"
					               + gameObject.name);
				}
			} 
		}
		
		if (modifyActiveStateOfAnchors)
		{
			anchors = GetComponentsInChildren<UIAnchor>(true);
			// The search passes true, so anchors on inactive children get their Awake and Start
			// run here as well.
			for (int i = 0; i<anchors.Length; i++){
				anchors[i].Awake();
				anchors[i].Start();
			}
		}
		
		if (modifyActiveStateOfColliders)
		{
			colliders = GetComponentsInChildren<UnityEngine.Collider>(true);
		}
	}
	
	/// <summary>
	/// Returning true makes BringIn and Dismiss snap instead of animating. That happens when
	/// spicalState is off and the current quality's enum value is at or below High.
	/// </summary>
	private bool Judge()
	{
		if(spicalState)
		{
			return false;
		}

		if((int)QualityManager.CurrentQuality <= (int)QualityManager.Quality.High)
		{
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Brings control into view
	/// </summary>
	public void BringIn()
	{
		if(Judge())
		{
			BringInImmediate();
		}
		else
		{
			// An early return when the control is already coming in or active, so calling it twice
			// does not restart the tweens.
			if (!Dismissed())
			{
				return;
			}
			enabled = true;
			if (modifyActiveStateOfTweeners)
			{
				gameObject.SetActiveRecursively(true);
			}
			if (tweens == null)
			{
				Awake();
			}
			StartTweenGroup(bringInTweenGroup);
			// Anchors stay off while the tween runs; Update turns them on again once no Once tween
			// is still playing.
			SetAnchorsActive(false);
			SetCollidersActive(true);
			state = ControlState.BringIn;
		}
	}
	
	/// <summary>
	/// Brings control fully into view and skips all tween animations
	/// </summary>
	public void BringInImmediate()
	{
		BringInImmediate(false);
	}
	
	/// <summary>
	/// Brings control fully into view and skips all tween animations
	/// </summary>
	/// <param name="refreshAnchors">Whether to refesh the anchor positions as well</param>
	public void BringInImmediate(bool refreshAnchors)
	{
		enabled = true;
		if (modifyActiveStateOfTweeners)
		{
			gameObject.SetActiveRecursively(true);
		}
		if (tweens == null)
		{
			Awake();
		}
		SnapTweenGroup(bringInTweenGroup);
		SetAnchorsActive(true);
		SetCollidersActive(true);
		if (refreshAnchors)
		{
			RefreshAnchors();
		}
		// The state is BringIn and not Active. The snapped tweens are disabled, so the next Update
		// finds none running, moves to Active and fires OnBringInComplete.
		state = ControlState.BringIn;
	}
	
	public void DisableTweenGroup(int tweenGroup)
	{
		for (int i = 0; i < tweens.Length; i++) 
		{
			if (tweens[i] != null && tweens[i].tweenGroup == tweenGroup)
			{
				if(tweens[i] != null)
				{
					// The tween is reset and then disabled, so an interrupted group does not keep
					// its partial value playing.
					tweens[i].Reset();
				}

				if (tweens[i] != null)
				{
					tweens[i].enabled = false;
				}
			}
		}		
	}
	
	/// <summary>
	/// Dismisses the control
	/// </summary>
	public void Dismiss()
	{
		if(Judge())
		{
			DismissImmediate();
		}
		else
		{
			if (Dismissed())
			{
				return;
			}
			enabled = true;
			if (tweens == null)
			{
				Awake();
			}
			// A bring-in still under way is stopped first, so its tweens do not fight the dismiss
			// group.
			if (state == ControlState.BringIn)
			{
				DisableTweenGroup(bringInTweenGroup);
			}
			StartTweenGroup(dismissTweenGroup);
			SetAnchorsActive(false);
			SetCollidersActive(false);
			state = ControlState.Dismiss;
		}
	}
	
	/// <summary>
	/// Whether the control has been dismissed in its current state.
	/// </summary>
	public bool Dismissed()
	{
		return state == ControlState.Dismiss || state == ControlState.Inactive;
	}
	
	/// <summary>
	/// Dismisses the control immediately.
	/// </summary>
	public void DismissImmediate()
	{
		enabled = true;
		if (tweens == null)
		{
			Awake();
		}
		SnapTweenGroup(dismissTweenGroup);
		SetAnchorsActive(false);
		SetCollidersActive(false);
		// Goes straight to Inactive and fires OnDismissComplete here, because Update only fires it
		// when leaving Dismiss. LateUpdate then handles deactivation, since enabled was set true
		// above.
		state = ControlState.Inactive;
		if (OnDismissComplete != null)
		{
			OnDismissComplete(this);
		}
	}
	
	/// <summary>
	/// Initializes the control.
	/// </summary>
	public void Init()
	{
		enabled = true;
		if (modifyActiveStateOfTweeners)
		{
			gameObject.SetActiveRecursively(true);
		}
		if (tweens == null)
		{
			Awake();
		}
		SetAnchorsActive(true);
		// Runs Update on the components of this object right away rather than waiting for the next
		// frame.
		SendMessage("Update", SendMessageOptions.DontRequireReceiver);
	}
	
	private void LateUpdate()
	{
		if (state == ControlState.Inactive)
		{
			if (modifyActiveStateOfTweeners)
			{
				gameObject.SetActiveRecursively(false);
				if(gameObject.GetComponent<UIWidget>() != null)
				{
					gameObject.GetComponent<UIWidget>().SetDirty();

					// A widget or panel left at alpha 0 is set back to 1 as the object goes
					// inactive.
					if(gameObject.GetComponent<UIWidget>().alpha == 0)
						gameObject.GetComponent<UIWidget>().alpha = 1;
				}

				if(gameObject.GetComponent<UIPanel>() != null)
				{
					if(gameObject.GetComponent<UIPanel>().alpha == 0)
						gameObject.GetComponent<UIPanel>().alpha = 1;

					gameObject.GetComponent<UIPanel>().SetDirty();
				}
			}
			
			// Turning the component off stops Update and LateUpdate until BringIn, Dismiss, Init
			// or an immediate call enables it again.
			enabled = false;
		}
	}
	
	private void RefreshAnchors()
	{
		if (modifyActiveStateOfAnchors)
		{
			foreach (UIAnchor anchor in anchors)
			{
				if (anchor != null)
				{
					anchor.SendMessage("Update");
				}
			}
		}
	}
	
	private void SetAnchorsActive(bool active)
	{
		if (modifyActiveStateOfAnchors)
		{
			foreach (UIAnchor anchor in anchors)
			{
				if (anchor != null)
				{
					anchor.enabled = active;
				}
			}
		}
	}
	
	private void SetCollidersActive(bool active)
	{
		// This stays null when modifyActiveStateOfColliders is off, so nothing happens in that
		// case.
		if (colliders != null)
		{
			for (int i = 0; i < colliders.Length; i++) 
			{
				if (colliders[i] != null)
				{
					colliders[i].enabled = active;
				}
			}
		}
	}
	
	private void SnapTweenGroup(int group)
	{
		foreach (UITweener t in tweens)
		{
			if (t != null && t.tweenGroup == group)
			{
				// Sample(1, true) puts each tween at its end value, and disabling it stops any
				// further change.
				t.Play(false);
				t.Sample(1, true);
				t.enabled = false;
			}
		}
	}
	
	private void StartTweenGroup(int group)
	{
		foreach (UITweener t in tweens)
		{
			if (t != null && t.tweenGroup == group)
			{
				// Every tween in the group starts again from its start value, even if it was
				// partway through.
				t.ResetToBeginning();
				t.Play(true);
			}
		}
	}
	
	private void Update()
	{
		if (tweens != null)
		{
			bool hasTween = false;
			foreach (UITweener t in tweens)
			{
				// A tween only counts as running if it is enabled, Once-style and on an active
				// object.
				if (t != null && t.style == UITweener.Style.Once && t.enabled && t.gameObject.active)
				{
					hasTween = true;
					break;
				}
			}
			
			if (!hasTween)
			{
				if (state == ControlState.Dismiss)
				{
					state = ControlState.Inactive;

					if (OnDismissComplete != null)
					{
						OnDismissComplete(this);
					}
				}
				else if (state == ControlState.BringIn)
				{
					SetAnchorsActive(true);
					state = ControlState.Active;
					if (modifyActiveStateOfColliders)
					{
						SetCollidersActive(false);
						SetCollidersActive(true);
					}
					if (OnBringInComplete != null)
					{
						if(transform.parent.gameObject.GetComponent<UIPanel>() != null)
						{
							transform.parent.gameObject.GetComponent<UIPanel>().SetDirty();
						}
						else if(GetComponent<UIWidget>() != null)
						{
							GetComponent<UIWidget>().SetDirty();
						}
						OnBringInComplete(this);
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Forces the control to a specified state.
	/// </summary>
	public ControlState State
	{
		get
		{ return state; }
		// Setting this changes only the state value; tweens, anchors and colliders are left as
		// they are.
		set
		{ state = value; }
	}
}
