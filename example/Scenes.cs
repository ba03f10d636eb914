// The engine's part of each scene: builds the objects its scene file would hold, as Unity loads a scene
// (objects made inactive, their references filled, then activated). Scene files are not written.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

public static class Scenes
{
    /// <summary>The press handler of the current scene's swipe area, if it has one.</summary>
    public static Action swipePress;

    /// <summary>
    /// Takes the scene's name; a name that matches no branch still gets its empty, active root.
    /// </summary>
    public static void Build(string scene)
    {
        // Cleared first so that a scene without a swipe area does not keep the last scene's press
        // handler.
        swipePress = null;
        // The LevelSelect root is named Canvas and carries the LevelSelect and SceneSelect
        // components itself; other roots take the scene's name.
        var root = new GameObject(scene == "LevelSelect" ? "Canvas" : scene);
        root.SetActive(false);
        if (scene == "Cover")
        {
            Add<Cover>(root, "Cover");
            Panel(root, "Cover");
            Panel(root, "Setting");
        }
        if (scene == "Help")
        {
            Add<HelpCtrl>(root, "Help");
            Add<CtrlChoose>(root, "CtrlChoose");
            Panel(root, "Help");
        }
        // Loading is assigned inside the callback, before Fill runs on LoadingAnimate, so Fill
        // leaves that field alone instead of giving it an empty child.
        if (scene == "Loading") Add<LoadingAnimate>(root, "LoadingAnimate", a => a.loading = Add<Loading>(root, "Loading"));
        if (scene == "Garage") Garage(root);
        if (scene == "LevelSelect") LevelSelect(root);
        if (scene == "ingame") Ingame(root);
        root.SetActive(true);
    }

    static void Garage(GameObject root)
    {
        var garage = Add<Garage>(root, "Garage", g =>
        {
            g.paints = Items(root, "paints", ItemBuyButton.ItemType.paint);
            g.wheels = Items(root, "wheels", ItemBuyButton.ItemType.wheel);
            g.borads = Items(root, "borads", ItemBuyButton.ItemType.board);
            g.upgradeReward = Add<RewardWatchAdButton>(root, "upgradeReward");
        });
        // These lines run after Add returns, once Fill has given every empty engine-type field a
        // child object; here the buttons get an Image and the daily object starts inactive.
        garage.leftButton.AddComponent<Image>();
        garage.rightButton.AddComponent<Image>();
        garage.daily.SetActive(false);
        Add<Text>(root, "CarNeedRealMoneyText");
        Add<Coins>(root, "Coins");
        foreach (var name in new[] { "CarLock", "Playmask", "UpgradeButton", "PaintBanner", "WheelBanner", "UpgradeBanner", "BoardBanner", "ShakeUnlockButtons" })
            Panel(root, name);
        // Makes paintTab, wheelTab and upgradeTab in group Garage; ChangeImageState("Garage",
        // "wheel") would give wheelTab its wheelSelected sprite and the other two their Normal
        // ones.
        foreach (var state in new[] { "paint", "wheel", "upgrade" })
            Add<Image>(root, state + "Tab").gameObject.AddComponent<ChangeImage>().Set(c =>
            {
                c.group = "Garage";
                c.state = state;
                c.selectedSprite = new Sprite { name = state + "Selected" };
                c.normalSprite = new Sprite { name = state + "Normal" };
            });
        // Program.Drag calls this at the press of a drag.
        swipePress = garage.OnMoveBtn;
    }

    /// <summary>
    /// Each list's copyobj is a child named item whose ItemBuyButton carries the list's item type.
    /// </summary>
    static ItemListCtrl Items(GameObject root, string name, ItemBuyButton.ItemType type) =>
        Add<ItemListCtrl>(root, name, list => list.copyobj = Add<ItemBuyButton>(list.gameObject, "item", b => b.type = type).gameObject);

    static void LevelSelect(GameObject canvas)
    {
        var map = Child(canvas, "mapPanel");
        var icon = Add<LevelIcon>(map, "LevelIcon", i =>
        {
            i.gameObject.AddComponent<Image>();
            // Adds three star images under the icon and four sprites, named 0Stars to 3Stars.
            i.stars = new[] { 1, 2, 3 }.Select(n => Add<Image>(i.gameObject, "star" + n)).ToArray();
            i.imageStars = new[] { 0, 1, 2, 3 }.Select(n => new Sprite { name = n + "Stars" }).ToArray();
        });
        // Left inactive as a template; LevelListMaker activates each copy it makes.
        icon.gameObject.SetActive(false);
        var pages = Add<SelectType1>(canvas, "pages");
        var centre = Child(canvas, "centreSlot");
        var side = Child(canvas, "sideSlot");
        var card = Add<SceneButton>(pages.gameObject, "card", b =>
        {
            // Places the slots from the card's own chooseYOffset and unChooseYOffset, with the
            // side slot one pageSpace to the right, before the card's fields point at them.
            centre.transform.localPosition = new Vector3(0, b.chooseYOffset, 0);
            side.transform.localPosition = new Vector3(pages.pageSpace, b.unChooseYOffset, 0);
            b.currentRectTrasnsform = b.GetComponent<RectTransform>();
            b.zoomInPosition = centre.GetComponent<RectTransform>();
            b.zoomOutPosition = side.GetComponent<RectTransform>();
            b.shakeDuration = 0.5f;
            b.shakeStrength = 0.3f;
        });
        card.gameObject.SetActive(false);
        canvas.AddComponent<LevelSelect>().Set(s =>
        {
            s.maker = Add<LevelListMaker>(map, "LevelListMaker", m =>
            {
                m.template = icon.gameObject;
                // Five places, with x stepping by 200 and y alternating 0 and 80: index 3 gives
                // (600, 80). MakeList picks a place by index, so these cover five icons.
                m.positions = Enumerable.Range(0, 5).Select(i => new Vector2(i * 200, i % 2 * 80)).ToArray();
            });
            s.pageSelect = pages;
            s.mapPanel = map.GetComponent<RectTransform>();
        });
        // In its Start, SceneSelect reads pageSelect from the LevelSelect on this same object, so
        // both components must live on the canvas.
        canvas.AddComponent<SceneSelect>().card = card;
    }

