/*
 * Runs a floating on-screen joystick from NGUI touch callbacks. A press shows the base at the
 * touch point, kept clear of screen edges; dragging with that same touch moves the thumb within
 * radius; release hides it and raises the stop event. The first pressing touch's id is stored, so
 * other touches neither drag nor release it. Offsets are published through static events shared by
 * every instance.
 */
using UnityEngine;

public class Joystick : MonoBehaviour
{

		public delegate void JoystickHandler (Vector3 offset);
	
		private bool onPressed = false;
		private Transform myTrans;
		/// <summary>
		/// -1 until the first press; later it keeps the last pressing touch's id.
		/// </summary>
		private int touchID = -1;
	
		public UIWidget widget;
		public UISprite thumb;
		public Transform anchorTarget;
		public Camera uiCamera;
		/// <summary>
		/// Base widget size is 2 * radius, and thumb offsets are clamped to this length.
		/// </summary>
		public int radius = 64;
	
		public static event JoystickHandler onJoystickMove;
		public static event JoystickHandler onJoystickStop;
	
		void Awake ()
		{
				myTrans = transform;
		
				InitJoystick ();
		}
		void OnDestroy ()
		{
				// The events are static, so destroying any instance drops all subscribers.
				onJoystickMove = null;
				onJoystickStop = null;
		}

		private void InitJoystick ()
		{
				HideJoyStick ();
		}

		private void ShowJoyStick (Vector3 pos)
		{
				SetAnchor (null);
		
				//screen pos
				widget.width = 2 * radius;
				widget.height = 2 * radius;
		
				// Converts radius into screen pixels so the base stays on screen; x is clamped
				// only at the low end, y at both ends.
				float minAdjustValue = radius / GlobalScrInfo.pixelAdjust;
				pos.x = pos.x > minAdjustValue ? pos.x : minAdjustValue;
				pos.y = pos.y > minAdjustValue ? pos.y : minAdjustValue;
				pos.y = pos.y < Screen.height - minAdjustValue ? pos.y : Screen.height - minAdjustValue;
		
				Vector3 worldPos = uiCamera.ScreenToWorldPoint (pos);
				Vector3 localPos = myTrans.parent.InverseTransformPoint (worldPos);
				widget.transform.localPosition = localPos;
		
				MoveThumb ();
		
				widget.alpha = 1;
		}
		private void HideJoyStick ()
		{
				SetAnchor (null);
				// Hidden state: nearly transparent and resized, placed left and down of its
				// parent's origin.
				widget.alpha = 0.01f;
		
				widget.width = (int)(GlobalScrInfo.STANDARD_SCREEN_WIDTH * GlobalScrInfo.screenWidthFit / 3);
				widget.height = 240;
		
				widget.transform.localPosition = Vector3.left * (float)widget.width + Vector3.down * GlobalScrInfo.MANUAL_HEIGHT / 4;
		}
		private void MoveThumb ()
		{
				Vector3 worldPos = UICamera.currentCamera.ScreenToWorldPoint (UICamera.currentTouch.pos);
				Vector3 localPos = myTrans.InverseTransformPoint (worldPos);
				// Clamps to a circle: radius 64 with local (90,120), length 150, becomes
				// (38.4,51.2), which the move event receives.
				if (localPos.magnitude > radius) {
						localPos = localPos.normalized * radius;
				}
				thumb.transform.localPosition = localPos;
				if (onJoystickMove != null) {
						onJoystickMove (localPos);
				}
		}
	
		private void SetAnchor (Transform target)
		{
				widget.SetAnchor (target);
				if (target != null) {
						widget.leftAnchor.absolute = 0;
						widget.rightAnchor.absolute = 0;
						widget.topAnchor.absolute = 0;
						widget.bottomAnchor.absolute = 0;
				}
		}
	
		public void OnPress (bool isPressed)
		{
				if (isPressed) {
						if (!onPressed) {
								onPressed = true;
								touchID = UICamera.currentTouchID;
								ShowJoyStick (UICamera.currentTouch.pos);
						}
				} else {
		
						// Releases from any other touch are ignored.
						if (touchID == UICamera.currentTouchID) {
								onPressed = false;
								HideJoyStick ();
								if (onJoystickStop != null) {
										onJoystickStop (Vector3.zero);
								}
						}
				}
		}
		public void OnDrag (Vector2 delta)
		{
				if (touchID == UICamera.currentTouchID) {
						MoveThumb ();
				}
		}
	
		public void OnClick ()
		{
				int colLayerMask = (1 << 10) | (1 << 19);

				Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
				RaycastHit hitInfo;
				float rayDis = 100.0f;
				if (Physics.Raycast (ray.origin, ray.direction, out hitInfo, rayDis, colLayerMask)) {
				}
		}
}
