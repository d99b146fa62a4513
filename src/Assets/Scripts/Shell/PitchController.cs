/*
 * Plays tween groups for a pitch: a bring-in group whose timing is scaled per pitch, plus good and
 * bad dismiss groups. Awake collects the tweens, disables the three groups and records each
 * bring-in tween's original duration and delay. BringIn rescales the group from those values each
 * time, so scaling never builds up across calls.
 */
using UnityEngine;

/// <summary>
/// Hooks pitch based state transitions into a standard Unity MonoBehaviour
/// </summary>
[AddComponentMenu("Scripts/UI/PitchController")]
public class PitchController : MonoBehaviour
{
	/// <summary>
	/// Both arrays are fixed at 20 entries and filled in the order bring-in tweens appear in
	/// tweens; BringIn reads them back by the same running index.
	/// </summary>
	private float[] listDuration;
	private float[] listDelay;

	public int bringInTweenGroup = 1;
	public int goodDismissTweenGroup = 2;
	public int badDismissTweenGroup = 3;
	
	/// <summary>
	/// The find tweeners in children.
	/// </summary>
	public bool findTweenersInChildren = true;

	private UITweener[] tweens;
	
	private void Awake()
	{
		UITweener[] selftweens = GetComponents<UITweener>();
		UITweener[] childtweens = null;
		if (findTweenersInChildren)
		{
			childtweens = GetComponentsInChildren<UITweener>(true);
		}
		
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

		listDuration = new float[20];
		listDelay = new float[20];

		int iCount = 0;
		if (tweens != null)
		{
			foreach (UITweener t in tweens)
			{
				if (t != null && t.tweenGroup == bringInTweenGroup || t.tweenGroup == goodDismissTweenGroup || t.tweenGroup == badDismissTweenGroup)
				{
					t.enabled = false;

					if(t.tweenGroup == bringInTweenGroup)
					{
						listDuration[iCount] = t.duration;
						listDelay[iCount]    = t.delay;
						iCount++;
					}
				}
			}
		}
	}

	public void BringIn()
	{
		// fValue scales every bring-in tween. For example, with a factor of 0.8 a recorded
		// duration of 0.5 becomes 0.4 and a delay of 0.25 becomes 0.2.
		float fValue = AppManager.instance.StorageManager.PitchTypeDataList.GetTimePct(MonoInstance<FieldingManager>.instance.Pitcher.iPitch);

		int iCount = 0;

		foreach(UITweener t in tweens)
		{
			if (t != null && t.tweenGroup == bringInTweenGroup)
			{
				// The value is scaled from the recorded original, not from t.duration, so repeated
				// pitches do not compound the factor.
				t.duration = listDuration[iCount] * fValue;
				t.delay    = listDelay[iCount] * fValue;
				iCount++;
			}
		}

		StartTweenGroup(bringInTweenGroup);
	}

	public void GoodDismiss()
	{
		StopTweenGroup(goodDismissTweenGroup);
		StartTweenGroup(goodDismissTweenGroup);
	}

	public void BadDismiss()
	{
		StopTweenGroup(badDismissTweenGroup);
		StartTweenGroup(badDismissTweenGroup);
	}
	
	private void StartTweenGroup(int group)
	{
		foreach (UITweener t in tweens)
		{
			if (t != null && t.tweenGroup == group)
			{
				t.ResetToBeginning();
				t.Play(true);
			}
		}
	}

	private void StopTweenGroup(int group)
	{
		// Disables every tween outside the given group, which halts bring-in and the other dismiss
		// group before this group restarts.
		foreach (UITweener t in tweens)
		{
			if (t != null && t.tweenGroup != group)
			{
				t.enabled = false;
			}
		}
	}
}