    static void Ingame(GameObject root)
    {
        var rule = Add<CarParkGameRule>(root, "GameRule");
        rule.ingameMission = Add<InGameMission>(rule.gameObject, "Mission");
        Add<SetCarPositionNode>(rule.ingameMission.gameObject, "StartPlace", n => n.transform.localPosition = new Vector3(5, 0, 10));
        var car = Add<RCCCarControllerV2>(root, "Car").gameObject;
        car.AddComponent<VehicleController>();
        Add<GoUpTriger>(car, "GetOn", t => t.car = car);
        Add<VehicleAirCollider>(car, "AirCollider", a =>
        {
            a.carTarget = car.GetComponent<RCCCarControllerV2>();
            a.truckAni = car.AddComponent<TruckAni>();
        });
        var loader = Child(root, "Loader");
        // Only the x of maxAngle is set and minAngle stays zero, so SetPercentValue(50) turns the
        // crank to -20 degrees and a shovel to 30.
        foreach (var (part, angle) in new[] { ("crank", -40), ("shovel", 60), ("shovel2", 60) })
            Add<RotationItem>(loader, part, r => r.maxAngle = new Vector3(angle, 0, 0));
        rule.loaderSnowClearer = Add<SnowClearer>(loader, "SnowClearer");
        rule.userCar = car;
        rule.userLoader = loader;
        Add<OutSideTriger>(root, "Boundary");
        // Places points P1 to P3 at x = 2, 4 and 6, with z = 1.
        var points = new[] { 1, 2, 3 }.Select(i => Child(root, "P" + i).transform).ToArray();
        for (int i = 0; i < points.Length; i++) points[i].localPosition = new Vector3(2 + 2 * i, 0, 1);
        Add<DancePeople>(root, "Dancer", d => d.gameObject.AddComponent<Animator>());
        Add<ColorDoor>(root, "ColorDoor", d => d.gameObject.AddComponent<Renderer>());
        Add<LightChange>(root, "DiscoLight", l => l.gameObject.AddComponent<Light>());
        Add<LampCull>(root, "Lamp");

        // Fill has already run on the HUD when crankd, shoverkd, pause, win, fail and controlRoots
        // are read below.
        var ui = Add<CarParkUICtrl>(root, "HUD", u =>
        {
            u.gameRule = rule;
            u.crankSliderMoveSpeed = u.shovelSliderMoveSpeed = 100;
        });
        ui.crankd.AddComponent<Image>();
        ui.shoverkd.AddComponent<Image>();
        foreach (var (panel, name) in new[] { (ui.pause, "Pause"), (ui.win, "win"), (ui.fail, "Fail") })
        {
            panel.SetActive(false);
            panel.AddComponent<UITween>().tweenName = name;
        }
        Panel(ui.gameObject, "ShowInfo");
        Add<AxisTouchButton>(ui.controlRoots, "Accelerate");
        Add<AxisTouchButton>(ui.controlRoots, "Brake");
        // Added to the HUD's tip list, so raising the tip named Crank shows the crank hint.
        var tip = new TipEvent { eventName = "Crank" };
        tip.AddListener(() => ui.ShowInfo("Lift the crank to clear the snow"));
        ui.tipEvents.Add(tip);
        ui.changeVehicleToTruckEvent.AddListener(ui.ChangeToHide);
        ui.changeVehicleToLoaderEvent.AddListener(ui.ChangeToCrank);
    }

    static GameObject Child(GameObject parent, string name)
    {
        var go = new GameObject(name);
        // With worldPositionStays false, positions set later are local to the parent.
        go.transform.SetParent(parent.transform, false);
        return go;
    }

    /// <summary>
    /// Order matters: the callback sets fields first, Fill then fills only those still empty, and
    /// the caller gets the component back.
    /// </summary>
    static T Add<T>(GameObject parent, string name, Action<T> set = null) where T : Component
    {
        var c = Child(parent, name).AddComponent<T>();
        set?.Invoke(c);
        Fill(c);
        return c;
    }

    static T Set<T>(this T c, Action<T> set)
    {
        set(c);
        return c;
    }

    /// <summary>
    /// Each panel's tween name is its object name, so UITween calls by that name find it.
    /// </summary>
    static UITween Panel(GameObject parent, string name) => Add<UITween>(parent, name, t => t.tweenName = name);

    /// <summary>Gives each still empty field of an engine type (GameObject, Text, Image, Slider, Transform ...) a child object of its own.</summary>
    public static void Fill(Component c)
    {
        // Fills only public instance fields; private and static fields and all properties are
        // never filled.
        foreach (var f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
        {
            var type = f.FieldType;
            // Skips fields already set and any type other than GameObject or a component whose
            // namespace starts with UnityEngine: Text in UnityEngine.UI is filled,
            // RewardWatchAdButton with no namespace is not.
            if (f.GetValue(c) != null || type != typeof(GameObject) && !(typeof(Component).IsAssignableFrom(type) && type.Namespace?.StartsWith("UnityEngine") == true)) continue;
            var child = Child(c.gameObject, f.Name);
            // Transform fields take the child's own transform, since every object already has one;
            // other component types are added to the child.
            f.SetValue(c, type == typeof(GameObject) ? child : typeof(Transform).IsAssignableFrom(type) ? child.transform : child.AddComponent(type));
        }
    }
}
