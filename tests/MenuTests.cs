/*
 * xUnit tests for the Cover, Help and menu helpers and for the Main data access. They check that
 * the audio toggles persist across reloads, the route from Cover to Help or Garage, the coin
 * display and its number format, the first-purchase reward and the widget database operations.
 */
using DarkTonic.MasterAudio;
using GameDataEditor;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void CoverLoadsDataAndKeepsTheAudioToggles()
    {
        Open("Cover");
        Assert.True(Shown("Cover"));
        Assert.Equal(1000, User.money);
        One<Cover>().OnSound(false);
        One<Cover>().OnMusic(true);
        // With sound off, playing a sound prints nothing. The toggles keep their values when Cover
        // is opened again.
        Assert.Equal("", Logged(() => MasterAudio.PlaySound("Paint")));

        Open("Cover");
        Assert.False(One<Cover>().sound.isOn);
        Assert.True(One<Cover>().music.isOn);
        One<Cover>().OnMusic(false);
        Open("Cover");
        Assert.False(One<Cover>().music.isOn);
    }

    [Fact]
    public void CoverSettingsOpenAndClose()
    {
        Open("Cover");
        // OnSetting toggles the panel, and OnCloseSetting always closes it.
        One<Cover>().OnSetting();
        Assert.True(Shown("Setting"));
        One<Cover>().OnSetting();
        Assert.False(Shown("Setting"));
        One<Cover>().OnSetting();
        One<Cover>().OnCloseSetting();
        Assert.False(Shown("Setting"));
    }

    [Fact]
    public void PlayGoesToHelpUntilAControlTypeIsChosen()
    {
        Open("Cover");
        // Play leads to Help as long as no control type is chosen. After SetButtonType(0), Play
        // from Cover leads to the Garage.
        One<Cover>().OnPlayer();
        Seconds(2.5f);
        Assert.Equal("Help", Scene);
        Assert.True(Shown("Help"));

        One<HelpCtrl>().OnBack();
        Seconds(2.5f);
        One<Cover>().OnPlayer();
        Seconds(2.5f);
        Assert.Equal("Help", Scene);

        One<CtrlChoose>().SetButtonType(0);
        One<HelpCtrl>().OnBack();
        Seconds(2.5f);
        Assert.Equal("Cover", Scene);
        One<Cover>().OnPlayer();
        Seconds(0.1f);
        Assert.Equal("Garage", Scene);
    }

    [Fact]
    public void CoinsShowTheBalanceAndOpenTheShop()
    {
        Open("Garage");
        var coins = One<Coins>();
        Assert.Equal("1000", coins.text.text);
        User.money -= 250;
        // The balance text catches up with the change within 18 frames.
        Seconds(0.6f);
        Assert.Equal("750", coins.text.text);
        coins.OnShop();
        Seconds(2.1f);
        Assert.Equal("Shop", Scene);
    }

    [Fact]
    public void ToSeparatedNumberGroupsTheWholePartOnly()
    {
        // Groups the whole part in threes from the right and leaves the decimal part as it is. The
        // optional arguments set the group size and the separator.
        Assert.Equal("1,234,567", Coins.ToSeparatedNumber("1234567"));
        Assert.Equal("123,456", Coins.ToSeparatedNumber("123456"));
        Assert.Equal("12", Coins.ToSeparatedNumber("12"));
        Assert.Equal("12,345.6789", Coins.ToSeparatedNumber("12345.6789"));
        Assert.Equal("1.234.567", Coins.ToSeparatedNumber("1234567", 3, "."));
    }

    [Fact]
    public void MainReadsAndSavesTheGameData()
    {
        // Main reads the game data without a scene being open. Saving keeps the changed money of
        // 1000 - 400 = 600. The user car index is 2 for "car3".
        var main = Main.Sington();
        Assert.Equal(1, main.GetNowLevelData(2).nowStars);
        Assert.False(main.GetNowLevelData(4).isunlcok);
        main.GetUserData().money -= 400;
        main.GetUserData().nowcar = "car3";
        main.SaveUserData();
        Assert.Equal(600, main.GetUserData().money);
        Assert.Equal(2, main.GetUserCarIndex());
        Assert.Equal(16, main.GoodsNum(39));
        Assert.Equal(new[] { "scene1", "scene2", "scene3" }, main.GetKeysBySchema("SceneData"));
    }

    [Fact]
    public void FirstPurchaseRewardIsGivenOnce()
    {
        Open("Cover");
        var tip = new GameObject("Tip").AddComponent<FirstPurchaseTipW>();
        // After 33 frames the tip has added 100000 to the starting 1000. Closing it gives nothing
        // more and leaves both ad prefs set to 1.
        Seconds(1.1f);
        Assert.Equal(101000, User.money);
        tip.Close();
        Seconds(0.1f);
        Assert.Equal(101000, User.money);
        Assert.Equal(1, PlayerPrefs.GetInt("NoInterstitialAd"));
        Assert.Equal(1, PlayerPrefs.GetInt("NoBannerAd"));

        // A tip closed after 3 frames still pays, once, within the next 45 frames: 101000 + 100000
        // = 201000.
        var early = new GameObject("Tip").AddComponent<FirstPurchaseTipW>();
        Seconds(0.1f);
        early.Close();
        Seconds(1.5f);
        Assert.Equal(201000, User.money);
    }

    [Fact]
    public void WidgetDatabaseAddsRemovesCountsAndSorts()
    {
        var db = ScriptableObject.CreateInstance<WidgetDatabase>();
        var nine = new WidgetData { Id = 9 };
        foreach (var w in new[] { nine, new WidgetData { Id = 10 }, new WidgetData { Id = 2 }, new WidgetData { Id = 7 } }) db.Add(w);
        // Removes the fourth widget, Id 7, which leaves 3.
        db.RemoveAt(3);
        Assert.Equal(3, db.COUNT);
        db.SortAlphabeticallyAtoZ();
        // The order 10, 2, 9 matches sorting the Ids as text and not as numbers.
        Assert.Equal(new[] { 10, 2, 9 }, db.GetDatabase().ConvertAll(w => w.Id));
        db.Remove(nine);
        // After 9 is removed, the list is 10 then 2, so index 1 is Id 2.
        Assert.Equal(2, db.GetWidget(1).Id);
    }
}
