// The host's part: builds the ingame scene that Unity would load and registers the prefabs that the level loads,
// all blank placeholders with the parts that the scripts look up.
using System.Linq;
using GameDataEditor;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds in code the scene objects and prefabs the scripts expect. References passed through
/// fields are wired here, but tween names and child names are looked up by string at run time
/// (UITween.ShowTween, ArrowPositionList), so renaming a string here breaks a lookup.
/// </summary>
public static class IngameScene
{
    /// <summary>
    /// View names handed to the rule. Bus gives each name an arrow place of the same name, and each
    /// also matches a CameraView in Build; Camera2 has a view but no arrow place.
    /// </summary>
    public static readonly string[] cameraList = { "CarBack", "Camera1", "Inside" };

    /// <summary>A new run: clears the engine, loads the game data and the prefabs, builds the ingame scene.</summary>
    public static CarParkGameRule Build()
    {
        Host.Reset();
        GDEDataManager.Init("gde_data");
        // Layer 8 is named before any prefab is built, because Bus and Level find it by name
        // through NameToLayer and GetMask.
        LayerMask.layerNames[8] = "Bus";
        RegisterPrefabs();
        Application.loadedLevelName = "ingameDay";

        SmoothFollow camera = new GameObject("Main Camera").AddComponent<SmoothFollow>();
        // Offsets are in the target's local space, because SmoothFollow rotates them by the
        // target's rotation: CarBack sits 4 up and 10 behind, and Camera2 sits 8 to the side.
        // Inside (2 up, 1 ahead) is the only first-person view, so it copies the target's rotation
        // instead of looking at it.
        camera.cameraViews = new[] { View("CarBack", 0, 4, -10), View("Camera1", 0, 8, -14), View("Camera2", 8, 3, 0), View("Inside", 0, 2, 1, true) };

        GameObject ui = new GameObject("UI");
        CarParkUICtrl hud = ui.AddComponent<CarParkUICtrl>();
        hud.gameTimeText = Text(ui, "Time");
        hud.speedText = Text(ui, "Speed");
        hud.goodText = Text(ui, "Good");
        hud.bestTime = Text(ui, "BestTime");
        // These panels start inactive and are found by tween name, not object name: the win panel
        // answers to "win", which is what UITween.ShowTween and Shown search for.
        hud.infoText = Add(ui, "Info", "ShowInfo", false).AddComponent<Text>();
        hud.pause = Add(ui, "PausePanel", "Pause", false);
        hud.fail = Add(ui, "FailPanel", "Fail", false);
        hud.win = Add(ui, "WinPanel", "win", false);
        hud.starCountText = Text(hud.win, "StarCount");
        hud.starRatioText = Text(hud.win, "StarRatio");
        hud.starBonusText = Text(hud.win, "StarBonus");
        hud.timeCountText = Text(hud.win, "TimeCount");
        hud.timeRatioText = Text(hud.win, "TimeRatio");
        hud.timeBonusText = Text(hud.win, "TimeBonus");
        hud.goodCountText = Text(hud.win, "GoodCount");
        hud.goodRatioText = Text(hud.win, "GoodRatio");
        hud.goodBonusText = Text(hud.win, "GoodBonus");
        hud.totalBonus = Text(hud.win, "TotalBonus");
        // Each of these uses its own name as its tween name and starts hidden. Program polls
        // winOverButton to end its loop, then reads Star1 to Star3 and ToBuyNewCar.
        foreach (string name in new[] { "winOver", "winOverButton", "Star1", "Star2", "Star3", "ToBuyNewCar", "BestStar1", "BestStar2", "BestStar3", "OpenBusDoor", "OpenBackDoor" })
        {
            Add(ui, name, name, false);
        }
        hud.skipButton = Add(ui, "Skip", null, false).AddComponent<Button>();
        GameObject controls = Add(ui, "Controls");
        hud.controlButtonsRoot = controls.transform;
        hud.ctrls = new[] { Add(controls, "Buttons"), Add(controls, "Steering") };
        hud.blackmask = Add(ui, "BlackMask");
        // Once a user car exists, VehicleDetailControl.Update writes to the needle and the wheel
        // every frame without checking them, so both must be set here.
        VehicleDetailControl dashboard = Add(ui, "Dashboard", "UIDashboard").AddComponent<VehicleDetailControl>();
        dashboard.engineRmpSlot.needle = Add(dashboard.gameObject, "Needle").transform;
        dashboard.steeringWheel = Add(dashboard.gameObject, "SteeringWheel").transform;

        GameObject player = new GameObject("Hero");
        player.AddComponent<CharacterController>();
        player.AddComponent<Animator>();
        player.AddComponent<HeroPlayer>();
        player.SetActive(false);

        CarParkGameRule rule = new GameObject("GameRule").AddComponent<CarParkGameRule>();
        rule.followCamera = camera;
        rule.uiCtrl = hud;
        rule.PlayControl = controls;
        rule.player = player;
        rule.cameraList = cameraList;
        // ArrowPositionList can later re-parent this arrow under the bus's place for a view, which
        // zeroes its local position.
        rule.parkingLotArrow = Add(ui, "Arrow").AddComponent<ParkingLotArrow>();
        hud.gameRule = rule;
        return rule;
    }

