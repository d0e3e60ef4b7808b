// The host runs the ingame scene: drives the bus after the arrow with the throttle and the brake, prints what the level shows.
using System;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public static class Program
{
    /// <summary>
    /// Builds the scene and runs one frame before the first printout. It then alternates Drive and
    /// a frame for at most 30 * 300 = 9000 frames, or until winOverButton shows, printing whenever
    /// the rule's station index changes.
    /// </summary>
    public static void Main()
    {
        CarParkGameRule rule = IngameScene.Build();
        CarParkUICtrl hud = rule.uiCtrl;
        Host.Frame();
        // Money is read before the run so the last lines can print the change.
        int money = global::Main.Sington().GetUserData().money;
        Console.WriteLine("Level {0}: time {1}, passengers {2}, money {3}", rule.level, hud.gameTimeText.text, hud.goodText.text, money);
        int station = 0;
        for (int frame = 0; frame < 30 * 300 && !IngameScene.Shown("winOverButton"); frame++)
        {
            Drive(rule);
            Host.Frame();
            if (rule.currentStationIndex != station)
            {
                station = rule.currentStationIndex;
                Console.WriteLine("Stop {0} done: time {1}, passengers {2}", station, hud.gameTimeText.text, hud.goodText.text);
            }
        }
        Console.WriteLine("Win panel: {0}, time left {1}", hud.win.activeSelf, hud.gameTimeText.text);
        Console.WriteLine("Stars: {0}{1}{2}", IngameScene.Shown("Star1") ? "*" : "-", IngameScene.Shown("Star2") ? "*" : "-", IngameScene.Shown("Star3") ? "*" : "-");
        Console.WriteLine("Star bonus {0} {1} = {2}; time bonus {3} {4} = {5}; passengers {6}; total {7}",
            hud.starCountText.text, hud.starRatioText.text, hud.starBonusText.text, hud.timeCountText.text, hud.timeRatioText.text,
            hud.timeBonusText.text, hud.goodCountText.text, hud.totalBonus.text);
        Console.WriteLine("Money: {0} -> {1}", money, global::Main.Sington().GetUserData().money);
        Console.WriteLine("Level 2 unlocked: {0}; new car affordable: {1}", global::Main.Sington().GetNowLevelData(2).isunlcok, IngameScene.Shown("ToBuyNewCar"));
    }

    /// <summary>Throttle toward the arrow's target, brake in time to stop on it.</summary>
    public static void Drive(CarParkGameRule rule)
    {
        RCCCarControllerV2 bus = rule.userCar;
        // This is a signed distance along the bus's forward axis, so a target behind the bus gives
        // a negative gap and the bus brakes.
        float ahead = Vector3.Dot(rule.parkingLotArrow.target.position - bus.transform.position, bus.transform.forward);
        float v = bus.forwardSpeed / 3.6f;
        // Speed is divided by 3.6 (km/h to m/s). Braking starts once the stopping distance
        // v²/(2·brakeForce) plus a 0.5 margin reaches the gap: at 36 km/h, v = 10, and with
        // brakeForce 10 the bus starts braking 5.5 ahead.
        bool brake = ahead < v * v / (2 * bus.brakeForce) + 0.5f;
        CrossPlatformInputManager.SetAxis("Vertical", brake ? 0 : 1);
        if (brake)
        {
            // Jump stays held down while braking and is released on the next throttle frame.
            CrossPlatformInputManager.SetButtonDown("Jump");
        }
        else
        {
            CrossPlatformInputManager.SetButtonUp("Jump");
        }
    }
}
