/*
 * Stadium dialog with two views: a buy view while the team has no stadiumData, and a manage view
 * showing level, level-up cost and the daily gem collection. UpdateDialog picks the view and is
 * rerun after each purchase, level-up or collection so it matches the team data. Level-up and
 * collection spend or add gems, save and refresh the top menu. Setup hides the feature view and
 * CloseAction shows it again outside the buy menu.
 */
using UnityEngine;

public class DialogField : UIDialog
{
    public GameObject buyObj;
    public GameObject collectObj;

    public UILabel labelLevel;
    public UILabel labelLevelUp;
    public UILabel labelCollectNum;
    public UILabel labelCollect;

    public GameObject todayLabel;
    public GameObject levelUpObj;
    public GameObject collectedObj;
    public GameObject buttonCollectObj;

    public GameObject field1;
    public GameObject field2;

    public void Setup()
    {
        MonoInstance<TutorialsManager>.instance.SetHandFalse();

        UpdateDialog();
        MonoInstance<TutorialsManager>.instance.SetFirstFeild();

        Platform.HideFeatureView();
    }

    public void UpdateDialog()
    {
        StadiumData stadiumData = AppManager.instance.StoreManager.myTeamData.stadiumData;

        if (stadiumData == null)
        {
            buyObj.SetActiveRecursively(true);
            collectObj.SetActiveRecursively(false);
        }
        else
        {
            buyObj.SetActiveRecursively(false);
            collectObj.SetActiveRecursively(true);

            labelLevel.text = "LEVEL." + stadiumData.level;

            // Level 10 is the top, so the level-up section is hidden. Below it, the label shows
            // fieldGem[level], the same price LevelUpAction charges for the next step.
            if (stadiumData.level == 10)
            {
                levelUpObj.SetActiveRecursively(false);
            }
            else
            {
                labelLevelUp.text = "X" + GlobeData.fieldGem[stadiumData.level];
            }

            // Levels 6 to 10 keep field2 and hide field1; levels up to 5 keep field1 and hide
            // field2.
            if (stadiumData.level > 5)
            {
                field1.SetActiveRecursively(false);
            }
            else
            {
                field2.SetActiveRecursively(false);
            }

            // When ready, the collect amount is fieldGet[level], the same gems GetDailyAction
            // adds.
            if (stadiumData.IsReady())
            {
                labelCollectNum.text = GlobeData.fieldGet[stadiumData.level].ToString();
                collectedObj.SetActiveRecursively(false);
            }
            else
            {
                buttonCollectObj.SetActiveRecursively(false);
            }
        }
    }

    public void BuyAction()
    {
		// The refresh runs through the OnPurchaseSuccess callback, so the dialog can switch views
		// once the purchase has changed the team data.
		Platform.Billing(12, OnPurchaseSuccess);
    }

    private void OnPurchaseSuccess()
    {
        MonoInstance<AudioManager>.instance.PlaySound(SoundIds.PurchaseSuccess);
        UpdateDialog();
    }
    public void LevelUpAction()
    {
        StadiumData stadiumData = AppManager.instance.StoreManager.myTeamData.stadiumData;

        // Example: with 50 gems and a price of 20, gems drop to 30 and the level rises by one; the
        // new level is logged and saved before the refresh.
        if (AppManager.instance.StoreManager.myTeamData.gem >= GlobeData.fieldGem[stadiumData.level])
        {
            MonoInstance<AudioManager>.instance.PlaySound(SoundIds.PurchaseSuccess);
            AppManager.instance.StoreManager.myTeamData.gem -= GlobeData.fieldGem[stadiumData.level];
            stadiumData.level++;

            Platform.FlurryLogEvent(Flurry.Field, FlurryType.Level, stadiumData.level);

            AppManager.instance.StoreManager.Save();

            ShellManager.instance.topMenu.Refresh();

            UpdateDialog();
        }
        else
        {
            ShellManager.instance.ShowDialogPurchase(ECurrencyType.HARD);
        }
    }

    public void GetDailyAction()
    {
        StadiumData stadiumData = AppManager.instance.StoreManager.myTeamData.stadiumData;

        // Does nothing if the stadium isn't ready. SetTime runs before Save so the gem gain and
        // its change are stored together.
        if (stadiumData.IsReady())
        {
            Platform.FlurryLogEvent(Flurry.Field, FlurryType.ClaimCount, 0);

            MonoInstance<AudioManager>.instance.PlaySound(SoundIds.ButtonClick);
            AppManager.instance.StoreManager.myTeamData.gem += GlobeData.fieldGet[stadiumData.level];
            stadiumData.SetTime();
            AppManager.instance.StoreManager.Save();

            ShellManager.instance.topMenu.Refresh();

            UpdateDialog();

            ShellManager.instance.mainMenu.Refresh();
        }
    }

    public void ShowLevel()
    {
        ShellManager.instance.ShowDialogFieldLevel();
    }

    public void CloseAction()
    {
        Close();

        if (ShellManager.instance != null && !ShellManager.instance.IsBuyMenu())
            Platform.ShowFeatureView();

    }
}
