/*
 * Checks what a launch leaves on screen and what the menu buttons do: the loading bar, the saved
 * score, keys and palette shown in the menu, the buttons each channel shows, the privacy and
 * more-games buttons, the settings switches and the skin shop. Each Game.Launch clears the saved
 * values and starts again from build index 0, so one test can launch more than once.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LaunchTests
{
    [Fact]
    public void Launch_goes_through_loading_to_the_menu_of_the_stored_level()
    {
        Game.Open(null, ("score", 70), ("keyno", 2), ("roadColor", 5), ("WallColor", 5), ("coloredB", 2));
        // The loading bar must come up within 1.1 s and the menu within 1 s more, by which time
        // the bar reads full.
        Game.Until(() => GameObject.Find("Progressbar"), 1.1f);
        var slider = GameObject.Find("Progressbar").GetComponent<Slider>();
        Game.Until(() => Game.Menu, 1);
        Assert.Equal(1, slider.value);
        Host.Wait(0.1f);
        Assert.Equal("1", Game.Text("LevelNumber"));
        Assert.Equal("70", Game.Text("Score"));
        Assert.Equal("2", Game.Text("Keys"));
        Assert.Equal("关卡 1", GameObject.Find("LevelText").GetComponent<TMPro.TextMeshPro>().text);
        var m = Game.Menu;
        // The palette entries stored as roadColor, WallColor and coloredB paint the road, walls,
        // ball, its part, the progress meter and the space, yet roadColor reads 0 once the menu is
        // up.
        Assert.Equal(m.RoadColor[5], GameObject.Find("Road").GetComponent<Renderer>().material.color);
        Assert.Equal(m.WallColor[5], GameObject.Find("WallL").GetComponent<Renderer>().material.color);
        Assert.Equal(0, PlayerPrefs.GetInt("roadColor"));
        var color = m.PlayerColor[2];
        Assert.Equal(color, Game.Ball.GetComponent<Renderer>().material.color);
        Assert.Equal(color, m.Player.GetChild(0).GetChild(3).GetComponent<Renderer>().material.color);
        Assert.Equal(color, m.ProgressMeter.transform.GetChild(1).GetChild(0).GetComponent<Image>().color);
        Assert.Equal(color, GameObject.Find("Space").GetComponent<Renderer>().material.color);
        Assert.True(Game.Get<AudioSource>("bgm").isPlaying);
        Assert.True(GameObject.Find("MainMenu"));
    }

    [Fact]
    public void Channel_chooses_the_menu_buttons()
    {
        Game.Launch("1");
        // Channel 1 shows all three buttons, 2 drops more games, 3 drops all of them.
        Assert.True(GameObject.Find("contactus") && GameObject.Find("privacybtn") && GameObject.Find("moregamesbtn"));
        Game.Launch("2");
        Assert.True(GameObject.Find("contactus") && GameObject.Find("privacybtn"));
        Assert.False(GameObject.Find("moregamesbtn"));
        Game.Launch("3");
        Assert.False(GameObject.Find("contactus") || GameObject.Find("privacybtn") || GameObject.Find("moregamesbtn"));
    }

    [Fact]
    public void Privacy_panel_opens_and_its_confirm_removes_it()
    {
        Game.Launch("1");
        Game.Tap("privacybtn");
        Assert.True(GameObject.Find("prefab_ui_privacypanel(Clone)"));
        Game.Tap("confirmbtn");
        Assert.False(GameObject.Find("prefab_ui_privacypanel(Clone)"));
    }

    [Fact]
    public void More_games_calls_the_activity()
    {
        Game.Launch("1");
        Game.Tap("moregamesbtn");
        Assert.Contains("MoreGames", Activity.Calls);
    }

    [Fact]
    public void Settings_hide_the_menu_and_switch_sound_and_vibration()
    {
        Game.Launch();
        Game.Tap("SettingsBtn");
        Assert.Equal("settings_Panel", Game.Get<Animator>("SettingsPanel").state);
        Assert.False(Game.Get<Button>("MainMenu").interactable);
        Assert.False(GameObject.Find("ShopBtn"));
        Game.Tap("SoundBtn");
        Game.Tap("VibBtn");
        // One tap on each switch saves 1, and snd 1 mutes the music.
        Assert.Equal(1, PlayerPrefs.GetInt("snd"));
        Assert.Equal(1, PlayerPrefs.GetInt("vib"));
        Assert.True(Game.Get<AudioSource>("bgm").mute);
        Game.Tap("SettingsClose");
        Assert.Equal("settings_Panel_close", Game.Get<Animator>("SettingsPanel").state);
        Assert.True(GameObject.Find("ShopBtn"));
        Game.Launch(null, ("snd", 1));
        // A relaunch with snd 1 and no vib shows the sound switch as On_scrollBtn and the
        // vibration one as On_scrollBtn_off.
        Assert.Equal("On_scrollBtn", Game.Get<Animator>("SoundBtn").state);
        Assert.Equal("On_scrollBtn_off", Game.Get<Animator>("VibBtn").state);
    }

    [Fact]
    public void Shop_sells_a_skin_once_and_puts_it_on_the_road()
    {
        Game.Launch(null, ("score", 90));
        Game.Tap("ShopBtn");
        Assert.Equal("ShopePanel", Game.Get<Animator>("ShopPanel").state);
        Assert.False(Game.Get<Button>("RemoveSkin").interactable);
        // At 90 coins Skin1 only shows the tips panel and charges nothing.
        Game.Tap("Skin1");
        Assert.True(GameObject.Find("Tips"));
        Assert.Equal(90, PlayerPrefs.GetInt("score"));
        Game.Tap("TipsClose");
        Assert.False(GameObject.Find("Tips"));
        PlayerPrefs.SetInt("score", 250);
        Game.Tap("Skin2");
        Game.Tap("Skin2");
        // The first tap on Skin2 buys it for 150 (250 to 100), the second charges nothing, and the
        // road takes RoadSkins[1].
        Assert.Equal(100, PlayerPrefs.GetInt("score"));
        Assert.Equal("100", Game.Text("ShopScore"));
        var road = GameObject.Find("Road").GetComponent<Renderer>().material;
        Assert.Same(Game.Menu.RoadSkins[1], road.mainTexture);
        Assert.True(Game.Get<Button>("RemoveSkin").interactable);
        Game.Tap("RemoveSkin");
        Assert.Null(road.mainTexture);
        Game.Tap("ShopClose");
        Assert.True(Game.Get<Button>("MainMenu").interactable);
        Game.Launch(null, ("SkinChosen", 1), ("skin", 3));
        // A saved choice with skin 3 puts RoadSkins[3] on the road at launch and enables
        // RemoveSkin.
        Assert.Same(Game.Menu.RoadSkins[3], GameObject.Find("Road").GetComponent<Renderer>().material.mainTexture);
        Assert.True(Game.Get<Button>("RemoveSkin").interactable);
    }
}
