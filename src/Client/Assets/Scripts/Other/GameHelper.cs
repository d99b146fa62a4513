/*
 * Wires a listener and an id into the ButtonClickListener or ButtonPressListener already attached
 * to a GameObject; it never adds the component itself.
 */
using UnityEngine;

public class GameHelper {
		public static void InitButtonClickListener(GameObject go, int buttonId, OnButtonClickListener listener) {
				if (go == null) {
						return;
				}
				ButtonClickListener clickListener = go.GetComponent<ButtonClickListener>();
				// A null object or missing component makes the call a silent no-op, leaving
				// buttonId at -1.
				if (clickListener == null) {
						return;
				}
				clickListener.buttonClickListener = listener;
				clickListener.buttonId = buttonId;
		}
		public static void InitButtonPressListener(GameObject go, int buttonId, OnButtonPressListener listener) {
				if (go == null) {
						return;
				}
				ButtonPressListener pressListener = go.GetComponent<ButtonPressListener>();
				if (pressListener == null) {
						return;
				}
				pressListener.buttonPressListener = listener;
				pressListener.buttonId = buttonId;
		}
}
