/*
 * Runs a weekly sale dialog. Setup hides the feature view, refreshes the week's sale data and
 * shows the remaining purchases and time left. When no purchases remain it swaps the buy button to
 * its other sprite. BuyAction starts billing only while purchases remain; the billing callback
 * plays a sound and closes the dialog. Closing by hand brings the feature view back unless a buy
 * menu is open.
 */
using UnityEngine;

public class DialogWeekSale : UIDialog
{
	public UILabel labelRemain;
	public UILabel labelTime;
	public UISprite button;
	
	public void Setup()
	{
		MonoInstance<TutorialsManager>.instance.SetHandFalse();
		Platform.HideFeatureView();
		MySaleData sale = AppManager.instance.StoreManager.myTeamData.saleData;
		sale.UpdateWeek();
		labelRemain.text = "Purchase Remaining [00f89d]" + sale.weekTimes + "[-] times.";
		if(sale.weekTimes == 0)
		{
			button.spriteName = "goumaianniu2";
			button.GetComponent<UIButton>().normalSprite = "goumaianniu2";
		}
		
		else {
			button.spriteName = "goumaianniu1";
			button.GetComponent<UIButton>().normalSprite = "goumaianniu1";
		}
		labelTime.text = "Time Left:" + sale.RemainWeekTime();
	}
	
	public void BuyAction()
	{
		MySaleData sale = AppManager.instance.StoreManager.myTeamData.saleData;
		// With no purchases left, a tap does nothing, matching the swapped button sprite.
		if(sale.weekTimes <= 0)
			return ;
		
		Platform.Billing(13,CallBack);
	}
	
	public void CallBack()
	{
		MonoInstance<AudioManager>.instance.PlaySound(SoundIds.PurchaseSuccess);
		Close();
	}
	
	public void CloseAction()
	{
		Close();
		if(ShellManager.instance != null && !ShellManager.instance.IsBuyMenu())
			Platform.ShowFeatureView();  
	}
}
