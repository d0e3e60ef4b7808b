/*
 * Lazily created singleton over the game data. The first Sington call also runs
 * GDEDataManager.Init. Each getter looks up one key (UserData, or Level plus the number, e.g.
 * Level2) or a schema's keys, and returns the out value without checking whether the lookup
 * succeeded.
 */
using System.Collections.Generic;
using GameDataEditor;

/// <summary>
/// 游戏数据入口: 用户数据, 关卡数据, 按表名取键
/// </summary>
public class Main
{
    static Main sington;

    public static Main Sington()
    {
        if (sington == null)
        {
            sington = new Main();
            GDEDataManager.Init("gde_data");
        }
        return sington;
    }

    public GDEUserDataData GetUserData()
    {
        GDEUserDataData data;
        GDEDataManager.DataDictionary.TryGetCustom("UserData", out data);
        return data;
    }

    /// <summary>
    /// 关卡数据, 超过最后一关时为null
    /// </summary>
    public GDELevelDataData GetNowLevelData(int level)
    {
        GDELevelDataData data;
        GDEDataManager.DataDictionary.TryGetCustom("Level" + level, out data);
        return data;
    }

    public List<string> GetKeysBySchema(string schema)
    {
        List<string> keys;
        GDEDataManager.GetAllDataKeysBySchema(schema, out keys);
        return keys;
    }
}
