using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LaunchTests
{
    [Fact]
    public void Launch_opens_the_menu_of_the_stored_level()
    {
        Game.Launch(null, ("score", 70), ("keyno", 2), ("roadColor", 5), ("WallColor", 5), ("coloredB", 2));
        Assert.Equal("1", Game.Text("LevelNumber"));
        Assert.Equal("70", Game.Text("Score"));
        Assert.Equal("2", Game.Text("Keys"));
        Assert.Equal("关卡 1", Game.Find("LevelText").GetComponent<TMPro.TextMeshPro>().text);
        var m = Game.Menu;
        Assert.Equal(m.RoadColor[5], Game.Find("Road").GetComponent<Renderer>().material.color);
        Assert.Equal(m.WallColor[5], Game.Find("WallL").GetComponent<Renderer>().material.color);
        Assert.Equal(0, PlayerPrefs.GetInt("roadColor"));
        var color = m.PlayerColor[2];
        Assert.Equal(color, Game.Find("Player").GetComponent<Renderer>().material.color);
        Assert.Equal(color, m.Player.GetChild(0).GetChild(3).GetComponent<Renderer>().material.color);
        Assert.Equal(color, m.ProgressMeter.transform.GetChild(1).GetChild(0).GetComponent<Image>().color);
        Assert.Equal(color, Game.Find("Space").GetComponent<Renderer>().material.color);
        Assert.True(Game.Get<AudioSource>("bgm").isPlaying);
        Assert.True(Game.Find("MainMenu").activeSelf);
    }
}
