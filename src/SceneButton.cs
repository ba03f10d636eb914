/*
 * Drives one entry of a scene-selection carousel. LoadData fills the labels and lock state from a
 * scene record looked up by key, and Update scales and shifts the entry by how far it sits from
 * the zoomInPosition anchor. A click on the current entry (isNow) either enters an unlocked scene
 * or shakes the unlock buttons, while a click on any other entry pages SelectType1 toward it.
 * Unlocking goes through a coin confirmation dialog handed the method name "BuyYes", or a
 * real-money purchase through SDKManager that ends in BuySucceeded. Both paths mark the record
 * unlocked, make it the user's current scene, reload the UI and post "FreashSceneChoose".
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using GameDataEditor;

public class SceneButton : SDKComponent{
    public Text sceneName;
    public Text needCoin;
    public Text needMoney;
    public Image view;
    public Image lockImage;
    public Image outLine;
    public GameObject buyButton;
    public GameObject buyButton2;
    public bool isNow;
    public GDESceneDataData data;
    public RectTransform currentRectTrasnsform;
    public RectTransform zoomInPosition;
    public RectTransform zoomOutPosition;
    public float chooseYOffset = -20;
    public float unChooseYOffset =-20;
    public Vector3 zoomInScale = Vector3.one;
    public Vector3 zoomOutScale = Vector3.one*0.5f;
    public Vector3 targetScale =Vector3.one;
    public float scaleLerpSpeed = 20;
    public float distancePercent;
    public float shakeStrength;
    public float shakeDuration;
    public Image tapToEnter;
    public InfoWindowsCtrl infoWindows;
    // Use this for initialization
    void Awake() {
        currentRectTrasnsform = GetComponent<RectTransform>();

    }
    /// <summary>
    /// for store  UI local data
    /// </summary>
    public void LoadData(string key) {
        // Fills data from the game data by key; every line below reads from it.
        Main.Sington().GetGameDate().TryGetCustom(key,out data);
        view.sprite = Resources.Load<Sprite>("Icon/" + data.viewImage);
        needCoin.text = "" + data.money;
        needMoney.text = "" + data.usd;
        sceneName.text = data.sceneShowName;
        // Unlocked scenes show the full-colour image and hide the lock and both buy buttons;
        // locked ones are drawn at half brightness with them shown.
        if (data.isunlcok){
            tapToEnter.enabled = true;
            view.color = Color.white;
            lockImage.gameObject.SetActive(false);
            buyButton.SetActive(false);
            buyButton2.SetActive(false);
        }
        else {
            view.color = new Color(0.5f, 0.5f, 0.5f, 1);
            lockImage.gameObject.SetActive(true);
            buyButton.SetActive(true);
            buyButton2.SetActive(true);
            tapToEnter.enabled = false;
        }

    }
    void Update() {
        // Distance to the zoom-in anchor as a fraction of the anchor-to-anchor span, clamped to
        // 0..1; an entry halfway between gives 0.5, so with default values the scale is Lerp(1,
        // 0.5, 0.5) = 0.75.
        distancePercent = Vector3.Distance(currentRectTrasnsform.position,zoomInPosition.position)/ Vector3.Distance(zoomInPosition.position,zoomOutPosition.position);
        distancePercent = Mathf.Clamp01 (distancePercent);
        Vector2 targetPos = currentRectTrasnsform.anchoredPosition;
        targetPos.y = chooseYOffset;
		// Y offset blends from chooseYOffset at the centre to unChooseYOffset at the far anchor.
		targetPos.y = Mathf.Lerp(chooseYOffset,unChooseYOffset, distancePercent);

        targetScale = Vector3.Lerp(zoomInScale,zoomOutScale, distancePercent);
        currentRectTrasnsform.localScale = targetScale;
        currentRectTrasnsform.anchoredPosition = targetPos;
        // A dialog opened from this entry is removed as soon as it stops being the current one.
        if (!isNow)if (infoWindows != null) infoWindows.DestroyInfo();
        if (tapToEnter != null) {
            // Runs every frame, so the tap hint shows only on the current unlocked entry, whatever
            // LoadData set.
            if (isNow && data.isunlcok) tapToEnter.enabled = true;
            else tapToEnter.enabled =false;
        }
    }
    void FreashSceneChoose() {
        if (data == null) return;
    }
    public void OnClick() {
        if (isNow){
            if (data.isunlcok) GameObject.Find("Canvas").GetComponent<SceneSelect>().OnNext();
            else ShakeTwoUnlockButtons();
        }
        else {
            CheckPagePosition();
        }
    }
    /// <summary>
    /// Compares horizontal world positions: right of the anchor advances one page, left goes back
    /// one, exactly aligned changes nothing.
    /// </summary>
    void CheckPagePosition() {
        SelectType1 select = FindObjectOfType<SelectType1>();

        if (currentRectTrasnsform.position.x > zoomInPosition.position.x)
            select.SetNowPage(select.nowPage+1);

        if (currentRectTrasnsform.position.x < zoomInPosition.position.x)
            select.SetNowPage(select.nowPage - 1);
    }
    public void OnBuy() {
        if (isNow)
            infoWindows=InfoWindowsCtrl.AddInfoGo(gameObject, "Do you wanna unlock this MAP?", "BuyYes");
        else
            CheckPagePosition();
    }
    public void OnBuyByRealMoney() {
        if (isNow)
            SDKManager.Instance().BillItem(this, data.paykey);
        else
            CheckPagePosition();
    }
    /// <summary>
    /// Reached after a completed real-money purchase, so the scene unlocks without taking coins.
    /// </summary>
    public override void BuySucceeded() {
        Debug.Log(" Buy Succeeded");
            data.isunlcok = true;
            Main.Sington().GetUserData().nowScene = data.Key;
            LoadData (data.Key);
        DarkTonic.MasterAudio.MasterAudio.PlaySound("Buy");
            NotificationCenter.DefaultCenter.PostNotification (this, "FreashSceneChoose");
    }
    void BuyYes() {
        // With 500 coins and a 300-coin scene, 200 remain and the scene unlocks; with 200 coins, a
        // dialog offering the shop appears instead.
        if (Main.Sington().GetUserData().money >= data.money){
            Main.Sington().GetUserData().money -= data.money;
            data.isunlcok = true;
            Main.Sington().GetUserData().nowScene = data.Key;
            LoadData (data.Key);
            DarkTonic.MasterAudio.MasterAudio.PlaySound("Buy");
            NotificationCenter.DefaultCenter.PostNotification (this, "FreashSceneChoose");
        }
        else
			infoWindows=InfoWindowsCtrl.AddInfoGo(gameObject, "Not enough cash!\nDo you wanna buy some?","GoShop");

    }
    void GoShop() {
        ChangeScene.StartChange ("Shop", 2f);
    }
    public void ShakeTwoUnlockButtons() {
        // Killing running tweens and resetting scale first keeps repeated taps from stacking
        // shakes; the first button starts half a duration later, staggering the two.
        buyButton.transform.DOKill();
        buyButton2.transform.DOKill();
        buyButton.transform.localScale = Vector3.one;
        buyButton2.transform.localScale = Vector3.one;
        buyButton.transform.DOShakeScale(shakeDuration, shakeStrength,10).SetDelay(shakeDuration/2);
        buyButton2.transform.DOShakeScale(shakeDuration, shakeStrength,10); 
		
    }
}
