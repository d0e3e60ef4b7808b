/*
 * Reads and writes Unity's global Time.timeScale; deltaTime follows it, unscaledDeltaTime does
 * not.
 */
using UnityEngine;

/// <summary>
/// 游戏时间缩放
/// </summary>
public static class TimeManager
{
    public static float scale
    {
        get { return Time.timeScale; }
        set { Time.timeScale = value; }
    }
}
