/*
 * Sets up and runs one level of a block-running game and its menus, storing progress, score,
 * colours and settings in PlayerPrefs. Start picks the saved level, looks up scene objects,
 * applies persisted colours and skins, advances the colour indices, and fixes the starting
 * distance to the finish line. Update fills the progress bar from that distance and, once
 * StartTheGame sets GameStateOn, moves the level and eases the camera. It also opens a chest when
 * one is clicked. Public methods serve as UI callbacks for panels, skin purchases, score counting
 * and the sound and vibration toggles.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using UnityEngine.Serialization;
using UnityEngine.UI;
using TMPro;


public class MenuMangarer_ColorBlocks : MonoBehaviour
{
    /// <summary>
    /// Static handle to the running instance. It is assigned in Start, so other scripts can only
    /// use it after this component's Start has run.
    /// </summary>
    public static MenuMangarer_ColorBlocks MenuMangarer_ColorBlocksCls;
    /// <summary>
    /// Property id for the emission colour, looked up once. Every material tint below sets it to
    /// the same value as the base colour, so blocks glow in their own colour.
    /// </summary>
    private static readonly int EmissionColor = Shader.PropertyToID("_EmissionColor");

    #region // // // Declarations // // // // // // // // // // // // // // // // // // //

    [Header("Particles")] [FormerlySerializedAs("Celeberation")]
    public ParticleSystem Celebration;

    [Space]
    [Header("UI")]
    public GameObject[] UiElemets;
    public Slider ProgressMeter;
    [Space]
    public Transform FinishLine;
    [Space]
    public Transform Player;
    /// <summary>
    /// GameStateOn gates the level movement and camera easing in Update, and StartTheGame sets it.
    /// progessoff stops the progress bar from updating.
    /// </summary>
    public bool GameStateOn, progessoff;
    /// <summary>
    /// Distance from player to finish line, measured once in Start. It is the denominator for the
    /// progress ratio in Update.
    /// </summary>
    float dis;
    /// <summary>
    /// Count shown by CountScore, which decrements it to -1 as it runs.
    /// </summary>
    public int ScoreToCount;
    [Range(0f, 10f)]
    public float Speed;
    public Transform[] Levels;
    public Text Score_txt, ShopPanel_Score_txt, KeyNumber_txt;
    public TextMesh Chest_score_txt, Chest_keynumber_txt;
    public GameObject Coins;
    public Renderer Space;
    public Texture[] RoadSkins;
    private Animator[] ChestBoxAnim;

    public Animator[] Snd_vib_btn;
    public Animator ChestBoxPanel;
    public Renderer[] RoadElements;
    public GameObject tips;

    [Header("Color Section")]
    public Color[] RoadColor;
    public Color[] WallColor;
    public Color[] PlayerColor;
    public Color[] AgainstBlockColor;
    private GameObject[] SkinsObj;
    public Gradient tail;
    private Camera MainCam;
    private Transform CameraRotation;
    public AudioSource bgm;
    /// <summary>
    /// Level children whose tag differs from the player's (layers 11 or 12), tinted with
    /// AgainstBlockColor.
    /// </summary>
    private List<GameObject> againstcoloredblocks = new List<GameObject>();
    /// <summary>
    /// Level children sharing the player's tag on layer 12, tinted with PlayerColor.
    /// </summary>
    private List<GameObject> coloredblocks = new List<GameObject>();
    #endregion

    #region // // // up and update // // // // // // // // // // // // // // // // // // //
    /// <summary>
    /// Order matters here: the level index is validated before any Levels lookup, and colour
    /// indices are read before they are advanced for the next run.
    /// </summary>
    void Start()
    {
        MenuMangarer_ColorBlocksCls = this;


        MainCam = Camera.main;
        // The camera's target rotation is taken from the object tagged "Finish", and Update lerps
        // toward it.
        CameraRotation = GameObject.FindWithTag("Finish").transform;

        #region starting space scene
        Space = GameObject.FindWithTag("Space").GetComponent<Renderer>();
        #endregion

        #region // Controle levels spawn
        // A saved level index past the end of Levels wraps to 0. For example, with 3 levels and
        // LvlNum 3, level 0 is activated and saved.
        if (Levels.Length > PlayerPrefs.GetInt("LvlNum"))
        {
            Levels[PlayerPrefs.GetInt("LvlNum")].gameObject.SetActive(true);
        }
        else
        {
            PlayerPrefs.SetInt("LvlNum", 0);
            Levels[PlayerPrefs.GetInt("LvlNum")].gameObject.SetActive(true);
        }
        #endregion

        #region chest Box
        ChestBoxPanel = GameObject.Find("ChestBox Panel").GetComponent<Animator>();
        // Exactly 11 chest animators are fetched, named Chest_0 to Chest_10. GameObject.Find only
        // sees active objects, so every chest must be active when Start runs.
        ChestBoxAnim = new Animator[11];
        for (int i = 0; i < ChestBoxAnim.Length; i++)
        {
            ChestBoxAnim[i] = GameObject.Find("Chest_" + i).GetComponent<Animator>();
        }
        
        // The chest panel opens automatically once 3 keys are held, except on the bonus level. It
        // hides UiElemets[0] while open.
        if (PlayerPrefs.GetInt("keyno") == 3 && Levels[PlayerPrefs.GetInt("LvlNum")].name != "BonusLevel")
        {
            ChestBoxPanel.Play("Chest Panel_open");
            UiElemets[0].SetActive(false);
        }
        #endregion

        #region chest Box & Settings Btn
        #region // Controle sound and vibration images in Settings
        if (PlayerPrefs.GetInt("snd") == 1)
            Snd_vib_btn[0].Play("On_scrollBtn");
        else
            Snd_vib_btn[0].Play("On_scrollBtn_off");
        // A stored snd of 1 means muted. sound() keeps the same meaning when it toggles.
        bgm.mute = PlayerPrefs.GetInt("snd") == 1;

        if (PlayerPrefs.GetInt("vib") == 1)
            Snd_vib_btn[1].Play("On_scrollBtn");
        else
            Snd_vib_btn[1].Play("On_scrollBtn_off");
        #endregion

        #region // Control and update the player's score
        // The saved score is copied into all three score labels, so they start in sync.
        Chest_score_txt.text = ShopPanel_Score_txt.text = Score_txt.text = PlayerPrefs.GetInt("score").ToString();
        Chest_keynumber_txt.text = KeyNumber_txt.text = PlayerPrefs.GetInt("keyno").ToString();
        #endregion

        #region // update level number in UI
        // Levels are stored zero-based and shown one-based, so LvlNum 0 displays as 1.
        UiElemets[3].GetComponent<Text>().text = (PlayerPrefs.GetInt("LvlNum") + 1).ToString();
        #endregion

        #region // Controle Finish Line
        FinishLine = GameObject.Find("FinishLine").transform;
        Celebration
        = GameObject.Find("Celebration").GetComponent<ParticleSystem>();
        Celebration.transform.position = FinishLine.transform.position;
        #endregion

        #region // update level number in Road
        RoadElements[0] = GameObject.FindWithTag("road").GetComponent<Renderer>();
            // Writes the one-based level number, after a fixed label prefix, into a TextMeshPro
            // found at child 0's third child of the road.
            RoadElements[0].transform.GetChild(0).GetChild(2).GetComponent<TextMeshPro>().text = "关卡 " + (PlayerPrefs.GetInt("LvlNum") + 1);
            #endregion

        #region Controle Scenario color

        if (Levels[PlayerPrefs.GetInt("LvlNum")].name != "BonusLevel")
        {
            // Colours for this run use the saved indices, and the indices are advanced afterwards
            // for the next level. RoadColor and WallColor are indexed directly, so both need at
            // least 6 entries.
            RoadElements[0].material.color = RoadColor[PlayerPrefs.GetInt("roadColor")];
            RoadElements[1].material.color = WallColor[PlayerPrefs.GetInt("WallColor")];
            RoadElements[2].material.color = WallColor[PlayerPrefs.GetInt("WallColor")];

            RoadElements[1].material.SetColor(EmissionColor, WallColor[PlayerPrefs.GetInt("WallColor")]);
            RoadElements[2].material.SetColor(EmissionColor, WallColor[PlayerPrefs.GetInt("WallColor")]);


            #region update Road Color

            // roadColor and WallColor step together through 0 to 5 and then wrap. For example,
            // with a saved value of 5, this run uses index 5 and the next run uses 0.
            if (PlayerPrefs.GetInt("roadColor") < 5)
            {
                PlayerPrefs.SetInt("roadColor", PlayerPrefs.GetInt("roadColor") + 1);
                PlayerPrefs.SetInt("WallColor", PlayerPrefs.GetInt("WallColor") + 1);
            }
            else
            {
                PlayerPrefs.SetInt("roadColor", 0);
                PlayerPrefs.SetInt("WallColor", 0);
            }
        }
            #endregion
        else
        {
            // The bonus level ignores the colour tables. It uses fixed dark greys and does not
            // advance the colour indices.
            RoadElements[0].material.color = new Color(0.13f, 0.15f, 0.13f);
            RoadElements[1].material.color = new Color(0.25f, 0.27f, 0.25f);
            RoadElements[2].material.color = new Color(0.25f, 0.27f, 0.25f);

            RoadElements[1].material.SetColor(EmissionColor, new Color(0.25f, 0.27f, 0.25f));
            RoadElements[2].material.SetColor(EmissionColor, new Color(0.25f, 0.27f, 0.25f));

            // Starts at child 1, so child 0 (which holds the tail renderers tinted below) is
            // skipped, and every later child must have a ParticleSystem.
            for (int j = 1; j < Player.transform.childCount; j++)
            {
                ParticleSystem.MainModule ps = Player.transform.GetChild(j).GetComponent<ParticleSystem>().main;
                ps.startColor = tail;
            }
        }
        #endregion


        #region Controle Background block's Colors
        // Sorts the current level's direct children into the two tint lists by tag and layer.
        // Deeper descendants are not examined.
        for (int i = 0; i < Levels[PlayerPrefs.GetInt("LvlNum")].transform.childCount; i++)
        {
            #region // Let's Set Aganist Player Blocks
            if (!Levels[PlayerPrefs.GetInt("LvlNum")].transform.GetChild(i).CompareTag(Player.tag)
                && Levels[PlayerPrefs.GetInt("LvlNum")].transform.GetChild(i).gameObject.layer == 12) // if not the same tag as Player
            {
                againstcoloredblocks.Add(Levels[PlayerPrefs.GetInt("LvlNum")].transform.GetChild(i).gameObject);

            }
            if (!Levels[PlayerPrefs.GetInt("LvlNum")].transform.GetChild(i).CompareTag(Player.tag)
                && Levels[PlayerPrefs.GetInt("LvlNum")].transform.GetChild(i).gameObject.layer == 11) // if not the same tag as Player
            {
                againstcoloredblocks.Add(Levels[PlayerPrefs.GetInt("LvlNum")].transform.GetChild(i).gameObject);

            }
            #endregion

            #region // Let's Set the Same Color Player Blocks
            if (Levels[PlayerPrefs.GetInt("LvlNum")].transform.GetChild(i).CompareTag(Player.tag)
                && Levels[PlayerPrefs.GetInt("LvlNum")].transform.GetChild(i).gameObject.layer == 12) // if the same tag as Player
            {
                coloredblocks.Add(Levels[PlayerPrefs.GetInt("LvlNum")].transform.GetChild(i).gameObject);
            }
            #endregion
        }
        #region Controle Update Blocks' color in each level

        // The block colour indices advance only when the saved NxtLvl name matches this level.
        // They are applied after the step: for example, with againstB 2 and a match, blocks get
        // AgainstBlockColor[3]. Index 5 wraps to 0.
        if (PlayerPrefs.GetString("NxtLvl") == Levels[PlayerPrefs.GetInt("LvlNum")].name)
        {
            if (PlayerPrefs.GetInt("againstB") < 5)
            {
                PlayerPrefs.SetInt("againstB", PlayerPrefs.GetInt("againstB") + 1);
                PlayerPrefs.SetInt("coloredB", PlayerPrefs.GetInt("coloredB") + 1);
            }
            else
            {
                PlayerPrefs.SetInt("againstB", 0);
                PlayerPrefs.SetInt("coloredB", 0);
            }
           
        }
        #endregion

        // GetComponent<Renderer>().material gives each block its own material instance, so tinting
        // one block does not change shared assets.
        foreach (GameObject item in againstcoloredblocks)
        {
            item.GetComponent<Renderer>().material.color = AgainstBlockColor[PlayerPrefs.GetInt("againstB")];
            item.GetComponent<Renderer>().material.SetColor(EmissionColor, AgainstBlockColor[PlayerPrefs.GetInt("againstB")]);

        }
        foreach (GameObject item in coloredblocks)
        {
            item.GetComponent<Renderer>().material.color = PlayerColor[PlayerPrefs.GetInt("coloredB")];
            item.GetComponent<Renderer>().material.SetColor(EmissionColor, PlayerColor[PlayerPrefs.GetInt("coloredB")]);

        }


        #endregion

        #region Controle Player's Color
        // The player uses the same PlayerColor index as its matching blocks on normal levels and a
        // fixed gold on the bonus level.
        if (Levels[PlayerPrefs.GetInt("LvlNum")].name != "BonusLevel")
        {
            Player.GetComponent<Renderer>().material.color = PlayerColor[PlayerPrefs.GetInt("coloredB")];
            Player.GetComponent<Renderer>().material.SetColor(EmissionColor, PlayerColor[PlayerPrefs.GetInt("coloredB")]);
        }
        else
        {
            Player.GetComponent<Renderer>().material.color = new Color(0.91f, 0.73f, 0.16f);
            Player.GetComponent<Renderer>().material.SetColor(EmissionColor, new Color(0.91f, 0.73f, 0.16f));
        }
        #endregion

        #region Controle Color of Progress meter
        // The progress bar fill takes the player's final colour, so it must run after the player
        // colour is set.
        ProgressMeter.transform.GetChild(1).GetChild(0).GetComponent<Image>().color = Player.GetComponent<Renderer>().material.color;
        #endregion

        #region Controle Space Color
        // The background uses PlayerColor even on the bonus level, where the player itself is
        // gold.
        Space.material.color = PlayerColor[PlayerPrefs.GetInt("coloredB")];
        #endregion

        #region Controle Player's tail Color
        // Tail segments are the children of the player's first child. Each gets the player's
        // current colour as both base and emission.
        for ( int i= 0; i < Player.transform.GetChild(0).childCount; i++)
        {
            Player.transform.GetChild(0).GetChild(i).GetComponent<Renderer>().material.color = Player.GetComponent<Renderer>().material.color;
            Player.transform.GetChild(0).GetChild(i).GetComponent<Renderer>().material.SetColor(EmissionColor, Player.GetComponent<Renderer>().material.color);
        }
        
        #endregion

        #endregion

        #region Controle Path progress distance
        // The starting distance must be captured here, before any movement, for the progress ratio
        // to begin at 0.
        dis = CalculateDistance();
        #endregion

        #region Settings
        if (Levels[PlayerPrefs.GetInt("LvlNum")].name == "BonusLevel")
        {
            Speed = 2.5f;
        }
        else
        {
            Speed = 5;
        }
        #endregion

        // Reapplies a previously selected road skin on top of the colours set above.
        LockAndUnlockSkins();
    }

    void Update()
    {
        if (!progessoff)
        {
            // Progress is the fraction of the starting distance already covered. For example, with
            // dis 100 and 25 left, the value is 0.75.
            ProgressMeter.value = 1 - (CalculateDistance() / dis);
        }

        if (GameStateOn)
        {
            // The level is moved toward the player rather than the player moving. Speed is 5, or
            // 2.5 on the bonus level, in units per second.
            Levels[PlayerPrefs.GetInt("LvlNum")].Translate(Levels[PlayerPrefs.GetInt("LvlNum")].forward * Speed * Time.deltaTime);

            // Eases the camera toward height 18.5 and z -4, keeping its x. Rotation eases toward
            // the Finish-tagged object at a rate scaled by Speed.
            MainCam.transform.position = Vector3.Lerp(MainCam.transform.position, new Vector3(MainCam.transform.position.x, 18.5f, -4), Time.deltaTime * 5);
            MainCam.transform.rotation = Quaternion.Lerp(MainCam.transform.rotation, CameraRotation.rotation, Time.deltaTime * Speed);
        }
        #region  Controling chest box
        
        // Runs every frame while the button is held, whether or not the game has started. It casts
        // from the pointer and reacts only to colliders tagged "frame".
        if (Input.GetMouseButton(0) && Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out RaycastHit Hit))
        {
            if (Hit.collider == null) return;

            if (Hit.collider.CompareTag("frame"))
            {
                // Each frame name maps to the chest animator and animation with the matching
                // number.
                switch(Hit.collider.name)
                {
                    case "Chest_Frame":
                        ChestBoxAnim[0].Play("chest_0");
                        break;
                    case "Chest_Frame_1":
                        ChestBoxAnim[1].Play("chest_1");
                        break;
                    case "Chest_Frame_2":
                        ChestBoxAnim[2].Play("chest_2");
                        break;
                    case "Chest_Frame_3":
                        ChestBoxAnim[3].Play("chest_3");
                        break;
                    case "Chest_Frame_4":
                        ChestBoxAnim[4].Play("chest_4");
                        break;
                    case "Chest_Frame_5":
                        ChestBoxAnim[5].Play("chest_5");
                        break;
                    case "Chest_Frame_6":
                        ChestBoxAnim[6].Play("chest_6");
                        break;
                    case "Chest_Frame_7":
                        ChestBoxAnim[7].Play("chest_7");
                        break;
                    case "Chest_Frame_8":
                        ChestBoxAnim[8].Play("chest_8");
                        break;
                    case "Chest_Frame_9":
                        ChestBoxAnim[9].Play("chest_9");
                        break;
                    case "Chest_Frame_10":
                        ChestBoxAnim[10].Play("chest_10");
                        break;
                    case "Chest_Frame_11":
                        ChestBoxAnim[11].Play("chest_11");
                        break;
                }
                // After any frame is hit, every active frame's collider is disabled. Only one
                // chest can therefore be opened per panel.
                var Frames = GameObject.FindGameObjectsWithTag("frame");
                foreach (var frame in Frames)
                {
                    frame.GetComponent<BoxCollider>().enabled = false;
                }
            }
           


        }
        #endregion

    }
    #endregion

    #region //➡️ open and close effect  ///////////////////////////
    public void Chest_Panel_open_close()
    {
        ChestBoxPanel.Play("Chest Panel_open_close");
    }
    public void SettingsPanel()
    {
        // Opening a panel makes the main menu button non-interactable and hides its three visual
        // children. The matching Close method restores them in the same way.
        UiElemets[1].GetComponent<Animator>().Play("settings_Panel");

        UiElemets[0].GetComponent<Button>().interactable = false;
        UiElemets[0].transform.GetChild(1).gameObject.SetActive(false);
        UiElemets[0].transform.GetChild(2).gameObject.SetActive(false);
        UiElemets[0].transform.GetChild(0).GetComponent<Image>().enabled = false;
    }
    public void CloseSettingsPanel()
    {
        UiElemets[1].GetComponent<Animator>().Play("settings_Panel_close");
        UiElemets[0].GetComponent<Button>().interactable = true;
        UiElemets[0].transform.GetChild(0).GetComponent<Image>().enabled = true;
        UiElemets[0].transform.GetChild(1).gameObject.SetActive(true);
        UiElemets[0].transform.GetChild(2).gameObject.SetActive(true);
    }
    public void CustomizePanel()
    {
        UiElemets[2].GetComponent<Animator>().Play("ShopePanel");
        UiElemets[0].GetComponent<Button>().interactable = false;
        UiElemets[0].transform.GetChild(0).GetComponent<Image>().enabled = false;
        UiElemets[0].transform.GetChild(1).gameObject.SetActive(false);
        UiElemets[0].transform.GetChild(2).gameObject.SetActive(false);
    }
    public void CloseCustomizePanel()
    {
        UiElemets[2].GetComponent<Animator>().Play("ShopePanel_close");
        UiElemets[0].GetComponent<Button>().interactable = true;
        UiElemets[0].transform.GetChild(0).GetComponent<Image>().enabled = true;
        UiElemets[0].transform.GetChild(1).gameObject.SetActive(true);
        UiElemets[0].transform.GetChild(2).gameObject.SetActive(true);
    }
    #endregion

    #region //➡️ Lock and unlock a skins  ///////////////////////////

    /// <summary>
    /// Called from Start and after a first purchase. If SkinChosen is 1, it reapplies the saved
    /// road texture and enables the button at shop child 6; otherwise that button is disabled.
    /// </summary>
    public void LockAndUnlockSkins()
    {
        SkinsObj = GameObject.FindGameObjectsWithTag("skin");
        if (PlayerPrefs.GetInt("SkinChosen") == 1 )
        {
            RoadElements[0].material.SetTexture("_MainTex", RoadSkins[PlayerPrefs.GetInt("skin")]);
            UiElemets[2].transform.GetChild(6).GetComponent<Button>().interactable = true;
        }
        else
        {
            UiElemets[2].transform.GetChild(6).GetComponent<Button>().interactable = false;
        }
    }
    public void removeSkin()
    {
        PlayerPrefs.SetInt("SkinChosen", 0);
        // Clearing the main texture leaves the road showing only its material colour.
        RoadElements[0].material.mainTexture = null; // reset diffuse texture
    }

    #region skins
    /// <summary>
    /// The skin methods share one pattern, with prices 100, 150, 200, 300, 400 and 500. With enough
    /// score, the texture is applied and selected, and the price is deducted only the first time
    /// (skin_N still 0). For example, a score of 250 buying pattern_3 for the first time leaves 50.
    /// If the score is below the price, the tips panel opens instead, even for a skin already
    /// owned.
    /// </summary>
    public void pattern_1()
    {
        if (PlayerPrefs.GetInt("score") >= 100)
        {
            RoadElements[0].material.SetTexture("_MainTex", RoadSkins[0]);
            PlayerPrefs.SetInt("skin", 0);
            PlayerPrefs.SetInt("SkinChosen", 1);
            if (PlayerPrefs.GetInt("skin_0") == 0)
            {
                PlayerPrefs.SetInt("score", PlayerPrefs.GetInt("score") - 100);
                PlayerPrefs.SetInt("skin_0", 1);
                ShopPanel_Score_txt.text = Chest_score_txt.text = Score_txt.text = PlayerPrefs.GetInt("score").ToString();
                LockAndUnlockSkins();
            }
        }
        else
        {
            tips.SetActive(true);
        }
    }
    public void pattern_2()
    {
        if (PlayerPrefs.GetInt("score") >= 150)
        {
            RoadElements[0].material.SetTexture("_MainTex", RoadSkins[1]);
            PlayerPrefs.SetInt("skin", 1);
            PlayerPrefs.SetInt("SkinChosen", 1);
            if (PlayerPrefs.GetInt("skin_1") == 0)
            {
                PlayerPrefs.SetInt("score", PlayerPrefs.GetInt("score") - 150);
                PlayerPrefs.SetInt("skin_1", 1);
                ShopPanel_Score_txt.text = Chest_score_txt.text = Score_txt.text = PlayerPrefs.GetInt("score").ToString();
                LockAndUnlockSkins();
            }
        }
        else
        {
            tips.SetActive(true);
        }
    }
    public void pattern_3()
    {
        if (PlayerPrefs.GetInt("score") >= 200)
        {
            RoadElements[0].material.SetTexture("_MainTex", RoadSkins[2]);
            PlayerPrefs.SetInt("skin", 2);
            PlayerPrefs.SetInt("SkinChosen", 1);
            if (PlayerPrefs.GetInt("skin_2") == 0)
            {
                PlayerPrefs.SetInt("score", PlayerPrefs.GetInt("score") - 200);
                PlayerPrefs.SetInt("skin_2", 1);
                ShopPanel_Score_txt.text = Chest_score_txt.text = Score_txt.text = PlayerPrefs.GetInt("score").ToString();
                LockAndUnlockSkins();
            }
        }
        else
        {
            tips.SetActive(true);
        }
    }
    public void pattern_4()
    {
        if (PlayerPrefs.GetInt("score") >= 300)
        {
            RoadElements[0].material.SetTexture("_MainTex", RoadSkins[3]);
            PlayerPrefs.SetInt("skin", 3);
            PlayerPrefs.SetInt("SkinChosen", 1);
            if (PlayerPrefs.GetInt("skin_3") == 0)
            {
                PlayerPrefs.SetInt("score", PlayerPrefs.GetInt("score") - 300);
                PlayerPrefs.SetInt("skin_3", 1);
                ShopPanel_Score_txt.text = Chest_score_txt.text = Score_txt.text = PlayerPrefs.GetInt("score").ToString();
                LockAndUnlockSkins();
            }
        }
        else
        {
            tips.SetActive(true);
        }
    }
    public void pattern_5()
    {
        if (PlayerPrefs.GetInt("score") >= 400)
        {
            RoadElements[0].material.SetTexture("_MainTex", RoadSkins[4]);
            PlayerPrefs.SetInt("skin", 4);
            PlayerPrefs.SetInt("SkinChosen", 1);
            if (PlayerPrefs.GetInt("skin_4") == 0)
            {
                PlayerPrefs.SetInt("score", PlayerPrefs.GetInt("score") - 400);
                PlayerPrefs.SetInt("skin_4", 1);
                ShopPanel_Score_txt.text = Chest_score_txt.text = Score_txt.text = PlayerPrefs.GetInt("score").ToString();
                LockAndUnlockSkins();
            }
        }
        else
        {
            tips.SetActive(true);
        }
    }
    public void pattern_6()
    {
        if (PlayerPrefs.GetInt("score") >= 500)
        {
            RoadElements[0].material.SetTexture("_MainTex", RoadSkins[5]);
            PlayerPrefs.SetInt("skin", 5);
            PlayerPrefs.SetInt("SkinChosen", 1);
            if (PlayerPrefs.GetInt("skin_5") == 0)
            {
                PlayerPrefs.SetInt("score", PlayerPrefs.GetInt("score") - 500);
                PlayerPrefs.SetInt("skin_5", 1);
                ShopPanel_Score_txt.text = Chest_score_txt.text = Score_txt.text = PlayerPrefs.GetInt("score").ToString();
                LockAndUnlockSkins();
            }
        }
        else
        {
            tips.SetActive(true);
        }
    }
    #endregion
    #endregion
    #region//➡️ Increase Score  ///////////////////////////
    /// <summary>
    /// Waits one real second and starts IncreaseScore alongside. It then shows ScoreToCount
    /// counting down to 0, one step per 0.01 real seconds. For example, 3 shows 3, 2, 1, 0.
    /// Realtime waits keep running when timeScale is 0.
    /// </summary>
    public IEnumerator CountScore()
    {
        yield return new WaitForSecondsRealtime(1f);

        StartCoroutine(IncreaseScore());
        while (ScoreToCount >= 0)
        {
            Coins.transform.GetChild(0).GetComponent<Text>().text = ScoreToCount.ToString();
            ScoreToCount--;
            yield return new WaitForSecondsRealtime(0.01f);
        }
    }
    private IEnumerator IncreaseScore()
    {
        // Counts the chest score label up from the saved tempscore to the current score,
        // inclusive. For example, 40 to 43 shows 40, 41, 42, 43. The score is re-read on each
        // step, so a later change extends the count.
        int tempscore = PlayerPrefs.GetInt("tempscore");

        while (tempscore <= PlayerPrefs.GetInt("score"))
        {
            Chest_score_txt.text = tempscore.ToString();
            tempscore++;
            yield return new WaitForSecondsRealtime(0.01f);
        }
    }
    #endregion
    #region//➡️ Start the game  ///////////////////////////
    public void StartTheGame()
    {
        // Setting GameStateOn starts level movement and camera easing in Update. Player children 2
        // and 3 must hold particle systems.
        GameStateOn = true;
        UiElemets[0].SetActive(false);
        ProgressMeter.gameObject.SetActive(true);

        Player.transform.GetChild(2).GetComponent<ParticleSystem>().Play();
        Player.transform.GetChild(3).GetComponent<ParticleSystem>().Play();
    }
    #endregion
    #region//➡️Count path distance  ///////////////////////////
    /// <summary>
    /// Straight-line distance, not distance along the path. It is used both for the initial dis and
    /// for each frame's progress.
    /// </summary>
    float CalculateDistance()
    {
        return Vector3.Distance(FinishLine.position, Player.transform.position);
    }
    #endregion

    #region sound & vibration
    public void sound()
    {


        // Toggles snd, where 1 means muted. The animation shows the new state, and bgm.mute
        // follows it immediately.
        if (PlayerPrefs.GetInt("snd") == 0)
        {
            Snd_vib_btn[0].Play("On_scrollBtn");
            PlayerPrefs.SetInt("snd", 1);
            bgm.mute = true;

        }
        else
        {
            Snd_vib_btn[0].Play("On_scrollBtn_off");
            PlayerPrefs.SetInt("snd", 0);
            bgm.mute = false;


        }


    }

    public void vib()
    {

        // Only flips the stored flag and its button animation. Nothing shown here reads vib during
        // play.
        if (PlayerPrefs.GetInt("vib") == 0)
        {
            Snd_vib_btn[1].Play("On_scrollBtn");
            PlayerPrefs.SetInt("vib", 1);
        }
        else
        {
            Snd_vib_btn[1].Play("On_scrollBtn_off");
            PlayerPrefs.SetInt("vib", 0);
        }

    }

    #endregion

    public void Closetips()
    {
        tips.SetActive(false);
    }

}
