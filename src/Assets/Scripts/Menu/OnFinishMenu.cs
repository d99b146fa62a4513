/*
 * Swaps a button's normal sprite between two names, resizes the sprite to its pixel size and marks
 * the panel dirty so it is rebuilt.
 */
using eDmitriyAssets;
using UnityEngine;

public class OnFinishMenu : MonoBehaviour
{
	public UIButton spriteMenu;

	public UIPanel uiPanel;

	public void OnFinish()
	{
		spriteMenu.normalSprite = "xiala_xiala";
		spriteMenu.gameObject.GetComponent<UISprite>().MakePixelPerfect();
		uiPanel.SetDirty();
	}

	public void OnBringIn()
	{
		spriteMenu.normalSprite = "xiala_shangla";
		spriteMenu.gameObject.GetComponent<UISprite>().MakePixelPerfect();
		uiPanel.SetDirty();
	}
}
