/*
 * Calls ad methods on the current Android activity and uses timers to decide when a banner or the
 * native1 ad may be requested again. InitAd requests a banner three seconds after Awake and starts
 * a 15-second cycle in Update. OnBannerPlayed pauses that cycle and OnBannerClosed restarts it.
 * Escape or Backspace forwards to the activity's Quit.
 */
using System.Collections;
using UnityEngine;

public class AdManager : SingletonMonoBehaviour<AdManager>
{
    /// <summary>
    /// Both are set once in Awake, and every Java call below goes through jo, so none of them may
    /// run before Awake.
    /// </summary>
    AndroidJavaClass jc;
    AndroidJavaObject jo;

    System.Action onAdPlayed;

    float switchBannerTime = 15;
    bool switchBannerStart = false;
    float switchBannerTimer;
    bool bannerIsOpened = false;

    float switchNative1Time = 10;
    bool switchNative1Start = false;
    float switchNative1Timer;
    bool native1Block = false;

    public ChannelType CurrentChannel = ChannelType.ChannelType_Nothing;

    protected override void Awake()
    {
        base.Awake();
        DontDestroyOnLoad(gameObject);

        jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        jo = jc.GetStatic<AndroidJavaObject>("currentActivity");

        StartCoroutine(InitAd());
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Backspace) || Input.GetKeyDown(KeyCode.Escape))
        {
            Quit();
        }

        // Resetting the timer each time makes the request repeat every 15 seconds, but PlayBanner
        // skips the Java call while a banner is open.
        if (switchBannerStart && Time.time - switchBannerTimer >= switchBannerTime)
        {
            switchBannerTimer = Time.time;
            PlayBanner();
        }

        // If OnNative1Closed runs at time 20, this clears the block on the first frame at or past
        // 30, so PlayNative1 reaches Java again.
        if (switchNative1Start && Time.time - switchNative1Timer >= switchNative1Time)
        {
            native1Block = false;
        }
    }

    public IEnumerator InitAd()
    {
        yield return new WaitForSeconds(3);
        PlayBanner();
        switchBannerStart = true;
        switchBannerTimer = Time.time;
    }

    public void GetChannel(string channel)
    {
        CurrentChannel = (ChannelType)int.Parse(channel);
    }

    public void Quit()
    {
        jo.Call("Quit");
    }

    public void PlayBanner()
    {
        if (!bannerIsOpened)
        {
            jo.Call("PlayBanner");
        }
    }

    public void OnBannerPlayed()
    {
        switchBannerStart = false;
        bannerIsOpened = true;
    }

    public void OnBannerClosed()
    {
        switchBannerStart = true;
        switchBannerTimer = Time.time;
        bannerIsOpened = false;
    }

    public void PlayNative1()
    {
        if (!native1Block)
        {
            jo.Call("PlayNative1");
        }
    }

    public void OnNative1Played()
    {
        switchNative1Start = false;
    }

    public void OnNative1Closed()
    {
        switchNative1Start = true;
        switchNative1Timer = Time.time;
        native1Block = true;
    }

    /// <summary>
    /// Only the latest callback is kept, and OnRewardVideoPlayed invokes it.
    /// </summary>
    public void PlayRewardVideo(System.Action onAdPlayed)
    {
        this.onAdPlayed = onAdPlayed;
        jo.Call("PlayRewardVideo");
    }

    public void OnRewardVideoPlayed()
    {
        onAdPlayed();
    }

    public void MoreGames()
    {
        jo.Call("MoreGames");
    }

}
