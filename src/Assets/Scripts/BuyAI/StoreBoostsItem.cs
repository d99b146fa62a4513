/*
 * Shows one boost row in the store: its name, description, three prices, icon and how many the
 * team owns. Set loads the row's data from SuppliesDataList by id and draws it. The three buy
 * methods pass purchase types 1, 2 and 3 to StorageManager.PurchaseBoosts. After a successful
 * purchase, OnPurchaseFinished plays a sound and refreshes the top menu and the owned count.
 */
using UnityEngine;

public class StoreBoostsItem : MonoBehaviour
{
	public UILabel labelName;
    public UILabel info;
    public UILabel ownNum;
    public UILabel price1;
    public UILabel price2;
    public UILabel price3;
	public UISprite logo;

    int id;

    public void Set(int id)
    {
        this.id = id;
        labelName.text = AppManager.instance.StorageManager.SuppliesDataList.GetName(id);
        info.text = AppManager.instance.StorageManager.SuppliesDataList.GetInfo(id);
        price1.text = AppManager.instance.StorageManager.SuppliesDataList.GetPrice1(id).ToString();
        price2.text = AppManager.instance.StorageManager.SuppliesDataList.GetPrice2(id).ToString();
        price3.text = AppManager.instance.StorageManager.SuppliesDataList.GetPrice3(id).ToString();
		// Boost ids are 1-based, so the sprite table is indexed with id - 1.
		logo.spriteName = GlobeData.spriteNameBoosts[id-1];
		logo.MakePixelPerfect();
        UpdateNum();
    }


    public void UpdateNum()
    {
        int num;
        MyTeamData data = AppManager.instance.StoreManager.myTeamData;
        // Id 1 reads the auto-play count and id 2 the ice-wrap count; any other id reads the
        // energy count.
        if (id == 1)
        {
            num = data.autoPlayNum;
        }
        else if (id == 2)
        {
            num = data.iceWrapNum;
        }
        else
        {
            num = data.energyNum;
        }
        ownNum.text = "YOU OWN:"+num;
    }

    public void OnPurchaseFinished(bool success)
    {
        if (success)
        {
            MonoInstance<AudioManager>.instance.PlaySound(SoundIds.PurchaseSuccess);
            ShellManager.instance.topMenu.Refresh();
            UpdateNum();
        }
    }

    /// <summary>
    /// type selects one of the three price tiers, matching price1 to price3 shown in Set.
    /// </summary>
    void BuyAction(int type)
    {
        AppManager.instance.StorageManager.PurchaseBoosts(this.id, type, OnPurchaseFinished);
    }

    public void BuySingle()
    {
        BuyAction(1);
    }

    public void BuyTriple()
    {
        BuyAction(2);
    }
    public void BuyTen()
    {
        BuyAction(3);
    }
}
