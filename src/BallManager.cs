/*
 * Handles the player ball's collisions and the end of each level. A fatal hit leads to a game-over
 * panel, and LevelPassed shows the complete panel, updates saved rewards and picks the next level.
 * Progress is kept in PlayerPrefs, with LvlNum as the index into the menu manager's Levels array,
 * and play state is shared through the MenuMangarer_ColorBlocks static. Each panel button starts a
 * coroutine that restores time settings where needed and reloads the ColorBlockBump scene.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class BallManager : MonoBehaviour
{
    [HideInInspector]
    public int bonus_score = 0;

    public AudioSource lose_snd;
    public AudioSource bgm;

    public GameObject restartPanel;
    public GameObject StageComplete;

    public Button reset_btn;
    public Button Complete_btn;

    public Animator FlashScreen;

    public Text Complete_coin;
    public Text Complete_key;

    public Text Stage_complete_panel_no;
    public Text Stage_restart_panel_no;

    Rigidbody playerrb;
    /// <summary>
    /// Set in Start so other scripts, such as Detect_Ball_Coins, can reach this ball.
    /// </summary>
    public static BallManager BallManagerClass;

    public bool IstageCompleted;



    // Start is called before the first frame update
    void Start()
    {
        bgm.Play();

        // The panels and texts are found by name when the scene starts, so these objects must be
        // active at that point.
        restartPanel = GameObject.Find("RestartPanel");
        reset_btn = GameObject.Find("Play Again").GetComponent<Button>();
        reset_btn.onClick.AddListener(RestartButton);

        StageComplete = GameObject.Find("CompletePanel");
        Complete_btn = GameObject.Find("Next Stage btn").GetComponent<Button>();
        Complete_btn.onClick.AddListener(NextlevelButton);
        Complete_key = GameObject.Find("complete_key_no").GetComponent<Text>();
        Complete_coin = GameObject.Find("complete_coin_no").GetComponent<Text>();

        Stage_complete_panel_no= GameObject.Find("Stage_complete_panel_no").GetComponent<Text>();
        Stage_restart_panel_no = GameObject.Find("Stage_Lost_panel_no").GetComponent<Text>();

        playerrb = GetComponent<Rigidbody>();

        BallManagerClass = this;

        IstageCompleted = false;
    }

    void OnCollisionEnter(Collision other)
    {
        // A hit ends the run only during play, and only against colliders that don't share the
        // ball's tag and aren't tagged road, coin or wall.
        if (MenuMangarer_ColorBlocks.MenuMangarer_ColorBlocksCls.GameStateOn && !other.collider.CompareTag(transform.tag) && !other.collider.CompareTag("road") && !other.collider.CompareTag("coin") && !other.collider.CompareTag("wall"))
        {
            if (other.collider.CompareTag("trap"))
            {
                // A trap only has its collider turned off, and the ball itself stays intact.
                other.collider.enabled = false;
            }
            else
            {
                // Otherwise the ball freezes and hides, and child 0 is enabled and detached so it
                // stays in the scene on its own.
                playerrb.isKinematic = true;
                transform.GetComponent<Renderer>().enabled = false;
                transform.GetComponent<SphereCollider>().enabled = false;
                transform.GetChild(0).gameObject.SetActive(true);
                transform.GetChild(0).parent = null;
            }

            // Every child after child 0 must carry a ParticleSystem, or Stop throws on null. Once
            // child 0 is detached, they start at index 0.
            for (int i = other.collider.CompareTag("trap") ? 1 : 0; i < transform.childCount; i++)
            {
                transform.GetChild(i).GetComponent<ParticleSystem>().Stop();
            }

            MenuMangarer_ColorBlocks.MenuMangarer_ColorBlocksCls.GameStateOn = false;
            MenuMangarer_ColorBlocks.MenuMangarer_ColorBlocksCls.Speed = 1f;


            StartCoroutine(GameOver());
        }
    }

    public void LevelPassed()
    {
        IstageCompleted = MenuMangarer_ColorBlocks.MenuMangarer_ColorBlocksCls.progessoff = true;
        MenuMangarer_ColorBlocks.MenuMangarer_ColorBlocksCls.Speed = 3f;
        MenuMangarer_ColorBlocks.MenuMangarer_ColorBlocksCls.Celebration.Play();
        MenuMangarer_ColorBlocks.MenuMangarer_ColorBlocksCls.GameStateOn = false;

        // A bonus level shows only the coins collected and the panel's fourth child, and awards no
        // stage number, score or key.
        if (MenuMangarer_ColorBlocks.MenuMangarer_ColorBlocksCls.Levels[PlayerPrefs.GetInt("LvlNum")].name == "BonusLevel")
        {
            Stage_complete_panel_no.text = "";
            Complete_coin.text = bonus_score.ToString();
            StageComplete.transform.GetChild(3).GetComponent<CanvasGroup>().alpha = 1;
            StageComplete.transform.GetChild(3).GetComponent<CanvasGroup>().blocksRaycasts = true;
        }

        if (MenuMangarer_ColorBlocks.MenuMangarer_ColorBlocksCls.Levels[PlayerPrefs.GetInt("LvlNum")].name != "BonusLevel")
        {

            if (MenuMangarer_ColorBlocks.MenuMangarer_ColorBlocksCls.Levels.Length > PlayerPrefs.GetInt("LvlNum"))

            {
                // lvlIndx is a separate counter that only non-bonus passes advance.
                PlayerPrefs.SetInt("lvlIndx", PlayerPrefs.GetInt("lvlIndx") + 1);
            }

            // The label shows the one-based number of the level just passed: LvlNum 2 gives 3.
            Stage_complete_panel_no.text = "关卡 " + (PlayerPrefs.GetInt("LvlNum") + 1);




            PlayerPrefs.SetInt("score", PlayerPrefs.GetInt("score") + 50);

            Complete_coin.text = "+50";


            // Keys are capped at 3, so a pass made with 3 keys leaves the count unchanged.
            if (PlayerPrefs.GetInt("keyno") < 3)
            {
                PlayerPrefs.SetInt("keyno", PlayerPrefs.GetInt("keyno") + 1);
            }

            Complete_key.text = PlayerPrefs.GetInt("keyno").ToString();
        }


        // From here on LvlNum points at the next level. For example, 2 becomes 3, and if Levels
        // has only 3 entries, both bounds checks below fail.
        PlayerPrefs.SetInt("LvlNum", PlayerPrefs.GetInt("LvlNum") + 1);

        if (MenuMangarer_ColorBlocks.MenuMangarer_ColorBlocksCls.Levels.Length > PlayerPrefs.GetInt("LvlNum"))
        {
            if (MenuMangarer_ColorBlocks.MenuMangarer_ColorBlocksCls.Levels[PlayerPrefs.GetInt("LvlNum")].name == "BonusLevel")
            {
                StageComplete.transform.GetChild(2).gameObject.SetActive(false);
            }
        }
        StageComplete.GetComponent<CanvasGroup>().alpha = 1;
        StageComplete.GetComponent<CanvasGroup>().blocksRaycasts = true;

        if (MenuMangarer_ColorBlocks.MenuMangarer_ColorBlocksCls.Levels.Length > PlayerPrefs.GetInt("LvlNum"))
        {
            if (MenuMangarer_ColorBlocks.MenuMangarer_ColorBlocksCls.Levels[PlayerPrefs.GetInt("LvlNum")].name != "BonusLevel")
            {
                Time.timeScale = 0.3f;
                // Scaling the physics step with the time scale keeps the same number of steps per
                // real second: 0.02 × 0.3 gives 0.006 s.
                Time.fixedDeltaTime = 0.02f * Time.timeScale;
            }
                    }

        SingletonMonoBehaviour<AdManager>.Get().PlayNative1();
    }

    public void NextlevelButton()
    {

        StageComplete.GetComponent<CanvasGroup>().alpha = 0;
        StageComplete.GetComponent<CanvasGroup>().blocksRaycasts = false;
        StartCoroutine(GotoNextLevel());

        if (MenuMangarer_ColorBlocks.MenuMangarer_ColorBlocksCls.Levels.Length > PlayerPrefs.GetInt("LvlNum"))
        {
            // The next level's name is stored before the reload, since LvlNum already points past
            // the level just played.
            PlayerPrefs.SetString("NxtLvl", MenuMangarer_ColorBlocks.MenuMangarer_ColorBlocksCls.Levels[PlayerPrefs.GetInt("LvlNum")].name);
        }

    }

    IEnumerator GotoNextLevel()
    {
        // Time settings persist across scene loads, so normal speed is restored before the next
        // scene loads.
        Time.timeScale = 1f;
        Time.fixedDeltaTime = 0.02f;
        yield return new WaitForSecondsRealtime(1f);
        SceneManager.LoadScene("Scenes/ColorBlockBump");
    }

    IEnumerator GameOver()
    {
        // Sound and vibration play when their prefs are 0, which is also what GetInt returns for
        // an unset key.
        if (PlayerPrefs.GetInt("snd") == 0)
        {
            lose_snd.Play();
        }

        if (PlayerPrefs.GetInt("vib") == 0)
        {
            Handheld.Vibrate();
        }

        CameraShake.CameraShakecs.allow_to_shake();
        FlashScreen.Play("Flash Screen");
        Time.timeScale = 0.3f;
        Time.fixedDeltaTime = 0.02f * Time.timeScale;
        // A realtime wait lasts one real second, whereas a scaled wait at 0.3 would take about 3.3
        // seconds.
        yield return new WaitForSecondsRealtime(1f);
        Time.timeScale = 1f;
        Time.fixedDeltaTime = 0.02f;

        MenuMangarer_ColorBlocks.MenuMangarer_ColorBlocksCls.GameStateOn = false;

        restartPanel.GetComponent<CanvasGroup>().alpha = 1;
        restartPanel.GetComponent<CanvasGroup>().blocksRaycasts = true;
        // The lost panel shows the one-based number of the current level, which a failure does not
        // advance.
        Stage_restart_panel_no.text = "关卡 " + (PlayerPrefs.GetInt("LvlNum") + 1);

        SingletonMonoBehaviour<AdManager>.Get().PlayNative1();
    }

    public void RestartButton()
    {
        restartPanel.GetComponent<CanvasGroup>().alpha = 0;
        restartPanel.GetComponent<CanvasGroup>().blocksRaycasts = false;

        StartCoroutine(RestartTheGame());
        // Replaces any level name that NextlevelButton stored in NxtLvl before the reload.
        PlayerPrefs.SetString("NxtLvl", "");
    }

    public void RestartButton_for_RewardedVideo()
    {
        restartPanel.GetComponent<CanvasGroup>().alpha = 0;
        restartPanel.GetComponent<CanvasGroup>().blocksRaycasts = false;
        StartCoroutine(RestartTheGame_rewardedvideo());
        PlayerPrefs.SetString("NxtLvl", "");
    }

    IEnumerator RestartTheGame_rewardedvideo()
    {
        Time.timeScale = 1f;
        Time.fixedDeltaTime = 0.02f;

        // Unlike RestartButton, this path steps LvlNum back by one before reloading, for example
        // from 4 to 3.
        PlayerPrefs.SetInt("LvlNum", PlayerPrefs.GetInt("LvlNum") - 1);
        yield return new WaitForSecondsRealtime(0.5f);
        SceneManager.LoadScene("Scenes/ColorBlockBump");
    }
    IEnumerator RestartTheGame()
    {
        yield return new WaitForSecondsRealtime(0.5f);
        SceneManager.LoadScene("Scenes/ColorBlockBump");
    }

}
