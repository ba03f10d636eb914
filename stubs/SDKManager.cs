// Stand-in for the ad and billing SDK. Compiled with the game (src/Game.csproj), since its calls name the
// game's SDKComponent and RewardWatchAdButton. Billing always answers unpaid: BuySucceeded is never called.
// No real ad is shown: a reward ad counts as watched at once.
using UnityEngine;

public class SDKManager
{
    static SDKManager instance;
    public static SDKManager Instance() => instance ??= new SDKManager();

    public void CloseAdMobeInterstitialAllTheTime() => PlayerPrefs.SetInt("NoInterstitialAd", 1);
    public void CloseAdMobeBannerAllTheTime() => PlayerPrefs.SetInt("NoBannerAd", 1);

    public void BillItem(SDKComponent buyer, string itemKey) => Debug.Log("Billing: " + itemKey + " not paid");

    public void WatchRewardAd(RewardWatchAdButton button)
    {
        Debug.Log("Reward ad watched");
        button.finishWatchAdAction?.Invoke();
    }
}
