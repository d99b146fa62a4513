/*
 * Shows a free-reward ad button as ready or greyed out, for either chips or coins, and starts the
 * ad when it is clicked. The server time is read once in Start, and Update calls Show every two
 * seconds so the button follows ad readiness. Show picks the look, and SetChips or SetCoins
 * applies it. ShowAds only plays the ad when ads are ready.
 */
using UnityEngine;

public class AdsPurchaseItem : MonoBehaviour
{
    public GameObject bgBlue;
    public GameObject bgGray;
    public UITexture gem;
    public UITexture money;
    public UILabel free;
    public bool isChips;
    /// <summary>
    /// Seconds between refreshes of the button's look.
    /// </summary>
    private float updateTime = 2f;
    private float deltaTime;
    /// <summary>
    /// Read once in Start and never refreshed; -1 makes Show draw the greyed-out state.
    /// </summary>
    private long serverTime;

    void Start()
    {
        serverTime = Platform.GetServerTime();
    }

    void Update()
    {
        deltaTime += Time.deltaTime;

        // At 60 fps about 121 frames pass before the total goes over 2; the reset then drops any
        // overshoot.
        if(deltaTime > updateTime)
        {
            Show(isChips);
            deltaTime = 0;
        }
    }

    public void Show(bool isChips)
    {
        // A chips button also needs adsData.IsChips() to be ready, but a coins button only needs
        // server time and a ready ad.
        if (serverTime == -1 || !Platform.IsUnityAdsReady()) 
        {
            if (isChips)
                SetChips(false);
            else
                SetCoins(false);
        } 
        else 
        {
            if (isChips) 
            {
                if(AppManager.instance.StoreManager.myTeamData.adsData.IsChips())
                    SetChips(true);
                else
                    SetChips(false);
            }           
            else
                SetCoins(true);
        }
    }

    private void SetChips(bool isReady)
    {
        // The gem icon is shown and the money icon hidden; isReady only picks blue or gray and
        // white or gray tints.
        money.gameObject.SetActiveRecursively(false);
        gem.gameObject.SetActiveRecursively(true);

        if (isReady)
        {
            bgBlue.SetActiveRecursively(true);
            bgGray.SetActiveRecursively(false);
            gem.color = Color.white;
            free.color = Color.white;
        }
        else
        {
            bgBlue.SetActiveRecursively(false);
            bgGray.SetActiveRecursively(true);
            gem.color = Color.gray;
            free.color = Color.gray;
        }
    }

    private void SetCoins(bool isReady)
    {
        gem.gameObject.SetActiveRecursively(false);
        money.gameObject.SetActiveRecursively(true);

        if (isReady)
        {
            bgBlue.SetActiveRecursively(true);
            bgGray.SetActiveRecursively(false);
            money.color = Color.white;
            free.color = Color.white;
        }
        else
        {
            bgBlue.SetActiveRecursively(false);
            bgGray.SetActiveRecursively(true);
            money.color = Color.gray;
            free.color = Color.gray;
        }
    }

    public void ShowAds()
    {
        if(ShellManager.instance.ProposeClick(null))
        {
            if(!Platform.IsUnityAdsReady())
                return;

            // Stored on AppManager before the ad starts so the chips or coins choice is available
            // once the ad is shown.
            AppManager.instance.isChips = isChips;

            if(isChips)
                Platform.FlurryLogEvent(Flurry.View, FlurryType.Video_show, 2);
            else
                Platform.FlurryLogEvent(Flurry.View, FlurryType.Video_show, 3);

            Platform.ShowUnityAds();
        }
    }
}
