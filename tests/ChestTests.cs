using UnityEngine;
using Xunit;

public class ChestTests
{
    static bool FramesOpen => GameObject.Find("Chest_Frame_10").GetComponent<BoxCollider>().enabled;

    [Fact]
    public void Three_keys_open_chests_until_the_last_key()
    {
        Game.Launch(null, ("keyno", 3), ("score", 5));
        Assert.Equal("Chest Panel_open", Game.Get<Animator>("ChestBox Panel").state);
        Assert.False(GameObject.Find("MainMenu"));
        Game.Tap("Chest_Frame");
        Assert.Equal("chest_0", Game.Get<Animator>("Chest_0").state);
        int score = PlayerPrefs.GetInt("score");
        Assert.InRange(score, 95, 154);
        Assert.Equal(2, PlayerPrefs.GetInt("keyno"));
        Assert.True(GameObject.Find("Coins"));
        Assert.False(FramesOpen);
        Game.Tap("Chest_Frame_1");
        Assert.Null(Game.Get<Animator>("Chest_1").state);
        Assert.Equal(2, PlayerPrefs.GetInt("keyno"));
        Host.Wait(2);
        Assert.InRange(int.Parse(GameObject.Find("ChestScore").GetComponent<TextMesh>().text), 6, score - 1);
        Host.Wait(0.5f);
        Assert.False(GameObject.Find("Chest_0") || GameObject.Find("Coins"));
        Assert.True(FramesOpen);
        Game.Tap("Chest_Frame_4");
        Host.Wait(2.6f);
        Game.Tap("Chest_Frame_10");
        Assert.Equal(0, PlayerPrefs.GetInt("keyno"));
        Host.Wait(2.6f);
        Assert.False(FramesOpen);
        Host.Wait(1);
        Assert.Equal("Chest Panel_open_close", Game.Get<Animator>("ChestBox Panel").state);
        Assert.True(GameObject.Find("MainMenu"));
        Assert.Equal(PlayerPrefs.GetInt("score").ToString(), Game.Text("Score"));
        Assert.Equal("0", Game.Text("Keys"));
    }

    [Fact]
    public void Close_button_closes_the_chest_panel()
    {
        Game.Launch(null, ("keyno", 3));
        Game.Tap("ChestClose");
        Assert.Equal("Chest Panel_open_close", Game.Get<Animator>("ChestBox Panel").state);
    }
}
