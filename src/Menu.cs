/*
 * Sets up the menu's contact-us, privacy and more-games buttons from AdManager's CurrentChannel,
 * showing each one only for certain channel values. The privacy button opens a panel prefab from
 * Resources, and more-games forwards to the Android activity.
 */
using UnityEngine;
using UnityEngine.UI;

public class Menu : MonoBehaviour
{
    GameObject contactUs;
    GameObject privacyBtn;
    GameObject moregamesBtn;
  
    void Start()
    {
        contactUs = GameObject.Find("contactus");
        // Contact-us is hidden for one channel and shown for all others, including the default
        // ChannelType_Nothing.
        contactUs.SetActive(SingletonMonoBehaviour<AdManager>.Get().CurrentChannel != ChannelType.ChannelType_Mi);

        privacyBtn = GameObject.Find("privacybtn");
        privacyBtn.SetActive(SingletonMonoBehaviour<AdManager>.Get().CurrentChannel == ChannelType.ChannelType_Oppo || SingletonMonoBehaviour<AdManager>.Get().CurrentChannel == ChannelType.ChannelType_Vivo);
        privacyBtn.GetComponentInChildren<Button>().onClick.AddListener(()=>{Privacy();});

        moregamesBtn = GameObject.Find("moregamesbtn");
        moregamesBtn.SetActive(SingletonMonoBehaviour<AdManager>.Get().CurrentChannel == ChannelType.ChannelType_Oppo);
        moregamesBtn.GetComponentInChildren<Button>().onClick.AddListener(()=>{MoreGames();});
    }

    void Privacy()
    {
        Instantiate(Resources.Load("prefab_ui_privacypanel"));
    }

    void MoreGames()
    {
        SingletonMonoBehaviour<AdManager>.Get().MoreGames();
    }
}
