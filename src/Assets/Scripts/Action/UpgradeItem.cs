/*
 * Shows one team upgrade row: its logo, name, level, current and next bonus, and prices. Set
 * stores the 1-based upgrade id and calls UpdateItem, which reads the upgrade's data and the
 * team's current level for it. BuyWithHardCurrency and BuyWithSoftCurrency pass the id and a
 * currency type to StorageManager.PurchaseUpgrade. OnPurchaseFinished redraws the row and the top
 * menu after a successful purchase.
 */
using UnityEngine;

public class UpgradeItem : MonoBehaviour
{
    public UISprite logo;
    public UILabel name;
    public UILabel level;
    public UILabel nowNum;
    public UILabel addNum;
    public UILabel shortInfo;
    public UILabel money;
    public UILabel gem;
    public UISprite scroll;

    public GameObject money1;
    public GameObject money2;
    public GameObject lockObj;
    public UILabel labelLock;

    /// <summary>
    /// 1-based upgrade id; UpdateItem subtracts 1 to index the upgrade list and the logo names.
    /// </summary>
    int id;

    void BuyAction(ECurrencyType type)
    {
        AppManager.instance.StorageManager.PurchaseUpgrade(this.id, type, OnPurchaseFinished);
    }

    public void BuyWithHardCurrency()
    {
        BuyAction(ECurrencyType.HARD);
    }

    public void BuyWithSoftCurrency()
    {
        BuyAction(ECurrencyType.SOFT);
    }

    public void OnPurchaseFinished(bool success)
    {
        if (success)
        {
            MonoInstance<AudioManager>.instance.PlaySound(SoundIds.TeamUpgrade);
            UpdateItem();
            ShellManager.instance.topMenu.Refresh();
        }
    }

    public void Set(int id)
    {
        this.id = id;
		UpdateItem();
    }
	
	public void UpdateItem()
	{
		int localid = this.id;
		UpgradeData data = AppManager.instance.StorageManager.UpgradeDataList.Upgrade[localid - 1];
		
		logo.spriteName = GlobeData.spriteNameUpgradeLogo[localid - 1];

        name.text = data.name;

        // The upgrade category enum is 0-based, hence data.id - 1.
        int tempLevel = AppManager.instance.StoreManager.myTeamData.rosterData.GetUpgradeLevel((EUpgradeCategory)(data.id - 1));

        level.text = tempLevel.ToString() + "/" + GlobeData.UpgradeLevel;
        // The bonus is level times addNum as a percentage. For example, level 3 with addNum 0.05
        // shows "+15%".
        nowNum.text = "+" + (tempLevel * data.addNum * 100.0f).ToString() + "%";
        // A row at the maximum level hides the lock, both price buttons and the next-level bonus.
        if (tempLevel == GlobeData.UpgradeLevel)
        {
            lockObj.SetActiveRecursively(false);
            money1.SetActiveRecursively(false);
            money2.SetActiveRecursively(false);
            addNum.gameObject.SetActiveRecursively(false);
        }
        else if (tempLevel >= (AppManager.instance.StoreManager.myTeamData.coachLevel) )
        {
            lockObj.SetActiveRecursively(true);
            labelLock.text = "LV."+GlobeData.UnlockUpgradeLevel[tempLevel + 1] + "\nto unlock";
            money1.SetActiveRecursively(false);
            money2.SetActiveRecursively(false);
            addNum.gameObject.SetActiveRecursively(false);
        }
        else
        {
            lockObj.SetActiveRecursively(false);
            // Prices and the bonus preview are for the next level, tempLevel + 1.
            addNum.text = "+" + ((tempLevel + 1) * data.addNum * 100.0f).ToString() + "%";
            money.text = AppManager.instance.StorageManager.UpgradeCostDataList.GetMoney(tempLevel + 1).ToString();
            gem.text = AppManager.instance.StorageManager.UpgradeCostDataList.GetGem(tempLevel + 1).ToString();
        }
        shortInfo.text = data.shortInfo;
        // The bar fills in steps of 1/20 per level. For example, level 5 gives 0.25.
        scroll.fillAmount = tempLevel / 20.0f;
	}
}
