// Stand-in for the Unity Android player's Java side: the activity and the ad SDK behind it. Written
// for this project; it shows no ad, writes a line per call and answers as the Java side does, with
// UnitySendMessage on the next frame.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        public void Call(string methodName, params object[] args) => Activity.Handle(methodName);
        public T Call<T>(string methodName, params object[] args) => (T)Activity.Handle(methodName);
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        readonly string className;
        public AndroidJavaClass(string className) { this.className = className; }

        public T GetStatic<T>(string fieldName) =>
            className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity" ? (T)(object)Activity.current : default;
    }

    // Host: the activity's settings, and what it was asked.
    public static class Activity
    {
        internal static readonly AndroidJavaObject current = new AndroidJavaObject();
        static List<(string obj, string method, string arg)> messages = new List<(string, string, string)>();

        public static string Channel { get; set; }
        public static bool ContactUs { get; set; }
        public static List<string> Calls { get; } = new List<string>();

        internal static object Handle(string method)
        {
            Console.WriteLine("activity: " + method);
            Calls.Add(method);
            switch (method)
            {
                case "PlayBanner": UnitySendMessage("AdManager", "OnBannerPlayed", ""); break;
                case "PlayNative1": UnitySendMessage("AdManager", "OnNative1Played", ""); break;
                case "PlayRewardVideo": UnitySendMessage("AdManager", "OnRewardVideoPlayed", ""); break;
                case "PlayAd": UnitySendMessage("AndroidInterface", "OnAdPlayed", ""); break;
                case "ContactUsControl": return ContactUs;
                case "Quit": PlayerLoop.quit = true; break;
            }
            return null;
        }

        // Delivered at the start of the next frame, to the active object of that name.
        public static void UnitySendMessage(string obj, string method, string arg) => messages.Add((obj, method, arg));

        internal static void Deliver()
        {
            if (PlayerLoop.frameCount == 1 && Channel != null) messages.Insert(0, ("AdManager", "GetChannel", Channel));
            var now = messages;
            messages = new List<(string, string, string)>();
            foreach (var (obj, method, arg) in now) GameObject.Find(obj)?.SendMessage(method, arg);
        }

        internal static void Reset() { messages.Clear(); Calls.Clear(); Channel = null; ContactUs = false; }
    }
}
