/*
 * Forwards an NGUI click to the assigned listener with buttonId, but only while this object's
 * UIButton exists and is enabled.
 */
using UnityEngine;

public class ButtonClickListener : MonoBehaviour
{
		public OnButtonClickListener buttonClickListener;
		public int buttonId = -1;
		public UIButton button;
	
		void Awake ()
		{
				button = GetComponent<UIButton> ();
		}
	
		void OnClick ()
		{
				if (button == null || !button.enabled) {
						return;
				}
				if (buttonClickListener != null) {
						buttonClickListener.OnButtonClick (buttonId);
				}
		}
}
