/*
 * Runs one level's UI, colors and saved progress, keeping level, score and high score in
 * PlayerPrefs. Start seeds the level counter on first run, finds scene objects by tag, shows the
 * start screen and colors the level from palettes picked by level number. GmeStrt reveals the
 * in-game UI and StartScore ticks the score; LevelCompleted or GameOvr stop the tick and update
 * the high score. After game over, the continue dialog reports back through the listener
 * callbacks, which either resume via LevCont or reload the scene via reStard.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;

/// <summary>
/// Start and Update also run in the editor, so ColorSet recolors shared materials outside play mode
/// too.
/// </summary>
[ExecuteInEditMode]
public class GameManager : MonoBehaviour, ContinueWapper.IContinueListener, AdMobManager.IRewardVideoResult
{
    public int MaxLevels = 1000;
    public Image Gradient, slCurrentLevel, slNextLevel, slBG, slFill;
    public Text slCurrentLevelTxt, slNextLevelTxt, ScoreText, LevelNoText, LevelNo;
    public Slider ProgSlider;
    public MeshRenderer Ball, Platform, FinishOBJ;
    public GameObject LevelComp, GameOver, GameStart, SpeedPart;
    public GameObject[] Gate, GateBase;
    /// <summary>
    /// PlayerScript reads both flags every frame: Playable spins the ball and moves the camera,
    /// while Comp disables steering and moves the ball forward on its own.
    /// </summary>
    [HideInInspector] public bool Playable, Comp;
    [Header("Changing Colors will be affected on all the levels")]
    public Color[] PlatformColor;
    public Color[] ObstaclesColor, GradientColor, BGColor;
    /// <summary>
    /// The current level's obstacle color, which MaterialOffsetScipt and MovingObsColor copy onto
    /// their materials every frame.
    /// </summary>
    [HideInInspector] public Color GateBs;
    void Start()
    {
        // GetInt returns 0 for a missing key, so on a fresh install Level starts at 1; ColorSet
        // needs Level of at least 1 because it indexes with pos - 1.
        if (PlayerPrefs.GetInt("GamePlayed") == 0)
        {
            PlayerPrefs.SetInt("Level", 1);
            PlayerPrefs.SetInt("GamePlayed", 1);
        }
        if (!Platform)
        {
            Platform = GameObject.FindGameObjectWithTag("Platform").GetComponent<MeshRenderer>();
        }
        if (!Ball)
        {
            Ball = GameObject.FindGameObjectWithTag("Player").GetComponent<MeshRenderer>();
        }
        if (!FinishOBJ)
        {
            FinishOBJ = GameObject.FindGameObjectWithTag("Finish").GetComponent<MeshRenderer>();
        }
        slCurrentLevelTxt.text = PlayerPrefs.GetInt("Level").ToString();
        slNextLevelTxt.text = (PlayerPrefs.GetInt("Level") + 1).ToString();
        ScoreText.text = PlayerPrefs.GetInt("TempScore").ToString();
        // The tag searches replace whatever arrays were set in the inspector.
        Gate = GameObject.FindGameObjectsWithTag("Gate");
        GateBase = GameObject.FindGameObjectsWithTag("Out");
        LevelComp.SetActive(false);
        if (ContinueWapper.Instance != null)
            ContinueWapper.Instance.hide();
        GameStart.transform.GetChild(1).GetComponent<Text>().text = "最高分 : " + PlayerPrefs.GetInt("HighScore");
        GameStart.SetActive(true);
        ProgSlider.gameObject.SetActive(false);
        ScoreText.gameObject.SetActive(false);
        LevelNoText.gameObject.SetActive(false);
        LevelNoText.text = "Level " + PlayerPrefs.GetInt("Level");
        SpeedPart.SetActive(false);
        ColorSet();
        AndroidManager.GetInstance().ShowBannerAd();
    }

    public void StartScore()
    {
        // Ticks every 0.2 seconds, so the score rises by 5 per second of play.
        InvokeRepeating("ScoreSet", 0f, 0.2f);
    }

    private void ScoreSet()
    {
        // The score lives in PlayerPrefs, not a field, so it survives scene reloads between
        // levels; only reStard sets it back to 0.
        PlayerPrefs.SetInt("TempScore", PlayerPrefs.GetInt("TempScore") + 1);
        ScoreText.text = PlayerPrefs.GetInt("TempScore").ToString();
    }
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Delete))
        {
            PlayerPrefs.DeleteAll();
            print("PlayerPrefs Deleted");
        }

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            AndroidManager.GetInstance().SetQuit();
        }
    }
    public void GmeStrt()
    {
        ProgSlider.gameObject.SetActive(true);
        ScoreText.gameObject.SetActive(true);
        LevelNoText.gameObject.SetActive(true);
        SpeedPart.SetActive(true);
    }
    public void LevCont()
    {
        StartScore();
        Ball.transform.parent.gameObject.SetActive(true);
        Ball.transform.GetComponent<BallScript>().RevilBall();
        SpeedPart.SetActive(true);
         Playable = true;
        ContinueWapper.Instance.hide();
    }
    public void reStard()
    {
        // The reload runs Start again with Level unchanged, so the same level is replayed with a
        // zero score.
        ShowInsert();
        PlayerPrefs.SetInt("TempScore", 0);
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
    public void LevelCompleted()
    {
        CancelInvoke("ScoreSet");
        Playable = false;
        Comp = true;
        LevelComp.SetActive(true);
        SpeedPart.SetActive(false);
        AudioManager._AudInstance.Comp.Play();
        // The panel shows the level just finished, because Level is raised only after this line;
        // the new level's colors appear at the next scene load.
        LevelComp.transform.GetChild(1).GetComponent<Text>().text = PlayerPrefs.GetInt("Level").ToString();
        slNextLevel.color = slCurrentLevel.color;
        slNextLevelTxt.color = slCurrentLevelTxt.color;
        PlayerPrefs.SetInt("Level", PlayerPrefs.GetInt("Level") + 1);
        if (PlayerPrefs.GetInt("HighScore") < PlayerPrefs.GetInt("TempScore"))
        {
            PlayerPrefs.SetInt("HighScore", PlayerPrefs.GetInt("TempScore"));
        }
        ShowInsert();
    }

    private void ShowInsert()
    {
        // Range with ints yields 0 to 99, so values 31 to 99 show the ad, 69 chances in 100.
        if (UnityEngine.Random.Range(0, 100) > 30)
            AndroidManager.GetInstance().ShowInsertAD();
    }
    public void GameOvr()
    {
        CancelInvoke("ScoreSet");
        Playable = false;
        SpeedPart.SetActive(false);
        // Passes this object as the listener, so the dialog's answer returns through onTimeOut,
        // onNoResumeBtn and the other callbacks below.
        ContinueWapper.Instance.show(this);
        var curScore = PlayerPrefs.GetInt("TempScore");
        if (PlayerPrefs.GetInt("HighScore") < curScore)
            PlayerPrefs.SetInt("HighScore", curScore);
    }
    private void ColorSet()
    {
        int pos = PlayerPrefs.GetInt("Level");
        // Wraps the level into 1..PlatformColor.Length; with 10 colors, level 23 becomes 13, then
        // 3, using index 2. The other palettes are indexed by the same pos and need at least as
        // many entries.
        while (pos > PlatformColor.Length)
            pos -= PlatformColor.Length;
        Platform.sharedMaterial.color = PlatformColor[pos - 1];
        Color OBSColor = ObstaclesColor[pos - 1];
        // Shared materials are edited, so every renderer that uses them changes color.
        Ball.sharedMaterial.SetColor("_MainColor", OBSColor);
        Ball.transform.parent.GetChild(1).GetComponent<TrailRenderer>().startColor = OBSColor;
        Ball.transform.parent.GetChild(1).GetComponent<TrailRenderer>().endColor = OBSColor;
        Ball.transform.parent.GetChild(2).GetComponent<TrailRenderer>().startColor = OBSColor;
        Ball.transform.parent.GetChild(2).GetComponent<TrailRenderer>().endColor = OBSColor;
        Ball.transform.parent.GetChild(3).GetComponent<MeshRenderer>().sharedMaterial.SetColor("_MainColor", OBSColor);
        slCurrentLevel.color = ObstaclesColor[pos - 1];
        slNextLevel.color = PlatformColor[pos - 1];
        slBG.color = PlatformColor[pos - 1];
        slFill.color = ObstaclesColor[pos - 1];
        slCurrentLevelTxt.color = PlatformColor[pos - 1];
        slNextLevelTxt.color = ObstaclesColor[pos - 1];
        ScoreText.color = ObstaclesColor[pos - 1];
        LevelNoText.color = ObstaclesColor[pos - 1];
        FinishOBJ.sharedMaterial.color = ObstaclesColor[pos - 1];
        Gradient.color = GradientColor[pos - 1];
        GateBs = ObstaclesColor[pos - 1];
        ParticleSystem.MainModule psMain = SpeedPart.GetComponent<ParticleSystem>().main;
        psMain.startColor = GateBs;
        RenderSettings.fogColor = BGColor[pos - 1];
        Camera.main.backgroundColor = BGColor[pos - 1];
        for (int a = 0; a < Gate.Length; a++)
        {
            Gate[a].GetComponent<MeshRenderer>().sharedMaterial.color = ObstaclesColor[pos - 1];
        }
    }

    #region 广告

    public void onResumeBtn()
    {
        // A watched video continues the level from its current score; any other result restarts
        // it.
        AndroidManager.GetInstance().ShowVideoAD(result =>
        {
            if (result)
            {
                LevCont();
            }
            else
            {
                reStard();
            }
        });
    }
    public void onTimeOut()
    {
        // Invoke with zero delay runs reStard later in the frame loop instead of inside the
        // callback.
        Invoke("reStard", 0);
    }
    public void onNoResumeBtn()
    {
        Invoke("reStard", 0);
    }

    public void onComplete()
    {
        Invoke("LevCont", 0);
    }

    public void onSkip()
    {
        Invoke("reStard", 0);
    }

    public void onFail()
    {
        Invoke("reStard", 0);
    }
    #endregion
}
