/*
 * Shows the team's money and gem totals, which other menus refresh after purchases. Its buttons
 * open the purchase dialog for soft or hard currency, or pass a back press to the back-key manager
 * when one exists.
 */
using eDmitriyAssets;
using UnityEngine;

public class TopMenu : ShellMenu
{
	public UILabel money;

	public UILabel gem;

	private void Start()
	{
		Refresh();
	}

	public override void Refresh()
	{
		base.Refresh();
		money.text = AppManager.instance.StoreManager.myTeamData.money.ToString();
		gem.text = AppManager.instance.StoreManager.myTeamData.gem.ToString();
	}

	public void AddGemAction()
	{
		ShellManager.instance.ShowDialogPurchase(ECurrencyType.HARD);
	}

	public void AddMoneyAction()
	{
		ShellManager.instance.ShowDialogPurchase(ECurrencyType.SOFT);
	}

	public void BackAction()
	{
		if (BackKeyManager.Instance != null)
		{
			BackKeyManager.Instance.BackClickInMenu();
		}
	}
}
