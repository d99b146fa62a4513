/*
 * Shows one draft pack in the store from the stored draft list and the player's team data, and
 * buys that pack when its button fires. Set must run first, since it stores the zero-based index
 * that BuyAction and the purchase callback reuse.
 */
using UnityEngine;

public class DraftItem : MonoBehaviour {

    public UILabel labelName;
    public UILabel labelInfo;
    public UILabel labelYellow;
    public GameObject[] logo;
    public UILabel labelNum;
    public UISprite spriteMoney;
    public UILabel labelButton;

    /// <summary>
    /// Zero-based draft index saved by Set.
    /// </summary>
    int id;

    public void Set(int id)
    {
        this.id = id;
        // Hides every logo except the one at id, so logo needs at least four entries.
        for (int i = 0; i < 4; i++)
        {
            if (i != id)
                logo[i].SetActiveRecursively(false);
        }
        labelName.text = AppManager.instance.StorageManager.DraftDataList.Drafts[id].name;
        labelInfo.text = AppManager.instance.StorageManager.DraftDataList.Drafts[id].description;
        // Any id other than 0, 1 or 2 falls to the last caption.
        if (id == 0)
        {
            labelYellow.text = "GUARANTEED 3 - 5 STARS PLAYER";
        }
        else if (id == 1)
        {
            labelYellow.text = "GUARANTEED 2 - 5 STARS PLAYER";
        }
        else if (id == 2)
        {
            labelYellow.text = "GUARANTEED 1 - 4 STARS PLAYER";
        }
        else
        {
            labelYellow.text = "GUARANTEED 1 - 3 STARS PLAYER";
        }
        MyTeamData myData = AppManager.instance.StoreManager.myTeamData;

        // With none owned, the row shows the price and currency sprite and hides the button label;
        // otherwise it shows the count, e.g. "OWN:2".
        if (myData.draftNum[id] == 0)
        {
            labelNum.text = AppManager.instance.StorageManager.DraftDataList.Drafts[id].price.ToString();
            // A priceType of 0 picks the "jinbi" sprite, and any other value picks "chouma".
            if (AppManager.instance.StorageManager.DraftDataList.Drafts[id].priceType == 0)
            {
                spriteMoney.spriteName = "jinbi";
            }
            else
            {
                spriteMoney.spriteName = "chouma";
            }
            labelButton.gameObject.SetActiveRecursively(false);
        }
        else
        {
            spriteMoney.gameObject.SetActiveRecursively(false);
            labelButton.text = "OWN:" + myData.draftNum[id];
        }
    }

    public void BuyAction()
    {
        // The purchase index is one-based: id 2 requests draft 3.
        AppManager.instance.StorageManager.PurchaseDraft(id + 1, OnPurchaseFinished);
    }

    public void OnPurchaseFinished(bool success)
    {
        print("xx");
        if (success)
        {
            MonoInstance<AudioManager>.instance.PlaySound(SoundIds.PurchaseSuccess);
            MyLevelDataAndDailyTask levelDataAndDailtTask = AppManager.instance.StoreManager.myTeamData.levelDataAndDailyTask;
            levelDataAndDailtTask.UpdateLevelUpAndDailyTask(ETask.Draft, 1);
            // The second update also passes the one-based draft number.
            levelDataAndDailtTask.UpdateLevelUpAndDailyTask(ETask.Draft, 1, id + 1);
            Platform.FlurryLogEvent(Flurry.Draft, FlurryType.DraftOpen, id );
            ShellManager.instance.topMenu.Refresh();
            ShellManager.instance.storeDraftMenu.Refresh();
            // Progress is saved only on success, after the menus refresh.
            AppManager.instance.StoreManager.Save();

        }
    }
}
