/*
 * Plays the bus levels end to end through Play, steering the bus frame by frame, and checks the
 * game rule's state, the HUD text, the saved level and user data, and which scenes load. Each test
 * begins with Play.Start, which builds the ingame scene, sets the chosen level and runs one frame.
 * Level 1 is the default: two passenger stops, then a final point, with five passengers in all.
 * The static interstitial counter persists between tests, so it is read before an action and
 * compared after it.
 */
using System.Linq;
using DarkTonic.MasterAudio;
using GameDataEditor;
using UnityEngine;
using Xunit;

public class LevelTests
{
    /// <summary>
    /// Stars come from the time still left, one for each threshold it exceeds: time above g1st and
    /// g2st but not g3st gives 2 stars and the text "x2".
    /// </summary>
    [Fact]
    public void Level_plays_through_its_stops_to_the_win()
    {
        CarParkGameRule rule = Play.Start();
        // At the start, none of the level's 5 passengers has been delivered.
        Assert.Equal("0/5", rule.uiCtrl.goodText.text);

        // Because the rule is passed in, Until steers the bus after the arrow each frame; the
        // check fails if the win button is not shown within the default 120 seconds.
        Assert.True(Play.Until(() => IngameScene.Shown("winOverButton"), rule));

        GDELevelDataData data = Main.Sington().GetNowLevelData(1);
        int stars = (rule.time > data.g1st ? 1 : 0) + (rule.time > data.g2st ? 1 : 0) + (rule.time > data.g3st ? 1 : 0);
        Assert.True(rule.iswin);
        Assert.Equal(0, rule.MissionLeftCount());
        Assert.Equal("5/5", rule.uiCtrl.goodText.text);
        Assert.Equal("x" + stars, rule.uiCtrl.starCountText.text);
        Assert.Equal(stars, data.nowStars);
        // Expected money is 300, plus the level's money for each star, plus the whole seconds
        // left; the cast drops the fraction. For example, 2 stars with level money 50 and 37.8 s
        // left gives 300 + 100 + 37 = 437.
        Assert.Equal(300 + stars * data.money + (int)rule.time, Main.Sington().GetUserData().money);
        // Winning level 1 unlocks level 2. The buy hint shows here, while the test that prices
        // Bus2 out of reach shows none.
        Assert.True(Main.Sington().GetNowLevelData(2).isunlcok);
        Assert.True(IngameScene.Shown("ToBuyNewCar"));
    }

    [Fact]
    public void Level_start_loads_the_level_bus_passengers_arrow_camera_and_tip()
    {
        // The same start checks run for levels 1 and 2, and the scene is rebuilt for each.
        foreach (int level in new[] { 1, 2 })
        {
            CarParkGameRule rule = Play.Start(level);
            GDELevelDataData data = Main.Sington().GetNowLevelData(level);
            // Start has already run one frame, so the countdown may sit a little below the level's
            // full time; the range allows up to 0.1 s of that.
            Assert.InRange(rule.time, data.Time - 0.1f, data.Time);
            Assert.Equal("Bus1(Clone)", rule.userCar.name);
            // Only z is compared: the bus is placed at the start point's depth.
            Assert.Equal(rule.levelCreator.startPoint.transform.position.z, rule.userCar.transform.position.z);
            // There is one passenger object per person over all stops, so stop counts of 3 and 2
            // give a list of 5.
            Assert.Equal(data.peopleCount.Sum(), rule.peopleList.Count);
            Assert.Equal("0/" + data.peopleCount.Sum(), rule.uiCtrl.goodText.text);
            // Only the first stop is active and pointed at; later stops and the final point stay
            // hidden until they are reached.
            Assert.Equal(rule.levelCreator.motorGetOnAreaList[0].transform, rule.parkingLotArrow.target);
            Assert.False(rule.levelCreator.motorGetOnAreaList[1].gameObject.activeSelf);
            Assert.False(rule.levelCreator.finalPoint.activeSelf);
            Assert.Equal("CarBack", rule.followCamera.cameraName);
            // Tips appear after a delay, so 2.1 s of frames run before the level's own tip is
            // looked for and the other level's tip is checked to be absent.
            Play.Until(() => false, null, 2.1f);
            Assert.NotNull(GameObject.Find(level == 1 ? "Tip1(Clone)" : "Tip2(Clone)"));
            Assert.Null(GameObject.Find(level == 1 ? "Tip2(Clone)" : "Tip1(Clone)"));
        }
    }

