using System.Linq;
using UnityEngine;
using Xunit;

public class AndroidTests
{
    /// <summary>
    /// How many times that call stands in the activity's log.
    /// </summary>
    static int Count(string call) => Activity.Calls.Count(c => c == call);

    [Fact]
    public void Ad_manager_requests_banners_and_native_ads_on_time()
    {
        Game.Launch();
        // The first banner is due 1.5 s after launch: none at 1.4 s, one at 1.6 s, and no second
        // one while it stays open.
        Host.Wait(1.4f);
        Assert.Equal(0, Count("PlayBanner"));
        Host.Wait(0.2f);
        Assert.Equal(1, Count("PlayBanner"));
        Host.Wait(20);
        Assert.Equal(1, Count("PlayBanner"));
        Host.Run("send AdManager OnBannerClosed");
        // Once closed, the next banner waits 15 s: none at 14.9 s, the second at 15.1 s.
        Host.Wait(14.9f);
        Assert.Equal(1, Count("PlayBanner"));
        Host.Wait(0.2f);
        Assert.Equal(2, Count("PlayBanner"));

        var ads = AdManager.Get();
        Host.Run("send AdManager OnNative1Closed");
        ads.PlayNative1();
        // A closed native ad holds back the next request for 10 s, so both calls made before then
        // are dropped.
        Host.Wait(9.9f);
        ads.PlayNative1();
        Assert.Equal(0, Count("PlayNative1"));
        Host.Wait(0.2f);
        ads.PlayNative1();
        Assert.Equal(1, Count("PlayNative1"));

        bool played = false;
        ads.PlayRewardVideo(() => played = true);
        Assert.False(played);
        Host.Wait(0.05f);
        Assert.True(played);
        ads.MoreGames();
        Assert.Contains("MoreGames", Activity.Calls);
        Host.Run("key Backspace");
        Assert.True(PlayerLoop.quit);
    }

    [Fact]
    public void Android_interface_forwards_to_the_activity()
    {
        Game.Open(null);
        Assert.False(AndroidInterface.contactUsControl);
        Activity.ContactUs = true;
        var android = AndroidInterface.Get();
        android.ContactUsControl();
        Assert.True(AndroidInterface.contactUsControl);
        android.GameStart();
        android.GameFinish();
        android.PlayBanner();
        android.PlayNative();
        bool played = false;
        android.PlayAd(() => played = true);
        PlayerLoop.Frame();
        Assert.True(played);
        android.Quit();
        Assert.Equal(new[] { "ContactUsControl", "LoadAd", "ContactUsControl", "GameStart", "GameFinish", "PlayBanner", "PlayNative", "PlayAd", "Quit" }, Activity.Calls.ToArray());
        Assert.True(PlayerLoop.quit);
    }
}
