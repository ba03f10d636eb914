/*
 * xUnit tests for the Garage scene. Each test opens the scene, calls the Garage handlers directly
 * and checks the shown texts, the panel tweens, the user data and the next scene loaded. Buying an
 * item or a car with coins goes through an InfoWindowsCtrl that the test confirms with OnYes.
 * Real-money purchases only log "not paid" until the test calls BuySucceeded itself.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GarageTests : GameTest
{
    /// <summary>
    /// Looked up on each access, so after a scene reload it returns the new Garage and not a
    /// destroyed one.
    /// </summary>
    static Garage Garage => One<Garage>();
    /// <summary>
    /// Finds the entry whose data Key matches. First throws if no entry has that key, so a wrong
    /// key fails the test at once.
    /// </summary>
    static ItemBuyButton Item(ItemListCtrl list, string key) => list.list.Select(i => i.GetComponent<ItemBuyButton>()).First(b => b.data.Key == key);
    /// <summary>
    /// Index 0 of the found windows, so reading this while no info window is open throws and does
    /// not give null.
    /// </summary>
    static InfoWindowsCtrl Window => One<InfoWindowsCtrl>();

    [Fact]
    public void GarageOpensOnTheUsersCar()
    {
        // Set before Open so the scene reads it on load. "car2" opens on index 1, and the page
        // text shows it one-based as "2".
        User.nowcar = "car2";
        Open("Garage");
        Assert.Equal(1, Garage.nowCar);
        Assert.Equal("2", Garage.nowCarIndex_text.text);
        Assert.Equal("800", Garage.carNeedMoney.text);
        Assert.Equal("$1.99", GameObject.Find("CarNeedRealMoneyText").GetComponent<Text>().text);
        Assert.True(Shown("CarLock"));
        Assert.Equal(Color.white, Garage.leftButton.GetComponent<Image>().color);
        Assert.Equal(3, Garage.paints.list.Count);
        Assert.True(Garage.daily.activeSelf);
    }

    [Fact]
    public void LeftRightAndSwipeTurnThePages()
    {
        Open("Garage");
        Garage.OnLeft();
        Assert.Equal(0, Garage.nowCar);
        Assert.Equal(Color.gray, Garage.leftButton.GetComponent<Image>().color);
        // From page 0, three presses end on page 2 and not on 0, so Right stops at the last page
        // and does not wrap.
        Garage.OnRight();
        Garage.OnRight();
        Garage.OnRight();
        Assert.Equal(2, Garage.nowCar);
        // Dragging from x 300 to x 100 moves back one page, and the reverse drag moves forward
        // one.
        Program.Drag(300, 100);
        Assert.Equal(1, Garage.nowCar);
        Program.Drag(100, 300);
        Assert.Equal(2, Garage.nowCar);

        // The mouse is held and moved 200 px over two frames but never released, and the page
        // stays at 2.
        Input.mouseDown = true;
        Input.mousePosition = new Vector3(300, 0, 0);
        PlayerLoop.Step();
        Input.mousePosition = new Vector3(100, 0, 0);
        PlayerLoop.Step();
        Assert.Equal(2, Garage.nowCar);
    }

    [Fact]
    public void TabsShowTheirBannerAndImage()
    {
        Open("Garage");
        Garage.WheelClick();
        Assert.True(Shown("WheelBanner"));
        Assert.False(Shown("PaintBanner"));
        Assert.Equal("wheelSelected", GameObject.Find("wheelTab").GetComponent<Image>().sprite.name);
        Assert.Equal("paintNormal", GameObject.Find("paintTab").GetComponent<Image>().sprite.name);
        Garage.UpgradeClick();
        Assert.True(Shown("UpgradeBanner"));
        Assert.False(Shown("WheelBanner"));
        Garage.BoardClick();
        Assert.True(Shown("BoardBanner"));
    }

    [Fact]
    public void AnUnlockedItemIsAppliedAtOnce()
    {
        Open("Garage");
        // Starts on paint2 so that the switch to paint1 is visible. An item that is already
        // unlocked opens no info window.
        Garage.GetNowCar().nowpaint = Item(Garage.paints, "paint2").data;
        Item(Garage.paints, "paint1").OnClick();
        Assert.Equal("paint1", Garage.GetNowCar().nowpaint.Key);
        Assert.Empty(Object.FindObjectsOfType<InfoWindowsCtrl>());
    }

    [Fact]
    public void CoinsUnlockAnItemOnlyWhenTheyCoverItsPrice()
    {
        Open("Garage");
        // Exactly the 300 shown as the price, so confirming leaves 300 - 300 = 0 and also applies
        // the paint.
        User.money = 300;
        Item(Garage.paints, "paint2").OnClick();
        Assert.Contains("Price: 300", Window.infoText.text);
        Window.OnYes();
        Assert.Equal(0, User.money);
        Assert.True(Item(Garage.paints, "paint2").data.isunlcok);
        Assert.False(Item(Garage.paints, "paint2").carlock.gameObject.activeSelf);
        Assert.Equal("paint2", Garage.GetNowCar().nowpaint.Key);

        // With 0 coins the confirm fails and opens a "Not enough cash" window. Confirming that
        // window leads to the Shop within 63 frames.
        Item(Garage.paints, "paint3").OnClick();
        Window.OnYes();
        Assert.False(Item(Garage.paints, "paint3").data.isunlcok);
        Assert.StartsWith("Not enough cash", Window.infoText.text);
        Window.OnYes();
        Seconds(2.1f);
        Assert.Equal("Shop", Scene);
    }

    [Fact]
    public void AnAdUnlocksAnItemForFree()
    {
        Open("Garage");
        Item(Garage.wheels, "wheel2").OnClick();
        // Money stays at the starting 1000 because the ad pays for the unlock. The window closes
        // after the item is applied.
        Window.watchAdButton.OnClick();
        Assert.True(Item(Garage.wheels, "wheel2").data.isunlcok);
        Assert.Equal("wheel2", Garage.GetNowCar().nowwheel.Key);
        Assert.Equal(1000, User.money);
        Assert.Empty(Object.FindObjectsOfType<InfoWindowsCtrl>());
    }

    [Fact]
    public void UpgradeWithCoinsUntilTheButtonHidesAtLevelFive()
    {
        Open("Garage");
        // 200 pays for exactly one level: level 0 becomes 1 and money 0. The fill is 1/5 = 0.2.
        // The next upgrade, with 0 coins, fails.
        User.money = 200;
        Garage.OnClickUpdate();
        Assert.Equal(1, Garage.GetNowCar().nowLevel);
        Assert.Equal(0, User.money);
        Assert.Equal(0.2f, Garage.levelFill.fillAmount, 3);
        Garage.OnClickUpdate();
        Assert.Equal(1, Garage.GetNowCar().nowLevel);
        Assert.StartsWith("Not enough cash", Window.infoText.text);

        User.money = 10000;
        // From level 3, the button still shows at level 4 and hides once level 5 is reached.
        Garage.GetNowCar().nowLevel = 3;
        Garage.OnClickUpdate();
        Assert.True(Shown("UpgradeButton"));
        Garage.OnClickUpdate();
        Assert.Equal(5, Garage.GetNowCar().nowLevel);
        Assert.False(Shown("UpgradeButton"));
    }

    [Fact]
    public void AnAdUpgradesTheCar()
    {
        Open("Garage");
        Garage.upgradeReward.OnClick();
        Assert.Equal(1, Garage.GetNowCar().nowLevel);
        Assert.Equal(1000, User.money);
    }

    [Fact]
    public void CoinsBuyACarOnlyWhenTheyCoverItsPrice()
    {
        Open("Garage");
        // The car on page 1 costs 800, as the opening test shows. Paying exactly 800 unlocks it.
        // The car on page 2 then fails with 0 coins.
        Garage.OnRight();
        User.money = 800;
        Garage.BuyCar();
        Assert.True(Garage.GetNowCar().isunlcok);
        Assert.Equal(0, User.money);
        Assert.False(Shown("CarLock"));

        Garage.OnRight();
        Garage.BuyCar();
        Assert.False(Garage.GetNowCar().isunlcok);
        Assert.StartsWith("Not enough cash", Window.infoText.text);
    }

    [Fact]
    public void RealMoneyBuysOnlyWhenTheStorePays()
    {
        Open("Garage");
        Garage.OnRight();
        // Logged captures what the purchase call prints. Neither the car purchase nor OnFullUpdate
        // changes the car until the store reports success.
        Assert.Contains("car2_buy not paid", Logged(Garage.OnRealMoneyBuy));
        Garage.OnFullUpdate();
        Assert.False(Garage.GetNowCar().isunlcok);
        Assert.Equal(0, Garage.GetNowCar().nowLevel);

        // The first success unlocks the car and sets the NoInterstitialAd pref to 1. A second
        // success on the car, now unlocked, raises its level to 1.
        Garage.BuySucceeded();
        Assert.True(Garage.GetNowCar().isunlcok);
        Assert.Equal(1, PlayerPrefs.GetInt("NoInterstitialAd"));
        Garage.BuySucceeded();
        Assert.Equal(1, Garage.GetNowCar().nowLevel);
    }

    [Fact]
    public void PlayKeepsTheCarAndBackGoesToCover()
    {
        Open("Garage");
        Garage.OnRight();
        // Play stores the car of the current page as the user's car, and LevelSelect loads within
        // 63 frames. Back leads to Cover.
        Garage.Play();
        Assert.Equal("car2", User.nowcar);
        Seconds(2.1f);
        Assert.Equal("LevelSelect", Scene);

        Open("Garage");
        Garage.OnBack();
        Seconds(2.1f);
        Assert.Equal("Cover", Scene);
    }

    [Fact]
    public void ShakeUnlockButtonsPlaysEachTime()
    {
        Open("Garage");
        // The first call finishes within 15 frames and the scale is back to one. A second call
        // plays the tween again: 3 frames later the scale x is below 0.5.
        var panel = Object.FindObjectsOfType<UITween>().First(t => t.tweenName == "ShakeUnlockButtons");
        Garage.ShakeUnlockButtons();
        Seconds(0.5f);
        Assert.Equal(Vector3.one, panel.transform.localScale);
        Garage.ShakeUnlockButtons();
        Assert.True(panel.isShow);
        Seconds(0.1f);
        Assert.True(panel.transform.localScale.x < 0.5f);
    }
}
