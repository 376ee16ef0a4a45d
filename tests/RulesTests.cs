/*
 * Checks edge rules: the sixth skin's price, a stored level index past the last level, a second
 * finish, and the singletons.
 */
using UnityEngine;
using Xunit;

public class RulesTests
{
    [Fact]
    public void Sixth_skin_takes_the_score_that_it_checks()
    {
        Game.Launch(null, ("score", 400));
        Game.Tap("Skin6");
        // At 400 the sixth skin is refused; at 500 it is bought and the score falls to 0, the 500
        // it checked.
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
        // LvlNum 3 is past the last level: it is saved back as 0 and Level1 loads, and three keys
        // still open the chest panel in place of the menu.
        Assert.Equal(0, PlayerPrefs.GetInt("LvlNum"));
        Assert.Equal("Level1", Game.Level.name);
        Assert.Equal("1", Game.Text("LevelNumber"));
        Assert.Equal("Chest Panel_open", Game.Get<Animator>("ChestBox Panel").state);
        Assert.False(GameObject.Find("MainMenu"));
    }

    [Fact]
    public void Finish_runs_once_and_keys_stay_at_three()
    {
        Game.StartRun();
        PlayerPrefs.SetInt("keyno", 3);
        Game.Finish();
        // Finishing with three keys leaves them at three.
        Assert.Equal(3, PlayerPrefs.GetInt("keyno"));
        Host.Wait(1);
        Game.Child("FinishLine").transform.position = Game.Ball.transform.position;
        Host.Wait(0.1f);
        // Crossing the finish line again pays nothing more: still 50 coins and level index 1.
        Assert.Equal(50, PlayerPrefs.GetInt("score"));
        Assert.Equal(1, PlayerPrefs.GetInt("LvlNum"));
    }

    [Fact]
    public void Singletons_keep_one_instance()
    {
        Assert.Same(Singleton<System.Text.StringBuilder>.Get(), Singleton<System.Text.StringBuilder>.Get());
        Game.Launch();
        var ads = Object.FindObjectOfType<AdManager>();
        Assert.Same(ads, AdManager.Instance);
        Assert.Same(ads, SingletonMonoBehaviour<AdManager>.Get());
        AdManager.Destroy();
        Host.Wait(0.05f);
        // Destroy takes a frame to remove the manager; then Instance compares equal to null.
        Assert.False(ads);
        Assert.True(AdManager.Instance == null);
    }
}
