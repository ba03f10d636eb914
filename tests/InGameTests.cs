/*
 * xUnit tests for the ingame scene on level 2: the HUD, the game rule, the triggers and the
 * scenery behaviours. The constructor sets the level and opens the scene for each test. Touch
 * fakes a contact by sending OnTriggerEnter with a new collider that carries the given tag.
 * Everything after that is driven by stepping frames or calling HUD methods directly.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;

public class InGameTests : GameTest
{
    static CarParkUICtrl Hud => One<CarParkUICtrl>();
    static CarParkGameRule Rule => CarParkGameRule.single;

    public InGameTests()
    {
        User.nowlevel = 2;
        Open("ingame");
    }

    /// <summary>
    /// Each call makes a new "Other" object, so no contact is reused between calls.
    /// </summary>
    static void Touch(Component trigger, string tag) =>
        trigger.gameObject.SendMessage("OnTriggerEnter", new GameObject("Other") { tag = tag }.AddComponent<Collider>());

    [Fact]
    public void HudShowsTimeLevelAndMissions()
    {
        // 125.5 s shows as "02:05": 2 minutes and 5 seconds, with the fraction dropped.
        Rule.time = 125.5f;
        PlayerLoop.Step();
        Assert.Equal("02:05", Hud.gameTimeText.text);
        Assert.Equal("LEVEL2", Hud.levelText.text);
        Assert.Equal("1/1", Hud.missionNumber.text);
    }

    [Fact]
    public void PauseOpensAndCloses()
    {
        Hud.OpenPause();
        Assert.True(Shown("Pause"));
        Hud.ClosePause();
        // After 15 frames the pause object is still active, and it is inactive after 33, so the
        // close animation ends in between.
        Seconds(0.5f);
        Assert.True(Hud.pause.activeSelf);
        Seconds(0.6f);
        Assert.False(Hud.pause.activeSelf);
    }

    [Fact]
    public void LeavingTheAreaFailsOnce()
    {
        // An untagged contact does not fail the level. Only a contact tagged Player does.
        Touch(One<OutSideTriger>(), "Untagged");
        Assert.False(Hud.fail.activeSelf);
        string log = Logged(() =>
        {
            Touch(One<OutSideTriger>(), "Player");
            Touch(One<OutSideTriger>(), "Player");
        });
        // Splitting on the text and getting 2 pieces means the fail sound printed once for the two
        // contacts.
        Assert.Equal(2, log.Split("Sound: Fail").Length);
        Assert.True(Shown("Fail"));
        float time = Rule.time;
        Seconds(1);
        // After the fail the rule's time stays the same over 30 frames.
        Assert.Equal(time, Rule.time);
    }

    [Fact]
    public void WinShowsTheBonus()
    {
        Hud.SetWinInfo(30, 20, "3", "80s", "x10", "x0.25");
        Hud.OpenWin();
        Assert.True(Shown("win"));
        // The total bonus is 30 + 20 = 50.
        Assert.Equal("50", Hud.totalBonus.text);
        Assert.Equal("80s", Hud.timeCountInfo.text);
    }

    [Fact]
    public void InfoAndGoodsTexts()
    {
        Hud.ShowInfo("Park at the red line");
        Hud.FreashGoodData("2/6");
        Assert.Equal("Park at the red line", Hud.infoText.text);
        Assert.True(Shown("ShowInfo"));
        Assert.Equal("2/6", Hud.goodText.text);
    }

    [Fact]
    public void CrankAndShovelMoveTheLoaderAndTheClearer()
    {
        // The crank click moves rotations[0] from 0 to 100 percent over time: between 1 and 99
        // after 15 frames, 100 after 45. At 100 the x angle reads 320 and the snow clearer blade
        // is active. A second click takes it back to 0 and hides the blade.
        Hud.OnCrankClick();
        Seconds(0.5f);
        Assert.InRange(Hud.rotations[0].percent, 1, 99);
        Seconds(1);
        Assert.Equal(100, Hud.rotations[0].percent);
        Assert.Equal(320, Hud.rotations[0].transform.localEulerAngles.x, 2);
        Assert.True(Rule.loaderSnowClearer.blade.activeSelf);

        Hud.OnShovelDown();
        Seconds(1.5f);
        Assert.Equal(100, Hud.rotations[2].percent);
        Hud.OnCrankClick();
        Seconds(1.5f);
        Assert.Equal(0, Hud.rotations[0].percent);
        Assert.False(Rule.loaderSnowClearer.blade.activeSelf);
    }

    [Fact]
    public void CrankShovelAndHideModes()
    {
        Hud.ChangeToShovel();
        Assert.True(Hud.ShovelObj.activeSelf);
        Assert.False(Hud.CrankObj.activeSelf);
        Hud.OnShovelDown();
        // After OnShovelDown, ChangeToHide hides the shovel and sets its slider back to 0.
        Hud.ChangeToHide();
        Assert.False(Hud.ShovelObj.activeSelf);
        Assert.Equal(0, Hud.shovelSlider.value);
        Hud.ChangeToCrank();
        Assert.True(Hud.CrankObj.activeSelf);
    }

    [Fact]
    public void ChangingVehicleRaisesItsEventAndReleasesTheTouchButtons()
    {
        var button = Hud.controlRoots.GetComponentsInChildren<AxisTouchButton>()[0];
        // The null argument stands for the pointer event data. The button stays pressed until
        // ChangeVehicle releases it, which sets its value to 0.
        button.OnPointerDown(null);
        Hud.ChangeVehicle(true);
        Assert.Equal(0, button.value);
        Assert.False(Hud.CrankObj.activeSelf);
        Hud.ChangeVehicle(false);
        Assert.True(Hud.CrankObj.activeSelf);
    }

    [Fact]
    public void LoaderSliderControlFollowsTheLoader()
    {
        Hud.OnCrankDown();
        Seconds(1.5f);
        // Passing false hides the crank slider by scaling its mask to zero.
        Hud.ToggleLoaderSliderControl(false);
        Assert.Equal(Vector3.zero, Hud.crankSliderMask.transform.localScale);
        Hud.crankSlider.value = 0;
        // The slider was set to 0 by hand, and this call sets it back to 1, following the loader
        // lowered by OnCrankDown.
        Hud.ToggleLoaderSliderControl(true, false);
        Assert.Equal(Vector3.one, Hud.shovelSliderMask.transform.localScale);
        Assert.Equal(1, Hud.crankSlider.value);
    }

    [Fact]
    public void ControlRootAndTipEvents()
    {
        Hud.ToggleControlRoot(false);
        Assert.False(Hud.controlRoots.activeSelf);
        // An unknown tip key leaves the info text empty.
        Hud.OnTriggerTipEvent("Unknown");
        Assert.Equal("", Hud.infoText.text);
        Hud.OnTriggerTipEvent("Crank");
        Assert.Equal("Lift the crank to clear the snow", Hud.infoText.text);
    }

    [Fact]
    public void RideAndGetOffWithVAndC()
    {
        var car = Rule.userCar.GetComponent<RCCCarControllerV2>();
        var air = One<VehicleAirCollider>();
        Assert.Equal("CarAirCollider", air.name);
        Assert.True(air.airCollideRoot.gameObject.activeSelf);
        // Away from the GoUpTriger, V gives no control. After a Player touch on the trigger, V
        // gives control and hides the air collider. C gets off again and shows it. Each check
        // waits 18 frames.
        Input.keysDown.Add(KeyCode.V);
        Seconds(0.6f);
        Assert.False(car.canControl);
        Touch(One<GoUpTriger>(), "Player");
        Input.keysDown.Add(KeyCode.V);
        Seconds(0.6f);
        Assert.True(car.canControl);
        Assert.False(air.airCollideRoot.gameObject.activeSelf);
        Input.keysDown.Add(KeyCode.C);
        Seconds(0.6f);
        Assert.False(car.canControl);
        Assert.True(air.airCollideRoot.gameObject.activeSelf);
    }

    [Fact]
    public void AirColliderFollowsTheParkedCarUnlessTheTruckIsOpen()
    {
        var air = One<VehicleAirCollider>();
        // The air collider is unparented and moves to the car's position within 3 frames. Opening
        // the truck hides it.
        Assert.Null(air.transform.parent);
        Rule.userCar.transform.position = new Vector3(7, 0, 3);
        Seconds(0.1f);
        Assert.Equal(new Vector3(7, 0, 3), air.transform.position);
        Rule.userCar.GetComponent<TruckAni>().isOpen = true;
        Seconds(0.1f);
        Assert.False(air.airCollideRoot.gameObject.activeSelf);
    }

    [Fact]
    public void TheStartNodePlacesTheCar()
    {
        var node = One<SetCarPositionNode>();
        // Loading placed the car at the start node's position and hid the node's view, and the
        // mission count starts at 1.
        Assert.Equal(new Vector3(5, 0, 10), Rule.userCar.transform.position);
        Assert.False(node.view.activeSelf);
        Assert.Equal(1, Rule.ingameMission.nowmMissionNumber);
        node.GetExData();
        Assert.Equal(false, node.exData["isLoader"]);
    }

    [Fact]
    public void DancersWalkUphillAndLeave()
    {
        var dancer = One<DancePeople>();
        Assert.Equal("dance", dancer.GetComponent<Animator>().state);
        // After 90 frames the dancer is at index 2 of the three points, walking uphill. After 90
        // more frames it is deactivated.
        dancer.WalkToTarget(new[] { GameObject.Find("P1").transform, GameObject.Find("P2").transform, GameObject.Find("P3").transform });
        Seconds(3);
        Assert.Equal(2, dancer.nowPoint);
        Assert.Equal("UphillWalk", dancer.GetComponent<Animator>().state);
        Seconds(3);
        Assert.False(dancer.gameObject.activeSelf);
    }

    [Fact]
    public void DoorAndLightChangeColour()
    {
        var door = One<ColorDoor>().GetComponent<Renderer>().material;
        var light = One<LightChange>().GetComponent<Light>();
        foreach (var colour in new[] { Color.red, Color.green, Color.yellow, Color.red })
            Assert.True(Reaches(() => door.color, colour * 0.5f, 1));
        // The light reaches blue within 45 frames and then green within 18.
        Assert.True(Reaches(() => light.color, Color.blue, 1.5f));
        Assert.True(Reaches(() => light.color, Color.green, 0.6f));
    }

    /// <summary>
    /// Steps up to seconds × 30 frames and checks after each step. It returns true at the first
    /// frame where |Δr| + |Δg| + |Δb| &lt; 0.05. Alpha is not compared.
    /// </summary>
    static bool Reaches(System.Func<Color> read, Color target, float seconds)
    {
        for (int frame = 0; frame < seconds * 30; frame++)
        {
            PlayerLoop.Step();
            var c = read();
            if (System.Math.Abs(c.r - target.r) + System.Math.Abs(c.g - target.g) + System.Math.Abs(c.b - target.b) < 0.05f) return true;
        }
        return false;
    }

    [Fact]
    public void LampLightsOnlyWhileVisible()
    {
        var lamp = One<LampCull>();
        // The lamp's light starts off and follows the visible and invisible messages.
        Assert.False(lamp.light.enabled);
        lamp.gameObject.SendMessage("OnBecameVisible");
        Assert.True(lamp.light.enabled);
        lamp.gameObject.SendMessage("OnBecameInvisible");
        Assert.False(lamp.light.enabled);
    }
}
