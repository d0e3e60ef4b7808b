using System;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the example's ingame scene and runs its frames.</summary>
static class Play
{
    public static CarParkGameRule Start(int level = 1)
    {
        // The input managers are static, so axes and Jump set by an earlier test would still
        // apply.
        ReleaseControls();
        CarParkGameRule rule = IngameScene.Build();
        Main.Sington().GetUserData().nowlevel = level;
        Host.Frame();
        return rule;
    }

    /// <summary>An empty scene with fresh game data and controls let go.</summary>
    public static void Bare()
    {
        ReleaseControls();
        Host.Reset();
        GameDataEditor.GDEDataManager.Init("gde_data");
    }

    static void ReleaseControls()
    {
        CrossPlatformInputManager.SetAxis("Vertical", 0);
        CrossPlatformInputManager.SetAxis("Horizontal", 0);
        CrossPlatformInputManager.SetButtonUp("Jump");
    }

    /// <summary>Runs frames (driving after the arrow when given the rule) until done, at most that many seconds.</summary>
    public static bool Until(Func<bool> done, CarParkGameRule driving = null, float seconds = 120)
    {
        // At most seconds * 30 frames, e.g. 3600 for the default 120; done is checked before each
        // frame.
        for (int i = 0; i < seconds * 30 && !done(); i++)
        {
            if (driving != null)
            {
                Program.Drive(driving);
            }
            Host.Frame();
        }
        // Checked once more, so a condition met on the last frame still returns true.
        return done();
    }

    /// <summary>Drives to the shown stop and waits until the bus is stopped there.</summary>
    public static void ToStop(CarParkGameRule rule)
    {
        Assert.True(Until(() => !rule.userCar.canControl, rule));
    }
}
