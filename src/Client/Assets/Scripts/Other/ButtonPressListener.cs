/*
 * Splits NGUI press events into down and up calls on the assigned listener, passing buttonId, and
 * ignores them when this object's UIButton is missing or disabled.
 */
using UnityEngine;

public class ButtonPressListener : MonoBehaviour
{
		public OnButtonPressListener buttonPressListener;
		public int buttonId = -1;
		public UIButton button;
		void Awake() {
				button = GetComponent<UIButton> ();
		}
		void OnPress(bool isDown) {
				if (button == null || !button.enabled) {
						return;
				}
				if (buttonPressListener != null) {
						if(isDown) {
								buttonPressListener.OnButtonPressDown (buttonId);
						}else {
								buttonPressListener.OnButtonPressUp (buttonId);							
						}
				}
		}
}
