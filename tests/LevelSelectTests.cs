/*
 * xUnit tests for the LevelSelect scene. They check level icons and map cards built from the game
 * data, the select-then-start tapping, the page turning and the coin and real-money map purchases.
 * Side effects are read from the user data and from the active scene.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelSelectTests : GameTest
{
    /// <summary>
    /// Levels are one-based: level n is entry n - 1 of the list.
    /// </summary>
    static LevelIcon Icon(int level) => One<LevelSelect>().maker.list[level - 1].GetComponent<LevelIcon>();
    static SceneButton Card(int n) => One<SceneSelect>().cards[n];
    static SelectType1 Pages => One<SelectType1>();

    [Fact]
    public void LevelIconsComeFromTheDataWithLocksAndStars()
    {
        Open("LevelSelect");
        // Level 2 is unlocked with one star, level 1 has three stars, and level 4 is locked: its
        // lock image shows and its number text is hidden.
        Assert.Equal(5, One<LevelSelect>().maker.list.Count);
        Assert.Equal("2", Icon(2).levelText.text);
        Assert.False(Icon(2).islock);
        Assert.Equal("1Stars", Icon(2).starsimage.sprite.name);
        Assert.Equal("3Stars", Icon(1).starsimage.sprite.name);
        Assert.True(Icon(4).islock);
        Assert.True(Icon(4).lockimage.enabled);
        Assert.False(Icon(4).levelText.enabled);
    }

    [Fact]
    public void TheMapMovesToTheCurrentLevel()
    {
        User.nowlevel = 3;
        Open("LevelSelect");
        // With the current level set to 3, the map panel sits at (-400, 0).
        Assert.Equal(new Vector2(-400, 0), One<LevelSelect>().mapPanel.anchoredPosition);
    }

    [Fact]
    public void AFirstTapSelectsALevelAndTheNextStartsIt()
    {
        Open("LevelSelect");
        // Taps on locked level 4 change nothing. The first tap on level 2 only selects it: the
        // scene and the current level stay as they were.
        Icon(4).OnClick();
        Icon(4).OnClick();
        Icon(2).OnClick();
        Seconds(0.1f);
        Assert.Equal("LevelSelect", Scene);
        Assert.Equal(1, User.nowlevel);

        // The second tap on the same icon sets the level to 2 and starts ingame within 3 frames.
        Icon(2).OnClick();
        Assert.Equal(2, User.nowlevel);
        Seconds(0.1f);
        Assert.Equal("ingame", Scene);
    }

    [Fact]
    public void TheCurrentLevelStartsOnTheFirstTap()
    {
        Open("LevelSelect");
        Icon(1).OnClick();
        Seconds(0.1f);
        Assert.Equal("ingame", Scene);
    }

    [Fact]
    public void BackGoesToTheGarage()
    {
        Open("LevelSelect");
        One<LevelSelect>().Back();
        Seconds(0.1f);
        Assert.Equal("Garage", Scene);
    }

    [Fact]
    public void MapCardsShowTheDataAndZoomTheCurrentOne()
    {
        Open("LevelSelect");
        Assert.Equal(new[] { "Harbour", "Snow Town", "Airport" }, One<SceneSelect>().cards.Select(c => c.sceneName.text));
        Assert.False(Card(0).lockImage.gameObject.activeSelf);
        Assert.True(Card(1).lockImage.gameObject.activeSelf);
        Assert.Equal("1500", Card(1).needCoin.text);
        Assert.True(Card(0).isNow);
        Assert.False(Card(1).isNow);
        Assert.True(Card(0).tapToEnter.enabled);
        // The current card is at full scale and side cards at half.
        Assert.Equal(1f, Card(0).transform.localScale.x, 3);
        Assert.Equal(0.5f, Card(1).transform.localScale.x, 3);
    }

    [Fact]
    public void TappingASideCardTurnsThePage()
    {
        Open("LevelSelect");
        // Tapping a side card turns to its page within 30 frames and scales it to full. OnBuy on
        // the unlocked card 0 turns back to page 0 and opens no window.
        Card(1).OnClick();
        Seconds(1);
        Assert.Equal(1, Pages.nowPage);
        Assert.True(Card(1).isNow);
        Assert.Equal(1f, Card(1).transform.localScale.x, 3);
        Card(0).OnBuy();
        Assert.Equal(0, Pages.nowPage);
        Assert.Empty(Object.FindObjectsOfType<InfoWindowsCtrl>());
    }

    [Fact]
    public void TappingTheCurrentCardStartsOrShakesWhenLocked()
    {
        Open("LevelSelect");
        Card(1).OnClick();
        Seconds(1);
        // A longer shake keeps the buy button scaled away from one at frame 8. A locked current
        // card does not start the level.
        Card(1).shakeDuration = 1;
        Card(1).OnClick();
        Seconds(0.25f);
        Assert.NotEqual(Vector3.one, Card(1).buyButton2.transform.localScale);
        Assert.Equal("LevelSelect", Scene);

        // The first tap on card 0 turns to it, and the second sets the current scene and starts
        // ingame.
        Card(0).OnClick();
        Seconds(1);
        Card(0).OnClick();
        Assert.Equal("scene1", User.nowScene);
        Seconds(0.1f);
        Assert.Equal("ingame", Scene);
    }

    [Fact]
    public void CoinsUnlockAMapOnlyWhenTheyCoverItsPrice()
    {
        Open("LevelSelect");
        Card(1).OnClick();
        Seconds(1);
        // Exactly the price of 1500 unlocks the map, leaves 0 coins, makes scene2 current and
        // hides the buy button.
        User.money = 1500;
        Card(1).OnBuy();
        One<InfoWindowsCtrl>().OnYes();
        Assert.True(Card(1).data.isunlcok);
        Assert.Equal(0, User.money);
        Assert.Equal("scene2", User.nowScene);
        Assert.False(Card(1).buyButton.activeSelf);

        Card(2).OnClick();
        Seconds(1);
        // With 0 coins the confirm fails with a "Not enough cash" window. Turning to another card
        // removes that window.
        Card(2).OnBuy();
        One<InfoWindowsCtrl>().OnYes();
        Assert.False(Card(2).data.isunlcok);
        Assert.StartsWith("Not enough cash", Card(2).infoWindows.infoText.text);
        Card(1).OnClick();
        Seconds(1);
        Assert.Empty(Object.FindObjectsOfType<InfoWindowsCtrl>());
    }

    [Fact]
    public void RealMoneyUnlocksAMapOnlyWhenTheStorePays()
    {
        Open("LevelSelect");
        // After two calls and 30 frames the pages are on card 2. A further call logs that the
        // store did not pay and leaves the map locked.
        Card(2).OnBuyByRealMoney();
        Card(2).OnBuyByRealMoney();
        Seconds(1);
        Assert.Equal(2, Pages.nowPage);
        Assert.Contains("scene3_buy not paid", Logged(Card(2).OnBuyByRealMoney));
        Assert.False(Card(2).data.isunlcok);

        // Calling the store callback directly unlocks the map and makes scene3 current.
        Card(2).BuySucceeded();
        Assert.True(Card(2).data.isunlcok);
        Assert.Equal("scene3", User.nowScene);
    }
}