    [Fact]
    public void Stop_service_boards_and_leaves_then_shows_the_next_stop()
    {
        CarParkGameRule rule = Play.Start();
        // ToStop returns once the rule takes control away from the driver, which marks the bus as
        // stopped at the stop.
        Play.ToStop(rule);
        // Stopping plays the brake sound and switches to Camera2 for boarding.
        Assert.Contains("vehicleBrake", MasterAudio.Instance.playingSounds);
        Assert.Equal("Camera2", rule.followCamera.cameraName);
        // The skip button appears only after about a second of boarding.
        Play.Until(() => false, null, 1.1f);
        Assert.True(rule.uiCtrl.skipButton.gameObject.activeSelf);

        // Control returns when boarding ends. Three passengers boarded, and getOffList holds them
        // so they leave at the next stop, which is now active and targeted.
        Assert.True(Play.Until(() => rule.userCar.canControl));
        Assert.Equal("3/5", rule.uiCtrl.goodText.text);
        Assert.True(rule.levelCreator.motorGetOnAreaList[1].gameObject.activeSelf);
        Assert.Equal(rule.levelCreator.motorGetOnAreaList[1].transform, rule.parkingLotArrow.target);
        Assert.Equal(3, rule.busRoadInfo.getOffList.Count);

        // At the second stop the 3 riders get off and their objects are removed, leaving null
        // entries in peopleList. The last 2 passengers board, which brings the count to 5/5 and
        // leaves only the final point mission.
        Play.ToStop(rule);
        Assert.True(Play.Until(() => rule.userCar.canControl));
        Assert.Equal(3, rule.peopleList.Count(p => p == null));
        Assert.Equal("5/5", rule.uiCtrl.goodText.text);
        Assert.Equal(1, rule.MissionLeftCount());
    }

    [Fact]
    public void Skip_finishes_boarding_at_once()
    {
        CarParkGameRule rule = Play.Start();
        Play.ToStop(rule);
        // Skipping fades the screen. Within 0.6 s boarding is complete, control is back, and
        // currentStationIndex points at the next stop.
        rule.OnSkipButtonClick();
        Assert.NotNull(Object.FindObjectOfType<FadeEffect>());
        Play.Until(() => false, null, 0.6f);
        Assert.True(rule.userCar.canControl);
        Assert.Equal("3/5", rule.uiCtrl.goodText.text);
        Assert.Equal(1, rule.currentStationIndex);
    }

    [Fact]
    public void Win_without_an_affordable_car_shows_no_buy_hint()
    {
        CarParkGameRule rule = Play.Start();
        GDECarData bus2;
        // TryGetCustom writes the deserialized object back into DataDictionary, so raising Bus2's
        // price here changes what the win screen reads later.
        GDEDataManager.DataDictionary.TryGetCustom("Bus2", out bus2);
        bus2.money = 100000;
        // Posting MissionComplete skips the driving. The win sets timeScale to 0 at once, yet the
        // frames that Until runs still bring up the win screen within 6 s. With the full time
        // left, all three thresholds are exceeded, which gives "x3".
        NotificationCenter.DefaultCenter.PostNotification(rule, "MissionComplete");
        Assert.Equal(0, Time.timeScale);
        Play.Until(() => false, null, 6);
        Assert.Equal("x3", rule.uiCtrl.starCountText.text);
        Assert.True(IngameScene.Shown("winOverButton"));
        Assert.False(IngameScene.Shown("ToBuyNewCar"));
    }

    [Fact]
    public void Best_time_shows_the_next_star_time_and_lights_the_stars()
    {
        CarParkGameRule rule = Play.Start();
        // The best-time label starts at 01:40. One frame after time is set to 99 it shows
        // BestStar1 and 01:00. At 29, after two frames, it shows BestStar3 and 00:30.
        Assert.Equal("01:40", rule.uiCtrl.bestTime.text);
        rule.time = 99;
        Host.Frame();
        Assert.True(IngameScene.Shown("BestStar1"));
        Assert.Equal("01:00", rule.uiCtrl.bestTime.text);
        rule.time = 29;
        Host.Frame();
        Host.Frame();
        Assert.True(IngameScene.Shown("BestStar3"));
        Assert.Equal("00:30", rule.uiCtrl.bestTime.text);
    }

