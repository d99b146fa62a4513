/*
 * Drags a knob inside a clamped box around this object and moves a ball proportionally; pressing
 * hides the tutorial hand, and releasing shows the choice timing.
 */
using UnityEngine;

public class ButtonDrag : MonoBehaviour
{
	private float x,  y;
	private Vector3 offset = Vector3.zero;
	private Vector3 pos1 = Vector3.zero;
	private Vector3 uiPos = Vector3.zero;

	public Transform ball, move, parent;

	void OnDrag(Vector2 delta)
	{
		uiPos = UICamera.currentCamera.ScreenToWorldPoint(UICamera.currentTouch.pos);
		offset = transform.InverseTransformPoint(uiPos);

		if (offset.x > 90)offset.x = 90;
		if (offset.x < -90)offset.x = -90;
		if (offset.y > 128)offset.y = 128;
		if (offset.y < -128)offset.y = -128;

		// At the clamp limits the ball moves 2 × fThrowX sideways and 2 × fThrowY + 24 vertically.
		pos1.x = offset.x / 45 * GlobeData.fThrowX;
		pos1.y = offset.y / 64 * GlobeData.fThrowY + 24;
			
		move.localPosition = offset;
		ball.localPosition = pos1;
	}
	void OnPress(bool isPressed)
	{
		if (!isPressed) {
			MonoInstance<UIPlaying>.instance.ShowChoiceTiming();
		} else {
			MonoInstance<UIPlaying>.instance.dialogGame.tutorialsPlaceHand.SetActiveRecursively(false);
		}		
	}
}
