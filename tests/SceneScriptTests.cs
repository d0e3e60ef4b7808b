/*
 * Builds small scenes by hand around one scene script at a time and checks how the script reacts
 * to input axes, buttons, keys, notifications, scene loads and elapsed frames. Most tests start
 * from Play.Bare, which gives an empty scene with game data loaded and controls released; the
 * tests that need the bus and rule use Play.Start. Time passes only through Wait and Host.Frame.
 * Input goes through the static CrossPlatformInputManager and CnInputManager, so tests release the
 * axes and buttons they set.
 */
using CnControls;
using DarkTonic.MasterAudio;
using PrefabEvolution;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;

public class SceneScriptTests
{
    /// <summary>
    /// Creates a named object, parents it when a parent is given, and returns the added component
    /// so its fields can be set at once.
    /// </summary>
    static T Make<T>(string name = "Object", GameObject parent = null) where T : Component
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent == null ? null : parent.transform;
        return go.AddComponent<T>();
    }

    /// <summary>
    /// Runs frames for the given seconds, with no stop condition and nothing to drive.
    /// </summary>
    static void Wait(float seconds)
    {
        Play.Until(() => false, null, seconds);
    }

    [Fact]
    public void Brake_lights_light_on_braking_or_steering_to_their_side()
    {
        Play.Bare();
        Main.Sington().GetUserData().isDayTime = false;
        RCCCarControllerV2 car = Make<RCCCarControllerV2>("Car");
        car.gameObject.AddComponent<Rigidbody>();
        BackLight left = Make<BackLight>("Left", car.gameObject), right = Make<BackLight>("Right", car.gameObject);
        left.gameObject.AddComponent<SpriteRenderer>();
        right.gameObject.AddComponent<SpriteRenderer>();
        right.isRight = true;
        // Holding Jump makes the car controller brake, and after a second the right light is near
        // full alpha.
        CrossPlatformInputManager.SetButtonDown("Jump");
        Wait(1);
        Assert.True(right.currentColor.a > 0.9f);
        CrossPlatformInputManager.SetButtonUp("Jump");
        CrossPlatformInputManager.SetAxis("Vertical", 1);
        // Throttle with full left steering for 2 s fully lights the left lamp, while the right
        // lamp sits between 0.3 and 0.31, so steering lights only its own side.
        CrossPlatformInputManager.SetAxis("Horizontal", -1);
        Wait(2);
        CrossPlatformInputManager.SetAxis("Vertical", 0);
        CrossPlatformInputManager.SetAxis("Horizontal", 0);
        Assert.True(left.currentColor.a > 0.9f);
        Assert.InRange(right.currentColor.a, 0.3f, 0.31f);
    }

    [Fact]
    public void Radio_changes_to_the_next_playlist_through_noise()
    {
        Play.Bare();
        Make<CarInsideRadio>("Radio").gameObject.AddComponent<Animator>();
        BroadcastScript radio = Make<BroadcastScript>();
        radio.bgmName = new[] { "FM1", "FM2" };
        radio.musicName = Make<Text>("Music");
        radio.musicName.gameObject.AddComponent<UITween>();
        Wait(1.1f);
        // After 1.1 s the in-car radio's Play trigger is set, showing that the radio was started.
        Assert.True(Object.FindObjectOfType<CarInsideRadio>().GetComponent<Animator>().GetBool("Play"));
        // Changing stations moves to the second one: its title shows, the FMchaos noise plays in
        // between and stops within 0.6 s, and then the FM2 playlist runs.
        radio.ChangeBroadcast();
        Assert.Equal("Music2", radio.musicName.text);
        Assert.Contains("FMchaos", MasterAudio.Instance.playingSounds);
        Wait(0.6f);
        Assert.DoesNotContain("FMchaos", MasterAudio.Instance.playingSounds);
        Assert.Equal("FM2", MasterAudio.OnlyPlaylistController.PlaylistName);
    }

    [Fact]
    public void Wipers_start_and_stop_after_the_sweep()
    {
        CarParkGameRule rule = Play.Start();
        RainBrushButton button = Make<RainBrushButton>("Wipers");
        button.gameObject.AddComponent<Image>();
        button.ActivateSprite = new Sprite();
        Host.Frame();
        Transform wiper = rule.userCar.GetComponent<CarOtherfunction>().wipers[0];
        // Clicking shows ActivateSprite and starts the sweep. A second click stops it, and after 4
        // s the rotation is compared over a further 0.5 s to show the wiper has come to rest.
        button.OnClickButton();
        Assert.Equal(button.ActivateSprite, button.image.sprite);
        Wait(1);
        Assert.NotEqual(0, wiper.localEulerAngles.x);
        button.OnClickButton();
        Wait(4);
        Quaternion rest = wiper.localRotation;
        Wait(0.5f);
        Assert.Equal(rest, wiper.localRotation);
    }

    [Fact]
    public void Gear_shows_park_then_drive_or_reverse_by_the_toggle()
    {
        CarParkGameRule rule = Play.Start();
        CarPRDShow gear = Make<CarPRDShow>();
        gear.toggle = new[] { gear.gameObject.AddComponent<Toggle>() };
        gear.D_image = Make<Image>("D");
        gear.R_image = Make<Image>("R");
        gear.P_image = Make<Image>("P");
        Host.Frame();
        // At rest the gear shows P. Driving forward for a second shows D while the toggle is on;
        // turning the toggle off shows R even though the car still moves forward, so R and D
        // follow the toggle.
        Assert.True(gear.P_image.gameObject.activeSelf);
        CrossPlatformInputManager.SetAxis("Vertical", 1);
        Wait(1);
        Assert.True(gear.D_image.gameObject.activeSelf);
        gear.toggle[0].isOn = false;
        Host.Frame();
        CrossPlatformInputManager.SetAxis("Vertical", 0);
        Assert.True(gear.R_image.gameObject.activeSelf);
        Assert.False(gear.P_image.gameObject.activeSelf);
    }

    [Fact]
    public void Stop_door_opens_for_the_bus_layer_only_and_closes_after_it_leaves()
    {
        Play.Bare();
        // Layer 8 is named Bus so that GetMask and NameToLayer resolve it.
        LayerMask.layerNames[8] = "Bus";
        CarStationOpenDoor door = Make<CarStationOpenDoor>("Door");
        door.gameObject.AddComponent<Collider>().isTrigger = true;
        door.openanim = Make<UITween>("Open", door.gameObject);
        door.openanim.gameObject.SetActive(false);
        door.triggerLayer = LayerMask.GetMask("Bus");
        door.closetime = 0.5f;
        // Other stays at the origin, inside the trigger but on the default layer, and must not
        // open the door; the bus starts 10 units away.
        Collider other = Make<Collider>("Other"), bus = Make<Collider>("Bus");
        bus.gameObject.layer = LayerMask.NameToLayer("Bus");
        bus.transform.position = new Vector3(10, 0, 0);
        Host.Frame();
        Assert.False(door.openanim.gameObject.activeSelf);
        bus.transform.position = Vector3.zero;
        Host.Frame();
        Assert.True(door.openanim.gameObject.activeSelf);
        // After the bus leaves, the door is still open at 0.2 s and closed by 0.7 s, in line with
        // the 0.5 s closetime.
        bus.transform.position = new Vector3(10, 0, 0);
        Wait(0.2f);
        Assert.True(door.openanim.gameObject.activeSelf);
        Wait(0.5f);
        Assert.False(door.openanim.gameObject.activeSelf);
    }

    [Fact]
    public void Garage_badges_follow_the_money()
    {
        Play.Bare();
        GarageUnlockCheck check = Make<GarageUnlockCheck>();
        check.targetGarage = Make<Garage>();
        check.paintUnlockAvailable = new GameObject("Paint");
        check.tyreUnlockAvailable = new GameObject("Tyre");
        check.upgradeAvailable = new GameObject("Upgrade");
        // With the starting money only the paint badge shows. Raising money to 1000 shows the tyre
        // and upgrade badges within 0.3 s.
        Host.Frame();
        Assert.True(check.paintUnlockAvailable.activeSelf);
        Assert.False(check.tyreUnlockAvailable.activeSelf);
        Assert.False(check.upgradeAvailable.activeSelf);
        Main.Sington().GetUserData().money = 1000;
        Wait(0.3f);
        Assert.True(check.tyreUnlockAvailable.activeSelf);
        Assert.True(check.upgradeAvailable.activeSelf);
    }

    [Fact]
    public void Hero_rides_moving_ground_walks_turns_jumps_punches_and_is_hit()
    {
        Play.Bare();
        MoveCube ground = Make<MoveCube>("Ground");
        // The ground moves at 3 units per second, and its 40 by 40 collider has its top at y 0.
        // The hero stands on it and is carried about 3 units along z in one second.
        ground.speed = 3;
        Collider floor = ground.gameObject.AddComponent<Collider>();
        floor.size = new Vector3(40, 1, 40);
        floor.center = new Vector3(0, -0.5f, 0);
        HeroPlayer hero = Make<HeroPlayer>("Hero");
        hero.gameObject.AddComponent<CharacterController>();
        Animator animator = hero.gameObject.AddComponent<Animator>();
        // The object named Hero 1 at z 20 is where the hero is expected to end up, within 1.5
        // units, after the punch.
        new GameObject("Hero 1").transform.position = new Vector3(0, 0, 20);
        Wait(1);
        Assert.InRange(hero.transform.position.z, 2.5f, 3.5f);
        CrossPlatformInputManager.SetAxis("Vertical", 1);
        // Forward and right together for half a second carry the hero past z 5 and turn it to face
        // about 45 degrees, the diagonal of the two axes.
        CrossPlatformInputManager.SetAxis("Horizontal", 1);
        Wait(0.5f);
        CrossPlatformInputManager.SetAxis("Vertical", 0);
        CrossPlatformInputManager.SetAxis("Horizontal", 0);
        Assert.True(hero.transform.position.z > 5);
        Assert.InRange(hero.transform.eulerAngles.y, 45, 55);
        // Holding Jump for 0.2 s lifts the hero above y 0.5. Then Q makes it punch, and a Small
        // Punched message sets Hited.
        CrossPlatformInputManager.SetButtonDown("Jump");
        Wait(0.2f);
        CrossPlatformInputManager.SetButtonUp("Jump");
        Assert.True(hero.transform.position.y > 0.5f);
        Input.keysDown.Add(KeyCode.Q);
        Wait(0.6f);
        Assert.True(animator.GetBool("Punch"));
        Assert.True(Vector3.Distance(hero.transform.position, new Vector3(0, 0, 20)) < 1.5f);
        hero.SendMessage("Punched", "Small");
        Assert.True(animator.GetBool("Hited"));
    }

    [Fact]
    public void Weather_applies_the_chosen_one_and_the_lock_keeps_it()
    {
        Play.Bare();
        // The sun is the light named Directional light. The Rainy material is registered under the
        // SkyBox folder path.
        Light sun = Make<Light>("Directional light");
        Resources.Register("SkyBox/Rainy", new Material { name = "Rainy" });
        RandomWeather weather = Make<RandomWeather>();
        weather.weather_rain = Make<ParticleSystem>("Rain").gameObject;
        Make<AudioSource>("RainSound", weather.weather_rain).enabled = false;
        weather.weathers.Add(new Weather());
        weather.weathers.Add(new Weather { weathertype = WeatherType.下雨, light = 0.4f, OpenFog = true, useskybox = "Rainy" });
        weather.isRandom = false;
        // Random choice is off, so the rain entry at index 1 applies on the next frame: particles
        // play, the rain sound is enabled, the light drops to 0.4 and fog turns on.
        weather.currweather = 1;
        Host.Frame();
        Assert.True(weather.weather_rain.GetComponent<ParticleSystem>().isPlaying);
        Assert.True(weather.weather_rain.GetComponentInChildren<AudioSource>().enabled);
        Assert.Equal(0.4f, sun.intensity);
        Assert.True(RenderSettings.fog);
        RenderSettings.ambientIntensity = 0.7f;
        // While locked, SetToCurrentWeather keeps skylight at 1 and ignores the ambient 0.7;
        // unlocked, it copies the 0.7.
        weather.isLock = true;
        weather.SetToCurrentWeather();
        Assert.Equal(1, weather.weathers[1].skylight);
        weather.isLock = false;
        weather.SetToCurrentWeather();
        Assert.Equal(0.7f, weather.weathers[1].skylight);
        weather.currweather = 0;
        // Changing to the plain weather at index 0 turns the rain object off.
        weather.ChangeScene();
        Assert.False(weather.weather_rain.activeSelf);
    }

    [Fact]
    public void Garage_camera_orbits_clamps_its_pitch_and_resets()
    {
        Play.Bare();
        CameraTouchCtrl camera = Make<CameraTouchCtrl>();
        camera.angle = new Vector3(30, 0, 0);
        // Holding TY at -10000 for half a second pushes the pitch to its 89 clamp, and the yaw
        // moves too. ResetCamera restores the angle to 30 at once, and the transform eases to
        // about 30 within 0.6 s.
        CnInputManager.SetAxis("TY", -10000);
        Wait(0.5f);
        CnInputManager.SetAxis("TY", 0);
        Assert.Equal(89, camera.angle.x);
        Assert.True(camera.angle.y > 0);
        NotificationCenter.DefaultCenter.PostNotification(camera, "ResetCamera");
        Assert.Equal(30, camera.angle.x);
        Wait(0.6f);
        Assert.InRange(camera.transform.eulerAngles.x, 29, 31);
    }

    [Fact]
    public void Menu_music_starts_its_playlist()
    {
        Play.Bare();
        // Starting the InGame playlist first shows that BGMStayCtrl switches to the Cover playlist
        // and plays it.
        MasterAudio.StartPlaylist("InGame");
        Make<BGMStayCtrl>();
        Wait(0.2f);
        Assert.Equal("Cover", MasterAudio.OnlyPlaylistController.PlaylistName);
        Assert.Equal(PlaylistController.PlaylistStates.Playing, MasterAudio.OnlyPlaylistController.PlaylistState);
    }

    [Fact]
    public void City_batch_stays_across_scenes_and_clear_removes_prefab_marks()
    {
        Play.Bare();
        BatchScene city = Make<BatchScene>("City"), other = Make<BatchScene>("Other");
        // Only city is marked to survive. After Garage loads, city still exists and other has been
        // destroyed, so other tests false. ClearPre then removes the EvolvePrefab child.
        city.dontDestoy = true;
        Make<EvolvePrefab>("House", city.gameObject);
        Wait(0.6f);
        Application.LoadLevel("Garage");
        Assert.True(city);
        Assert.False(other);
        city.SendMessage("ClearPre");
        Assert.Null(city.GetComponentInChildren<EvolvePrefab>());
    }

    [Fact]
    public void Minimap_shows_the_end_point_only_inside_its_area()
    {
        Play.Bare();
        // FinalPointLoad at (5, 0, 5) lies inside the box from the origin to (10, 0, 10) but not
        // inside the box from (20, 0, 20) to (30, 0, 30), so only the first check enables its
        // minimap point.
        new GameObject("FinalPointLoad").transform.position = new Vector3(5, 0, 5);
        CheckFindPos inside = Make<CheckFindPos>(), outside = Make<CheckFindPos>();
        foreach (CheckFindPos check in new[] { inside, outside })
        {
            check.limite1 = new GameObject().transform;
            check.limite2 = new GameObject().transform;
            check.Showmappos = Make<MiniMapPoint>();
            check.Showmappos.enabled = false;
        }
        inside.limite2.position = new Vector3(10, 0, 10);
        outside.limite1.position = new Vector3(20, 0, 20);
        outside.limite2.position = new Vector3(30, 0, 30);
        Wait(0.2f);
        Assert.True(inside.Showmappos.enabled);
        Assert.False(outside.Showmappos.enabled);
    }

    [Fact]
    public void Bus_stop_sign_buy_car_shake_and_rotation()
    {
        Play.Bare();
        ShowBusStop stop = Make<ShowBusStop>();
        GameObject sign = new GameObject("BusStop");
        sign.transform.parent = stop.transform;
        sign.SetActive(false);
        stop.parkArea = new GameObject("ParkArea").transform;
        stop.Yoffect = 2;
        // SetShow(true) activates the child named BusStop and raises parkArea to the Yoffect
        // height of 2.
        stop.SetShow(true);
        Assert.True(sign.activeSelf);
        Assert.Equal(2, stop.parkArea.position.y);
        UITween shake = Make<UITween>("Shake");
        shake.tweenName = "Shake";
        // Shake starts hidden, so BuYcarShakeButton.Shake is what must show it.
        shake.Hide();
        Make<BuYcarShakeButton>().Shake();
        Assert.True(shake.gameObject.activeSelf);
        AutoRotation forward = Make<AutoRotation>(), back = Make<AutoRotation>();
        back.isBack = true;
        // One frame turns forward by +5 on z and back by -5, which eulerAngles wraps to 355; both
        // are compared to 3 decimals.
        Host.Frame();
        Assert.Equal(5, forward.transform.eulerAngles.z, 3);
        Assert.Equal(355, back.transform.eulerAngles.z, 3);
    }
}
