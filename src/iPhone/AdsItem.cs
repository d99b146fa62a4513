/*
 * Redraws an ad reward button every two seconds: a gem or money icon chosen by the team's ads
 * data, blue and white when an ad is ready, gray otherwise. The reward kind shown while an ad is
 * ready is kept in isChips, which ShowAds passes to AppManager before playing the ad.
 */
using UnityEngine;

public class AdsItem : MonoBehaviour
{
	public GameObject bgBlue;

	public GameObject bgGray;

	public UITexture gem;

	public UITexture money;

	public UILabel free;

	/// <summary>
	/// Start does not call Show, so the first redraw comes only after this interval has passed.
	/// </summary>
	private float updateTime = 2f;

	private float deltaTime;

	private bool isChips;

	private long serverTime;

	private void Start()
	{
		// Fetched once; Show treats -1 as unavailable and then always draws the gray state.
		serverTime = Platform.GetServerTime();
	}

	private void Update()
	{
		deltaTime += Time.deltaTime;
		if (deltaTime > updateTime)
		{
			Show();
			deltaTime = 0f;
		}
	}

	public void Show()
	{
		if (serverTime == -1 || !Platform.IsUnityAdsReady())
		{
			if (AppManager.instance.StoreManager.myTeamData.adsData.IsChips())
			{
				SetChips(false);
			}
			else
			{
				SetCoins(false);
			}
		}
		else if (AppManager.instance.StoreManager.myTeamData.adsData.IsChips())
		{
			SetChips(true);
		}
		else
		{
			SetCoins(true);
		}
	}

	private void SetChips(bool isReady)
	{
		// Only a ready state updates isChips, so a gray redraw keeps the last choice made while an
		// ad was ready.
		if (isReady)
		{
			isChips = true;
		}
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
		if (isReady)
		{
			isChips = false;
		}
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
		// Skipped when the shared click throttle rejects the click or no ad is ready; the log
		// argument is 0 for chips and 1 for coins.
		if (ShellManager.instance.ProposeClick(null) && Platform.IsUnityAdsReady())
		{
			if (isChips)
			{
				Platform.FlurryLogEvent(Flurry.View, FlurryType.Video_show, 0);
			}
			else
			{
				Platform.FlurryLogEvent(Flurry.View, FlurryType.Video_show, 1);
			}
			AppManager.instance.isChips = isChips;
			Platform.ShowUnityAds();
		}
	}
}
