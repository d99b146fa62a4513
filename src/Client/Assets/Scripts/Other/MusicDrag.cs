/*
 * Moves a slider knob to the touch on drag or click, sizes the fill sprite to match and stores the
 * knob's x as the music or sound setting; releasing the press saves settings.
 */
using UnityEngine;

public class MusicDrag : MonoBehaviour
{
	public bool isMusic;
	public GameObject obj;
	public UISprite yellow;
	private Vector3 pos = Vector3.zero;

	void OnDrag(Vector2 delta)
	{
		UpdateItem ();
	}
	void OnClick()
	{
		UpdateItem ();
	}
	void OnPress(bool isPressed)
	{
		if (!isPressed) {
			AppManager.instance.StoreManager.Save();
		}
	}
	void UpdateItem()
	{
		float mWidth = (float)Screen.width * 800f / 480f / (float)Screen.height;

		// Touch x is scaled to 480 units, centred, offset by 58 and clamped to 0..248; a touch at
		// screen centre gives 58.
		pos.x = UICamera.lastTouchPosition.x * 480f / Screen.width - 480f/2 + 58;
		if (pos.x<0) pos.x =0;
		if (pos.x > 480-232) pos.x = 480-232;
		pos.y = obj.transform.localPosition.y;
		obj.transform.localPosition = pos;
		yellow.SetDimensions((int)pos.x, 10);

		if (isMusic) {
			MonoInstance<AudioManager>.instance.SetVolume(pos.x);
			AppManager.instance.StoreManager.settingData.musicOn = (int)pos.x;
		} else {
			AppManager.instance.StoreManager.settingData.soundOn = (int)pos.x;
		}
	}
}