    [Fact]
    public void Time_out_fails_the_level()
    {
        CarParkGameRule rule = Play.Start();
        // The interstitial counter is static and shared by all tests, so it is read first and then
        // checked for an increase of exactly one.
        int ads = SDKManager.Instance().interstitialRequests;
        // 0.01 s runs out on the next frame; the 1.1 s of frames let the message, sound, fail
        // panel, pause and ad request all appear.
        rule.time = 0.01f;
        Play.Until(() => false, null, 1.1f);
        Assert.Equal("Time Out!", rule.uiCtrl.infoText.text);
        Assert.Contains("TimeOut", MasterAudio.Instance.playingSounds);
        Assert.True(rule.uiCtrl.fail.activeSelf);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(ads + 1, SDKManager.Instance().interstitialRequests);
    }

    [Fact]
    public void Accident_fixes_the_camera_and_fails_once()
    {
        CarParkGameRule rule = Play.Start();
        // After CarDead the camera stays on CarBack but is no longer under the car's root, and the
        // accident message shows. The fail panel opens after a further 2 s. Calling OpenFail again
        // after hiding the panel leaves it hidden, so the failure is reported only once.
        rule.CarDead();
        Play.Until(() => false, null, 1.1f);
        Assert.Equal("CarBack", rule.followCamera.cameraName);
        Assert.NotEqual(rule.userCar.transform, rule.followCamera.target.root);
        Assert.Equal("Accident!", rule.uiCtrl.infoText.text);
        Play.Until(() => false, null, 2.1f);
        Assert.True(rule.uiCtrl.fail.activeSelf);
        rule.uiCtrl.fail.SetActive(false);
        rule.uiCtrl.OpenFail();
        Assert.False(rule.uiCtrl.fail.activeSelf);
    }

    [Fact]
    public void Camera_views_cycle_and_hide_the_dashboard_in_first_person()
    {
        CarParkGameRule rule = Play.Start();
        // Views cycle through Camera1, Inside and back to CarBack. The dashboard is hidden only in
        // the Inside view, and the view does not change while the car cannot be controlled.
        rule.CameraNextChange();
        Assert.Equal("Camera1", rule.followCamera.cameraName);
        rule.CameraNextChange();
        Assert.Equal("Inside", rule.followCamera.cameraName);
        Assert.False(IngameScene.Shown("UIDashboard"));
        rule.CameraNextChange();
        Assert.Equal("CarBack", rule.followCamera.cameraName);
        Assert.True(IngameScene.Shown("UIDashboard"));
        rule.userCar.canControl = false;
        rule.CameraNextChange();
        Assert.Equal("CarBack", rule.followCamera.cameraName);
    }

    [Fact]
    public void Pause_stops_time_and_resume_runs_it()
    {
        CarParkGameRule rule = Play.Start();
        // Pausing freezes the countdown through a full second of frames; after HidePause it counts
        // down again.
        rule.ShowPause();
        float time = rule.time;
        Play.Until(() => false, null, 1);
        Assert.Equal(time, rule.time);
        Assert.True(rule.uiCtrl.pause.activeSelf);
        rule.HidePause();
        Play.Until(() => false, null, 1.1f);
        Assert.True(rule.time < time);
        Assert.False(rule.uiCtrl.pause.activeSelf);
    }

    [Fact]
    public void Leaving_the_level_loads_the_scenes_through_loading()
    {
        // Loading the Loading scene adds a Loading component, so each action reaches its target
        // scene through Loading within one frame.
        Host.sceneLoaded = name => { if (name == "Loading") new GameObject().AddComponent<Loading>(); };
        // Each step's scene, in order: menu, level select, reset, next level from level 1, next
        // level from level 2, and reloading the current level at night.
        string[] expected = { "Cover", "Garage", "ingameDay", "Garage", "Cover", "ingameNight" };
        for (int i = 0; i < expected.Length; i++)
        {
            // Only the fifth step starts on level 2. The saved level becomes 2 after the fourth
            // step's OnNextLevel and stays 2 through the fifth.
            CarParkGameRule rule = Play.Start(i == 4 ? 2 : 1);
            // Only the last step runs at night, which picks ingameNight rather than ingameDay.
            Main.Sington().GetUserData().isDayTime = i != 5;
            Play.Until(() => false, null, 0.6f);
            new System.Action[] { rule.OnMenu, rule.OnLevelSelect, rule.OnReset, rule.OnNextLevel, rule.OnNextLevel, CarParkGameRule.LoadCurrentLevel }[i]();
            Host.Frame();
            Assert.Equal(expected[i], Application.loadedLevelName);
            // A CityScene object must exist after every load.
            Assert.NotNull(Object.FindObjectOfType<CityScene>());
            Assert.Equal(i == 3 || i == 4 ? 2 : 1, Main.Sington().GetUserData().nowlevel);
        }
        // The hook is cleared so it cannot leak into later tests, which share the static Host and
        // run one at a time.
        Host.sceneLoaded = null;
    }

