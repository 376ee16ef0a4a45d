using UnityEngine;
using Xunit;

public class RunTests
{
    [Fact]
    public void Main_menu_starts_a_run()
    {
        Game.Launch();
        var camera = Camera.main.transform.position;
        float levelZ = Game.Child("Road").transform.position.z;
        Game.Tap("MainMenu");
        Host.Wait(0.5f);
        float progress = Game.Menu.ProgressMeter.value;
        Host.Wait(0.5f);
        Assert.True(Game.Menu.GameStateOn);
        Assert.False(GameObject.Find("MainMenu"));
        Assert.True(Game.Menu.ProgressMeter.value > progress);
        Assert.True(Game.Menu.Player.GetChild(2).GetComponent<ParticleSystem>().isPlaying && Game.Menu.Player.GetChild(3).GetComponent<ParticleSystem>().isPlaying);
        // The road's z has dropped by more than 4 and the camera has risen by more than 5.
        Assert.True(Game.Child("Road").transform.position.z < levelZ - 4);
        Assert.True(Camera.main.transform.position.y > camera.y + 5);
    }

    [Fact]
    public void Drag_steers_the_ball_within_the_road()
    {
        Game.StartRun();
        // The world points are turned into screen points; a drag of 2 units moves the ball to
        // between 0.5 and 2 within 0.1 s.
        Game.Drag(Vector3.zero, new Vector3(2, 0, 0));
        Host.Wait(0.1f);
        float x = Game.Ball.transform.position.x;
        Assert.InRange(x, 0.5f, 2);
        Game.Drag(Vector3.zero, new Vector3(20, 0, 0));
        Host.Wait(0.8f);
        // A drag far past the edge stops the ball at x 5.5, to two decimals.
        Assert.Equal(5.5f, Game.Ball.transform.position.x, 2);
        Game.Child("Block").transform.position = Game.Ball.transform.position;
        Host.Wait(0.1f);
        // Block has the ball's colour, so touching it keeps the run going.
        Assert.True(Game.Menu.GameStateOn);
    }

