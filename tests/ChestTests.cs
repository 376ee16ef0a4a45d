/*
 * Plays the chest panel that a launch with three keys opens in place of the menu: each tapped
 * frame costs a key and pays coins, the frames refuse taps while a chest opens, and the panel
 * closes once the last key is spent.
 */
using UnityEngine;
using Xunit;

public class ChestTests
{
    /// <summary>
    /// Frame 9's collider stands for all the frames: it is off while a chest is opening.
    /// </summary>
    static bool FramesOpen => GameObject.Find("Chest_Frame_9").GetComponent<BoxCollider>().enabled;
    static (int, int) Saved => (PlayerPrefs.GetInt("score"), PlayerPrefs.GetInt("keyno"));

    // A finger laid on the screen where the object stands, and lifted.
    static void Touch(Vector3 screenPoint)
    {
        // A raw press and release which, unlike Game.Tap, asserts nothing, so it also works on a
        // spot whose object is gone or can't be tapped.
        Host.Run($"press {screenPoint.x} {screenPoint.y}");
        Host.Run("release");
    }

    static Vector3 Spot(string name) => Camera.main.WorldToScreenPoint(GameObject.Find(name).transform.position);

    [Fact]
    public void Three_keys_open_chests_until_the_last_key()
    {
        Game.Launch(null, ("keyno", 3), ("score", 5));
        Assert.Equal("Chest Panel_open", Game.Get<Animator>("ChestBox Panel").state);
        var opened = Spot("Chest_Frame");
        Assert.False(GameObject.Find("MainMenu"));
        Game.Tap("Chest_Frame");
        Assert.Equal("chest_0", Game.Get<Animator>("Chest_0").state);
        int score = PlayerPrefs.GetInt("score");
        // The 5 saved coins plus a reward of 90 to 149.
        Assert.InRange(score, 95, 154);
        Assert.Equal(2, PlayerPrefs.GetInt("keyno"));
        Assert.True(GameObject.Find("Coins"));
        Assert.False(FramesOpen);
        Game.Tap("Chest_Frame_1");
        Assert.Null(Game.Get<Animator>("Chest_1").state);
        Assert.Equal(2, PlayerPrefs.GetInt("keyno"));
        Host.Wait(2);
        // Two seconds in, the counter is still running, between 6 and one below the new score.
        Assert.InRange(int.Parse(GameObject.Find("ChestScore").GetComponent<TextMesh>().text), 6, score - 1);
        Host.Wait(0.5f);
        Assert.False(GameObject.Find("Chest_0") || GameObject.Find("Coins"));
        Assert.True(FramesOpen);
        var saved = Saved;
        // A frame already opened can't be opened again: the saved score and keys stay as they
        // were.
        Touch(opened);
        Assert.Equal(saved, Saved);
        Game.Tap("Chest_Frame_4");
        Host.Wait(2.6f);
        Game.Tap("Chest_Frame_10");
        // Two more chests spend the last two keys.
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
    public void Close_button_closes_the_chest_panel_and_gives_the_menu_back()
    {
        Game.Launch(null, ("keyno", 3));
        var frame = Spot("Chest_Frame");
        Game.Tap("ChestClose");
        Assert.Equal("Chest Panel_open_close", Game.Get<Animator>("ChestBox Panel").state);
        Assert.False(Game.Shown("ChestBox Panel"));
        Touch(frame);
        // Once the panel is closed the frame refuses taps, and the touch left the saved (score,
        // keys) at their launch values.
        Assert.Equal("Chest_Frame can't be tapped\n", Host.Tap("Chest_Frame"));
        Assert.Equal((0, 3), Saved);
        Game.Tap("MainMenu");
        Assert.True(Game.Menu.GameStateOn);
    }
}
