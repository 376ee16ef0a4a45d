/*
 * Forwards game events and ad requests to methods on the current Android activity, and quits
 * through it on Escape or Backspace. Awake reads the contact-us flag and asks the activity to load
 * ads straight away.
 */
using UnityEngine;

public class AndroidInterface : SingletonMonoBehaviour<AndroidInterface>
{
    AndroidJavaClass jc;
    AndroidJavaObject jo;

    System.Action onAdPlayed;
    public static bool contactUsControl = false;

    protected override void Awake()
    {
        base.Awake();

        jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        jo = jc.GetStatic<AndroidJavaObject>("currentActivity");

        DontDestroyOnLoad(gameObject);

        // The flag comes from a Java call returning bool and is kept in a static field, so other
        // code can read it without this instance.
        ContactUsControl();
        LoadAd();
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Backspace) || Input.GetKeyDown(KeyCode.Escape))
        {
            Quit();
        }
    }

    public void LoadAd()
    {
        jo.Call("LoadAd");
    }

    public void GameStart()
    {
        jo.Call("GameStart");
    }

    public void GameFinish()
    {
        jo.Call("GameFinish");
    }

    public void Quit()
    {
        jo.Call("Quit");
    }

    public void PlayBanner()
    {
        jo.Call("PlayBanner");
    }

    public void PlayNative()
    {
        jo.Call("PlayNative");
    }

    /// <summary>
    /// Only the latest callback is kept, and OnAdPlayed invokes it.
    /// </summary>
    public void PlayAd(System.Action onAdPlayed)
    {
        this.onAdPlayed = onAdPlayed;
        jo.Call("PlayAd");
    }

    public void OnAdPlayed()
    {
        onAdPlayed();
    }

    public void ContactUsControl()
    {
        contactUsControl = jo.Call<bool>("ContactUsControl");
    }
}