    [Fact]
    public void Block_of_another_colour_ends_the_run()
    {
        Game.StartRun();
        var trail = Game.Menu.Player.GetChild(1).GetComponent<ParticleSystem>();
        trail.Play();
        Game.Drag(Vector3.zero, new Vector3(3, 0, 0));
        Game.Until(() => !Game.Menu.GameStateOn, 3);
        var ball = Game.Ball;
        // The crash hides the ball, puts Pieces at the scene root, stops both trails, plays the
        // lose sound, vibrates once, flashes and slows time to 0.3 until the restart panel shows
        // after 1.1 s.
        Assert.False(ball.GetComponent<Renderer>().enabled);
        Assert.Null(GameObject.Find("Pieces").transform.parent);
        Assert.False(trail.isPlaying || Game.Menu.Player.GetChild(1).GetComponent<ParticleSystem>().isPlaying);
        Assert.True(Game.Get<AudioSource>("lose_snd").isPlaying);
        Assert.Equal(1, Handheld.vibrations);
        Assert.Equal("Flash Screen", Game.Get<Animator>("Flash Screen").state);
        Assert.Equal(0.3f, Time.timeScale);
        Assert.False(Game.Shown("RestartPanel"));
        Host.Wait(1.1f);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Game.Shown("RestartPanel"));
        Assert.Equal("关卡 1", Game.Text("Stage_Lost_panel_no"));
        Assert.Contains("PlayNative1", Activity.Calls);
    }

    [Fact]
    public void Trap_loses_its_collider_and_leaves_the_ball_visible()
    {
        // snd 1 and vib 1 are the values the settings switches save, so the crash makes no sound
        // and no vibration.
        Game.StartRun(("snd", 1), ("vib", 1));
        Game.Crash("Spike");
        // A trap loses its collider but leaves the ball shown.
        Assert.False(Game.Child("Spike").GetComponent<Collider>().enabled);
        Assert.True(Game.Ball.GetComponent<Renderer>().enabled);
        Assert.False(Game.Get<AudioSource>("lose_snd").isPlaying);
        Assert.Equal(0, Handheld.vibrations);
    }

    [Fact]
    public void Play_again_reloads_the_same_level_and_palette()
    {
        Game.StartRun(("LvlNum", 1), ("againstB", 2), ("coloredB", 2));
        Game.Crash();
        Host.Wait(1.1f);
        Game.Tap("Play Again");
        Assert.False(Game.Shown("RestartPanel"));
        Host.Wait(0.6f);
        // Play again reloads LvlNum 1 as Level2 with the same againstB and coloredB palette.
        Assert.Equal("Level2", Game.Level.name);
        Assert.Equal(2, PlayerPrefs.GetInt("againstB"));
        Assert.Equal(Game.Menu.PlayerColor[2], Game.Ball.GetComponent<Renderer>().material.color);
    }

    [Fact]
    public void Rewarded_video_restart_reloads_one_level_lower()
    {
        Game.StartRun(("LvlNum", 1));
        Game.Crash();
        Host.Wait(1.1f);
        AdManager.Get().PlayRewardVideo(BallManager.BallManagerClass.RestartButton_for_RewardedVideo);
        Host.Wait(0.1f);
        // The rewarded restart lowers LvlNum from 1 to 0 before the reload brings up Level1.
        Assert.Equal(0, PlayerPrefs.GetInt("LvlNum"));
        Host.Wait(0.6f);
        Assert.Equal("Level1", Game.Level.name);
    }

    [Fact]
    public void Finish_line_completes_the_level()
    {
        Game.StartRun(("keyno", 1));
        Game.Finish();
        // Finishing pays 50 coins and a key (1 to 2), moves LvlNum from 0 to 1 and slows time to
        // 0.3.
        Assert.Equal(50, PlayerPrefs.GetInt("score"));
        Assert.Equal(2, PlayerPrefs.GetInt("keyno"));
        Assert.Equal(1, PlayerPrefs.GetInt("LvlNum"));
        Assert.Equal("+50", Game.Text("complete_coin_no"));
        Assert.Equal("2", Game.Text("complete_key_no"));
        Assert.Equal("关卡 1", Game.Text("Stage_complete_panel_no"));
        Assert.Equal(0.3f, Time.timeScale);
        Assert.Contains("PlayNative1", Activity.Calls);
        float ballZ = Game.Ball.transform.position.z, roadZ = Game.Child("Road").transform.position.z;
        Host.Wait(1);
        Assert.True(Game.Ball.transform.position.z > ballZ);
        // After the finish the ball keeps going forward while the road moves back.
        Assert.True(Game.Child("Road").transform.position.z < roadZ);
    }

    [Fact]
    public void Bonus_level_pays_its_coins_and_no_key()
    {
        Game.Launch(null, ("LvlNum", 2), ("roadColor", 2), ("score", 10));
        Assert.Equal(new Color(0.13f, 0.15f, 0.13f), GameObject.Find("Road").GetComponent<Renderer>().material.color);
        Assert.Equal(new Color(0.25f, 0.27f, 0.25f), GameObject.Find("WallR").GetComponent<Renderer>().material.color);
        // LvlNum 2 is a bonus level: fixed colours and speed 2.5 replace the palette, and
        // roadColor stays 2.
        Assert.Equal(new Color(0.91f, 0.73f, 0.16f), Game.Ball.GetComponent<Renderer>().material.color);
        Assert.Same(Game.Menu.tail, Game.Menu.Player.GetChild(1).GetComponent<ParticleSystem>().main.startColor);
        Assert.Equal(2.5f, Game.Menu.Speed);
        Assert.Equal(2, PlayerPrefs.GetInt("roadColor"));
        Game.Tap("MainMenu");
        Game.Finish();
        Assert.Equal(5, BallManager.BallManagerClass.bonus_score);
        // It pays 5 bonus coins (10 to 15), shows BonusCoins, gives no key and leaves time at full
        // speed.
        Assert.Equal(15, PlayerPrefs.GetInt("score"));
        Assert.Equal("5", Game.Text("complete_coin_no"));
        Assert.True(Game.Shown("BonusCoins"));
        Assert.Equal(0, PlayerPrefs.GetInt("keyno"));
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void Next_stage_loads_the_next_level_with_the_next_palette()
    {
        Game.StartRun(("againstB", 5), ("coloredB", 5));
        Game.Finish();
        Game.Tap("Next Stage btn");
        Host.Wait(1.1f);
        Assert.Equal("Level2", Game.Level.name);
        // Palette index 5 wraps to 0 on the next stage, so the ball takes PlayerColor[0].
        Assert.Equal(0, PlayerPrefs.GetInt("againstB"));
        Assert.Equal(Game.Menu.PlayerColor[0], Game.Ball.GetComponent<Renderer>().material.color);
    }

    [Fact]
    public void Camera_shakes_on_a_crash_and_comes_back()
    {
        Game.StartRun();
        Host.Wait(0.5f);
        Game.Child("AgainstBlock").transform.position = Game.Ball.transform.position + Vector3.forward;
        Vector3 before;
        // The position is kept from the frame before the run ends, so the shake shows as a change;
        // 2 s later the camera is back there.
        do { before = Camera.main.transform.position; PlayerLoop.Frame(); } while (Game.Menu.GameStateOn);
        Assert.NotEqual(before, Camera.main.transform.position);
        Host.Wait(2);
        Assert.Equal(before, Camera.main.transform.position);
    }

    [Fact]
    public void Shatter_pieces_are_removed_after_their_delay()
    {
        Game.StartRun();
        Game.Crash();
        var pieces = GameObject.Find("Pieces").transform;
        Host.Wait(1.5f);
        // Four pieces are left at 1.5 s and none at 3 s.
        Assert.Equal(4, pieces.childCount);
        Host.Wait(1.5f);
        Assert.Equal(0, pieces.childCount);
    }
}
