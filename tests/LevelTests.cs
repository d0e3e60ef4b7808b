using GameDataEditor;
using UnityEngine;
using Xunit;

public class LevelTests
{
    [Fact]
    public void Level_plays_through_its_stops_to_the_win()
    {
        CarParkGameRule rule = Play.Start();
        Assert.Equal("0/5", rule.uiCtrl.goodText.text);

        Assert.True(Play.Until(() => IngameScene.Shown("winOverButton"), rule));

        GDELevelDataData data = Main.Sington().GetNowLevelData(1);
        int stars = (rule.time > data.g1st ? 1 : 0) + (rule.time > data.g2st ? 1 : 0) + (rule.time > data.g3st ? 1 : 0);
        Assert.True(rule.iswin);
        Assert.Equal(0, rule.MissionLeftCount());
        Assert.Equal("5/5", rule.uiCtrl.goodText.text);
        Assert.Equal("x" + stars, rule.uiCtrl.starCountText.text);
        Assert.Equal(stars, data.nowStars);
        Assert.Equal(300 + stars * data.money + (int)rule.time, Main.Sington().GetUserData().money);
        Assert.True(Main.Sington().GetNowLevelData(2).isunlcok);
    }
}
