using System.Collections.Generic;

namespace GameDataEditor
{
    /// <summary>
    /// 表 UserData
    /// </summary>
    public class GDEUserDataData
    {
        public int nowlevel;
        public string nowcar;
        public int money;
        public bool isDayTime;
        public float nightTimeBrakeAlpha;
    }

    /// <summary>
    /// 表 LevelData: 时间, 每站人数, 三星时间
    /// </summary>
    public class GDELevelDataData
    {
        public float Time;
        public List<int> peopleCount;
        public float g1st;
        public float g2st;
        public float g3st;
        public int nowStars;
        public int money;
        public bool isunlcok;
    }

    /// <summary>
    /// 表 Car
    /// </summary>
    public class GDECarData
    {
        public bool isunlcok;
        public int money;
        public List<GDEItemData> paint_list;
        public List<GDEItemData> wheel_list;
        public int currentLevel;
        public int upgradeMoney;
    }

    /// <summary>
    /// 表 Item: 喷漆, 轮胎
    /// </summary>
    public class GDEItemData
    {
        public bool isunlcok;
        public int money;
    }
}