    /// <summary>Whether the UITween of that name shows.</summary>
    public static bool Shown(string tweenName)
    {
        // The search includes inactive objects and then tests activeSelf, so an element under a
        // hidden parent still counts as shown. One match is enough.
        return Object.FindObjectsOfType<UITween>(true).Any(t => t.tweenName == tweenName && t.gameObject.activeSelf);
    }

    static void RegisterPrefabs()
    {
        GameObject dancer = new GameObject("Dancer");
        dancer.AddComponent<DancePeople>();
        Resources.Register("People/Dancer", dancer);
        PeoplePrefabLoader loader = new GameObject("PeopleLoader").AddComponent<PeoplePrefabLoader>();
        // With a single prefab, the loader's Random.Range(0, 1) always returns index 0, so every
        // passenger is a clone of this dancer.
        loader.peoplePrefabs = new[] { dancer };
        Resources.Register("People/PeopleLoader", loader.gameObject);
        CityScene city = new GameObject("CityMap").AddComponent<CityScene>();
        city.peoplePrefabLoader = loader;
        city.gameObject.AddComponent<BatchScene>().dontDestoy = true;
        Resources.Register("CityMap", city.gameObject);
        foreach (string tip in new[] { "Tip1", "Tip1-2", "Tip2" })
        {
            Resources.Register(tip, new GameObject(tip));
        }
        for (int i = 1; i <= 2; i++)
        {
            Resources.Register("Level/Level" + i, Level("Level" + i));
            Resources.Register("Bus/Bus" + i, Bus("Bus" + i));
        }
    }

    /// <summary>Start lot with its door, three stops (the last one drop-off only) along +z, then the final point.</summary>
    static GameObject Level(string name)
    {
        LevelCreator level = new GameObject(name).AddComponent<LevelCreator>();
        level.startPoint = Add(level.gameObject, "CarStartPoint");
        for (int s = 1; s <= 3; s++)
        {
            // Stops sit at local z = 60, 120 and 180. Each has an 8 wide, 16 long trigger that
            // BusParkMission uses to tell when the bus is inside.
            BusParkMission stop = Add(level.gameObject, "Stop" + s, null, true, 60 * s).AddComponent<BusParkMission>();
            Box(stop.gameObject, 8, 16, true);
            level.motorGetOnAreaList.Add(stop);
        }
        // The final point is at z = 240, 60 past the last stop. LevelCreator posts MissionComplete
        // while the point is active and the car is within finalPointRadius of it.
        level.finalPoint = Add(level.gameObject, "FinalPointLoad", null, true, 240);
        ParkingLot lot = Add(level.gameObject, "StartParkingLot").AddComponent<ParkingLot>();
        // The park area is 12 by 20 around the lot's origin, so it spans local z -10 to 10. The
        // door box at z = 14 covers 13 to 15, just beyond it along +z.
        lot.parkArea = Box(lot.gameObject, 12, 20, true);
        lot.door = Add(lot.gameObject, "Door", null, true, 14).AddComponent<CarStationOpenDoor>();
        Box(lot.door.gameObject, 12, 2, true);
        lot.door.openanim = Add(lot.door.gameObject, "OpenDoor", null, false).AddComponent<UITween>();
        lot.door.triggerLayer = LayerMask.GetMask("Bus");
        level.parkingLots = new[] { lot };
        level.startParkingLot = lot;
        return level.gameObject;
    }

    static GameObject Bus(string name)
    {
        GameObject bus = new GameObject(name);
        bus.layer = LayerMask.NameToLayer("Bus");
        bus.AddComponent<Rigidbody>();
        bus.AddComponent<RCCCarControllerV2>();
        bus.AddComponent<PartyBus>();
        Box(bus, 3, 10, false);
        bus.AddComponent<CarOtherfunction>().wipers = new[] { Add(bus, "WiperL").transform, Add(bus, "WiperR").transform };
        Add(bus, "CameraTarget");
        Add(bus, "CameraTarget2");
        // BusRoadInfo sits on the door child, 3 ahead of the bus origin. Boarding passengers walk
        // to that point, and alighting ones appear there.
        Add(bus, "Door", null, true, 3).AddComponent<BusRoadInfo>();
        GameObject arrowPlaces = Add(bus, "ArrowPositions");
        arrowPlaces.AddComponent<ArrowPositionList>();
        // One arrow place per cameraList name, each 6 ahead of the bus, matched by name through
        // ArrowPositionList's FindChild.
        foreach (string view in cameraList)
        {
            Add(arrowPlaces, view, null, true, 6);
        }
        return bus;
    }

    static SmoothFollow.CameraView View(string name, float x, float y, float z, bool firstPerson = false)
    {
        return new SmoothFollow.CameraView { name = name, offset = new Vector3(x, y, z), isFirstPerson = firstPerson };
    }

    static GameObject Add(GameObject parent, string name, string tween = null, bool active = true, float z = 0)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent.transform;
        go.transform.localPosition = new Vector3(0, 0, z);
        if (tween != null)
        {
            go.AddComponent<UITween>().tweenName = tween;
        }
        go.SetActive(active);
        return go;
    }

    static Text Text(GameObject parent, string name)
    {
        return Add(parent, name).AddComponent<Text>();
    }

    static Collider Box(GameObject go, float width, float length, bool trigger)
    {
        Collider box = go.AddComponent<Collider>();
        box.size = new Vector3(width, 4, length);
        box.isTrigger = trigger;
        return box;
    }
}
