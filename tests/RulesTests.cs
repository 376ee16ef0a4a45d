using UnityEngine;
using Xunit;

public class RulesTests
{
    [Fact]
    public void Sixth_skin_takes_the_score_that_it_checks()
    {
        Game.Launch(null, ("score", 400));
        Game.Tap("Skin6");
        Assert.Equal(400, PlayerPrefs.GetInt("score"));
        Assert.True(GameObject.Find("Tips"));
        PlayerPrefs.SetInt("score", 500);
        Game.Tap("Skin6");
        Assert.Equal(0, PlayerPrefs.GetInt("score"));
        Assert.Same(Game.Menu.RoadSkins[5], GameObject.Find("Road").GetComponent<Renderer>().material.mainTexture);
    }

    [Fact]
    public void Level_index_past_the_last_level_wraps_before_the_chest_check()
    {
        Game.Launch(null, ("LvlNum", 3), ("keyno", 3));
        Assert.Equal(0, PlayerPrefs.GetInt("LvlNum"));
        Assert.Equal("Level1", Game.Level.name);
        Assert.Equal("1", Game.Text("LevelNumber"));
        Assert.Equal("Chest Panel_open", Game.Get<Animator>("ChestBox Panel").state);
        Assert.False(GameObject.Find("MainMenu"));
    }
}
