// Stand-in for the phone's native plugin behind the game's Platform class (billing, rewarded video, interstitials,
// analytics, notifications, rating, server time and the daily-bonus ledger). Compiled into the game's assembly.
// Billing answers unpaid and the video is never ready unless a test sets `paid` or `unityAdsReady`; then the
// purchase or the reward is handed to the grant in StorageManager that the product names. Ads never show;
// analytics, notifications and toasts write one line to the log.
using System;
using UnityEngine;

public static class Platform
{
    // Set only by tests: the store charges the purchase / a rewarded video is loaded.
    public static bool paid;
    public static bool unityAdsReady;

    // Price labels and amounts of the 12 packs: 0-5 coins, 6-11 chips.
    public static string[] moneyNum = { "$0.99", "$4.99", "$9.99", "$19.99", "$49.99", "$99.99" };
    public static int[] coinNum = { 1000, 5500, 12000, 25000, 65000, 140000, 10, 55, 120, 250, 650, 1400 };
    public static string[] notification =
    {
        "Your field has gems to collect!",
        "Your daily bonus is waiting!",
        "Come back and play ball!"
    };

    private const string BonusCountKey = "Platform.BonusCount";
    private const string BonusDayKey = "Platform.BonusDay";

    static void Log(string message) { Debug.Log("Platform: " + message); }

    public static void Billing(int id, Action callback)
    {
        Log("Billing " + id + (paid ? " paid" : " not paid"));
        if (!paid)
        {
            return;
        }
        StorageManager storage = AppManager.instance.StorageManager;
        if (id < 12)
        {
            storage.GetPurchase(id, callback);
        }
        else if (id == 12)
        {
            storage.GetField(callback);
        }
        else if (id == 13)
        {
            storage.GetWeekSale(callback);
        }
        else
        {
            storage.GetMonthSale(id - 14, callback);
        }
    }

    public static bool IsUnityAdsReady() { return unityAdsReady; }
    public static bool CanShowUnityAds() { return unityAdsReady; }

    public static void ShowUnityAds()
    {
        Log("ShowUnityAds");
        if (unityAdsReady)
        {
            AppManager.instance.StorageManager.GetAdsPurchase();
        }
    }

    public static long GetServerTime() { return DateTime.Now.Ticks; }

    static long Today { get { return GetServerTime() / TimeSpan.TicksPerDay; } }

    // Today's place in the 7-day run, or -1 once today's bonus is claimed.
    public static int GetBonusDayCount()
    {
        if (PlayerPrefs.HasKey(BonusDayKey) && PlayerPrefs.GetString(BonusDayKey) == Today.ToString())
        {
            return -1;
        }
        return GetBonusAlreadyGet() % 7;
    }

    public static int GetBonusAlreadyGet() { return PlayerPrefs.GetInt(BonusCountKey, 0); }

    public static void SetBonusDay()
    {
        if (GetBonusDayCount() == -1)
        {
            return;
        }
        PlayerPrefs.SetInt(BonusCountKey, GetBonusAlreadyGet() + 1);
        PlayerPrefs.SetString(BonusDayKey, Today.ToString());
        PlayerPrefs.Save();
    }

    public static void FlurryLogEvent(string eventName, string paramName, int value) { Log(eventName + " " + paramName + " " + value); }

    public static void setNotification(Notification id, bool enable, int delay, string key, string text) { Log("notification " + key + (enable ? " on: " + text : " off")); }
    public static void cancleAllNotification() { Log("cancel all notifications"); }

    public static bool IsFullScreenSmallReady() { return false; }
    public static bool IsFullScreenSmallShowing() { return false; }
    public static void ShowFullScreenSmall() { Log("ShowFullScreenSmall"); }
    public static void HideFullScreenSmall() { }
    public static void ShowFullScreenExitSmall() { Log("ShowFullScreenExitSmall"); }
    public static void ShowFeatureView() { }
    public static void HideFeatureView() { }
    public static float GetTimeLeft() { return 0f; }
    public static void HideFakeLoading() { }

    public static void Rating() { Log("Rating"); }
    public static void ShowMoreGames() { Log("ShowMoreGames"); }
    public static void showNotSupport() { Log("not supported on this device"); }
    public static void showNotDaily() { Log("the daily bonus needs the server time"); }
    public static void showMaxLevel() { Log("max level reached"); }

    public static string GetPhoneModel() { return "Unity player stand-in"; }
}
