/*
 * Shows a limited monthly sale with four tiers. Setup refreshes the month's purchase counter and
 * remaining time, picks the buy button sprite and selects the first tier. The tab actions and
 * SetTab share the id field, which BuyAction later turns into a billing product number. A purchase
 * is started only while the monthly counter is above zero, and a completed billing closes the
 * dialog with a success sound. The feature view is hidden in Setup and shown again on close unless
 * the shell reports the buy menu.
 */
using System;

public class DialogMonthSale : UIDialog
{
	
	public UILabel labelRemain;
	
	public UILabel labelName1;
	
	public UILabel labelName2;
	
	public UILabel labelName3;
	
	public UILabel labelPrice;
	
	public UnityEngine.GameObject[] objYellow;
	
	public UnityEngine.GameObject[] objBlack;
	
	public UILabel labelTime;
	
	public UISprite button;
	
	private int id;
	
	public void Setup()
	{
		Platform.HideFeatureView();
		MonoInstance<TutorialsManager>.instance.SetHandFalse();
		this.id = 0;
		MySaleData saleData = AppManager.instance.StoreManager.myTeamData.saleData;
		// Called before monthTimes and RemainMonthTime are read, so both labels use the state it
		// leaves behind.
		saleData.UpdateMonth();
		this.labelRemain.text = "Purchase Remaining [00f89d]" + saleData.monthTimes + "[-] times.";
		this.labelTime.text = "Time Left:" + saleData.RemainMonthTime();
		// A zero counter gets a different button sprite. normalSprite is set as well so the
		// UIButton keeps that sprite when it returns to its normal state.
		if (saleData.monthTimes == 0)
		{
			this.button.spriteName = "goumaianniu2";
			this.button.GetComponent<UIButton>().normalSprite = "goumaianniu2";
		}
		else
		{
			this.button.spriteName = "goumaianniu1";
			this.button.GetComponent<UIButton>().normalSprite = "goumaianniu1";
		}
		this.SetTab(this.id);
	}
	
	public void Tab1Action()
	{
		this.id = 0;
		this.SetTab(0);
	}
	
	public void Tab2Action()
	{
		this.id = 1;
		this.SetTab(1);
	}
	
	public void Tab3Action()
	{
		this.id = 2;
		this.SetTab(2);
	}
	
	public void Tab4Action()
	{
		this.id = 3;
		this.SetTab(3);
	}
	
	/// <summary>
	/// The tab index 0 to 3 indexes the three GlobeData sale arrays and chooses the fixed price
	/// text. objYellow and objBlack need at least four entries because the loop always touches
	/// indices 0 to 3, highlighting only the chosen one.
	/// </summary>
	public void SetTab(int id)
	{
		MonoInstance<AudioManager>.instance.PlaySound(SoundIds.ButtonClick);
		this.labelName1.text = "X" + GlobeData.saleNum3[id].ToString();
		this.labelName2.text = GlobeData.saleNum1[id].ToString();
		this.labelName3.text = GlobeData.saleNum2[id].ToString();
		if (id == 0)
		{
			this.labelPrice.text = "ONLY$4.99";
		}
		else if (id == 1)
		{
			this.labelPrice.text = "ONLY$9.99";
		}
		else if (id == 2)
		{
			this.labelPrice.text = "ONLY$19.99";
		}
		else if (id == 3)
		{
			this.labelPrice.text = "ONLY$29.99";
		}
		for (int i = 0; i < 4; i++)
		{
			if (i == id)
			{
				this.objYellow[i].SetActiveRecursively(true);
				this.objBlack[i].SetActiveRecursively(false);
			}
			else
			{
				this.objYellow[i].SetActiveRecursively(false);
				this.objBlack[i].SetActiveRecursively(true);
			}
		}
	}
	
	public void BuyAction()
	{
		MonoInstance<AudioManager>.instance.PlaySound(SoundIds.ButtonClick);
		MySaleData saleData = AppManager.instance.StoreManager.myTeamData.saleData;
		if (saleData.monthTimes <= 0)
		{
		}
		else
		{
			// The product number is 14 plus the tab, so tabs 0 to 3 bill 14 to 17; for example,
			// the third tab bills 16.
			Platform.Billing(14 + this.id, new System.Action(this.CallBack));
		}
	}
	
	public void CallBack()
	{
		this.Close();
		MonoInstance<AudioManager>.instance.PlaySound(SoundIds.PurchaseSuccess);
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
