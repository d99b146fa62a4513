/*
 * Starts billing for product id with callBack once ProposeClick accepts the click, asking the
 * shell manager or, when none exists, the in-game UI.
 */
using System;
using eDmitriyAssets;
using UnityEngine;

public class MoneyItem : MonoBehaviour
{
	public int id;

	public Action callBack;

	public void BuyAction()
	{
		if (ShellManager.instance != null)
		{
			if (ShellManager.instance.ProposeClick(null))
			{
				Platform.Billing(id, callBack);
			}
		}
		else if (!(MonoInstance<UIPlaying>.instance == null) && MonoInstance<UIPlaying>.instance.ProposeClick(null))
		{
			Platform.Billing(id, callBack);
		}
	}
}
