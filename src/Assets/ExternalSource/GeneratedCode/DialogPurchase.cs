/*
 * Builds a six-pack currency store for either chips (HARD) or coins. Each slot gets a price from
 * Platform.moneyNum, an amount from Platform.coinNum and a MoneyItem id, and hard currency uses
 * the second block of six entries. Sprites for the other currency are hidden. SetAds shows or
 * hides the rewarded-ad item, and BuyCallBack is handed to every buy button.
 */
using System;

public class DialogPurchase : UIDialog
{
	
	public UILabel labelName;
	
	public UILabel[] labelNum;
	
	public UILabel[] labelPrice;
	
	public UnityEngine.GameObject[] spriteGem;
	
	public UnityEngine.GameObject[] spriteMoney;
	
	public UnityEngine.GameObject[] buttonBuy;
	
	public UILabel labelGem;
	
	public AdsPurchaseItem adItem;
	
	public void Setup(ECurrencyType currencyType)
	{
		Platform.HideFeatureView();
		if (MonoInstance<TutorialsManager>.instance != null)
		{
			MonoInstance<TutorialsManager>.instance.SetHandFalse();
		}
		if (this.labelGem != null)
		{
			this.labelGem.text = AppManager.instance.StoreManager.myTeamData.gem.ToString();
		}
		// Prices use index j for both currencies, while amounts shift by six for HARD. For
		// example, slot 2 shows coinNum[8] for chips and coinNum[2] for coins.
		for (int j = 0; j < 6; j++)
		{
			this.labelPrice[j].text = Platform.moneyNum[j];
			if (currencyType == ECurrencyType.HARD)
			{
				this.labelNum[j].text = Platform.coinNum[j + 6].ToString();
			}
			else
			{
				this.labelNum[j].text = Platform.coinNum[j].ToString();
			}
		}
		if (currencyType == ECurrencyType.HARD)
		{
			for (int i = 0; i < 6; i++)
			{
				this.spriteMoney[i].SetActiveRecursively(false);
			}
			this.labelName.text = "CHIPS";
		}
		else
		{
			this.labelName.text = "COINS";
			for (int k = 0; k < 6; k++)
			{
				this.spriteGem[k].SetActiveRecursively(false);
			}
		}
		// The MoneyItem id matches the coinNum index shown in the same slot, so chip slot 2 gets
		// id 8.
		if (currencyType == ECurrencyType.HARD)
		{
			for (int l = 0; l < 6; l++)
			{
				this.buttonBuy[l].GetComponent<MoneyItem>().id = l + 6;
				this.buttonBuy[l].GetComponent<MoneyItem>().callBack = new System.Action(this.BuyCallBack);
			}
		}
		else
		{
			for (int m = 0; m < 6; m++)
			{
				this.buttonBuy[m].GetComponent<MoneyItem>().id = m;
				this.buttonBuy[m].GetComponent<MoneyItem>().callBack = new System.Action(this.BuyCallBack);
			}
		}
		this.SetAds(currencyType);
	}
	
	public void SetAds(ECurrencyType currencyType)
	{
		// adItem is optional. When ads cannot be shown, its whole object is deactivated.
		if (this.adItem != null)
		{
			if (Platform.CanShowUnityAds())
			{
				if (currencyType == ECurrencyType.HARD)
				{
					this.adItem.isChips = true;
					this.adItem.Show(true);
				}
				else
				{
					this.adItem.isChips = false;
					this.adItem.Show(false);
				}
			}
			else
			{
				this.adItem.gameObject.SetActiveRecursively(false);
			}
		}
	}
	
	private void BuyCallBack()
	{
		MonoInstance<AudioManager>.instance.PlaySound(SoundIds.PurchaseSuccess);
		ShellManager.instance.topMenu.Refresh();
	}
	
	public void CloseAction()
	{
		this.Close();
		if (ShellManager.instance != null && !ShellManager.instance.IsBuyMenu())
		{
			Platform.ShowFeatureView();
		}
	}
}