    [Fact]
    public void Riding_a_car_hides_the_player_and_getting_off_puts_it_back()
    {
        CarParkGameRule rule = Play.Start();
        GameObject car = new GameObject("Car");
        // The car sits away from the trigger at the origin. The player is moved into the trigger
        // and activated, and one frame is enough to enter it.
        car.transform.position = new Vector3(20, 0, 0);
        RideTriger ride = new GameObject("Ride").AddComponent<RideTriger>();
        ride.car = car;
        ride.gameObject.AddComponent<Collider>().isTrigger = true;
        rule.player.transform.position = Vector3.zero;
        rule.player.SetActive(true);
        Host.Frame();
        Assert.False(rule.player.activeSelf);
        Assert.Equal(car.transform, rule.followCamera.target);
        // GetOff undoes the ride: the player is shown again and Camera1 follows the player.
        ride.GetOff();
        Assert.True(rule.player.activeSelf);
        Assert.Equal("Camera1", rule.followCamera.cameraName);
        Assert.Equal(rule.player.transform, rule.followCamera.target);
    }

    [Fact]
    public void Hud_shows_time_speed_and_the_chosen_controls()
    {
        CarParkGameRule rule = Play.Start();
        // 75.5 s shows as 01:15, with the fraction dropped. 10 m/s along z reads 36 because the
        // car controller turns m/s into km/h by 3.6 (10 × 3.6 = 36).
        rule.time = 75.5f;
        rule.userCar.Rigidbody.velocity = new Vector3(0, 0, 10);
        Host.Frame();
        Assert.Equal("01:15", rule.uiCtrl.gameTimeText.text);
        Assert.Equal("36", rule.uiCtrl.speedText.text);
        // CtrlType 1 picks the second control layout; FreashCtrl reads it and shows only that
        // panel.
        PlayerPrefs.SetInt("CtrlType", 1);
        rule.uiCtrl.FreashCtrl();
        Assert.False(rule.uiCtrl.ctrls[0].activeSelf);
        Assert.True(rule.uiCtrl.ctrls[1].activeSelf);
    }

    [Fact]
    public void Stop_rules_passing_through_an_empty_stop_and_no_final_point()
    {
        CarParkGameRule rule = Play.Start();
        // With full throttle and no steering, the bus runs straight past z 80 and is never
        // stopped, so all three missions remain.
        CrossPlatformInput(1);
        Assert.True(Play.Until(() => rule.userCar.transform.position.z > 80));
        Assert.True(rule.userCar.canControl);
        Assert.Equal(3, rule.MissionLeftCount());

        // With every stop emptied and no final point, control stays off through 2.3 s after
        // stopping and returns within 0.5 s more. The level is then won by driving on.
        rule = Play.Start();
        rule.levelCreator.finalPoint = null;
        rule.busRoadInfo.getOffList.Clear();
        foreach (BusParkMission stop in rule.levelCreator.motorGetOnAreaList) stop.waitingPeople.Clear();
        Play.ToStop(rule);
        Play.Until(() => false, null, 2.3f);
        Assert.False(rule.userCar.canControl);
        Assert.True(Play.Until(() => rule.userCar.canControl, null, 0.5f));
        Assert.True(Play.Until(() => rule.iswin, rule));
    }

    /// <summary>
    /// Sets the throttle that the car controller reads as its Vertical axis; Play.Start releases it
    /// again.
    /// </summary>
    static void CrossPlatformInput(float throttle)
    {
        UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.SetAxis("Vertical", throttle);
    }
}
