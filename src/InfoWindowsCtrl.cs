using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The prompt window. Yes sends yesMethod to the target; the watch-ad button plays a reward ad and then
/// sends adMethod; close just closes.
/// </summary>
public class InfoWindowsCtrl : MonoBehaviour
{
    public Text infoText;
    public RewardWatchAdButton watchAdButton;
    public GameObject target;
    public string yesMethod;
    public string adMethod;

    /// <summary>The unnamed bool and string are passed by callers as false and empty, and are not used.</summary>
    public static InfoWindowsCtrl AddInfoGo(GameObject target, string info, string yesMethod, bool flag = false,
        string extra = "", bool showPrice = false, int price = 0, string adMethod = "")
    {
        var go = new GameObject("InfoWindow");
        var window = go.AddComponent<InfoWindowsCtrl>();
        window.infoText = go.AddComponent<Text>();
        window.infoText.text = showPrice ? info + "\nPrice: " + price : info;
        window.target = target;
        window.yesMethod = yesMethod;
        window.adMethod = adMethod;
        window.watchAdButton = go.AddComponent<RewardWatchAdButton>();
        window.watchAdButton.availableActionButton = SDKManager.Instance().WatchRewardAd;
        window.watchAdButton.finishWatchAdAction = window.OnAdWatched;
        return window;
    }

    public static InfoWindowsCtrl AddInfo(GameObject target, string info, string yesMethod, bool flag = false,
        string extra = "", bool showPrice = false, int price = 0, string adMethod = "")
    {
        return AddInfoGo(target, info, yesMethod, flag, extra, showPrice, price, adMethod);
    }

    public static void ClearInfo()
    {
        foreach (var window in FindObjectsOfType<InfoWindowsCtrl>()) window.DestroyInfo();
    }

    public void OnYes()
    {
        Answer(yesMethod);
    }

    void OnAdWatched()
    {
        Answer(adMethod);
    }

    void Answer(string method)
    {
        DestroyInfo();
        if (target != null) target.SendMessage(method);
    }

    public void OnClose()
    {
        DestroyInfo();
    }

    public void DestroyInfo()
    {
        Destroy(gameObject);
    }
}
