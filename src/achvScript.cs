/*
 * Tracks a list of goals read from a text asset, three per player level, and draws the
 * immediate-mode GUI around them. A coroutine polls the current level's three goals every 3 s. It
 * checks them against the player car, HUD, coin and powerup objects and saved prefs, and raises a
 * sliding popup for each newly met goal. Statuses persist in PlayerPrefs keys named "achv" plus
 * the index. After a run, showAchievementForLevel starts the game-over screen: a 15 s repair
 * countdown, score and coin totals, 500-coin buttons that complete goals, and a NEXT button. When
 * a level's three goals are all done the saved level rises and a banner plays, and resetAchv
 * clears the state for the next run.
 */
using UnityEngine;
using System.Collections;
public class achvScript : MonoBehaviour
{
    public GUIStyle repairTextStyle;    
    /// <summary>
    /// Clip assigned to this object's AudioSource in showAchievementForLevel and played as the
    /// repair countdown ticker; Update, resetAchv and the countdown's expiry stop it.
    /// </summary>
    public AudioClip respawntimeraudio;

    public GUIStyle bigTextStyle;    
    public Texture fullScreenDarkBG;

    public GUIStyle respawnBarStyle;
    public GUIStyle respawnBGStyle;
    /// <summary>
    /// Each newline-separated line becomes one goal, and its position is the goal index. The same
    /// index is used by achvStatus, the reward and ID arrays, the "achv" PlayerPrefs keys and the
    /// per-index tests in checkAchievementComplete.
    /// </summary>
    public TextAsset dataFile;

    public Texture goldCoin;    
    public Texture cashIcon;    
    public GUIStyle guiStyle;
    public GUIStyle buyButtonStyle;    
    public GUIStyle guiTextScoreStyle;
    public GUIStyle guiTextLevelStyle;
    public GUIStyle guiTextScoreMultiplierStyle;
    public GUIStyle guiTextStyle;
    public GUIStyle guiTextStyleDone;
    public GUIStyle guiHeaderstyle;
    public Texture backArrowTexture;
    public GUIStyle backButtonStyle;
    public GUIText headerText;
    public Texture bgTexture;
    public Texture bgPanel;
    public Texture levelCircle;    
    public GUIStyle guiTextStyleRespawn;
    public Texture tickIcon;
    public Texture achvPanel;    
    public GUIStyle guiTextlevelUpStyle;
    public Texture startachvPanel;
    public Texture crossIcon;
    public GUIStyle errorMsgStyle;
    public GUIStyle errorMsgBGStyle;
    public GUIStyle okButtonStyle;
    public GUIStyle descStyle;


    private GUIText achvText;
    /// <summary>
    /// Shows the full achievements page when it is 0; any other value hides it. The page is drawn
    /// from inside updateGameOverStatsScreen, so it also needs gameCompleteScorePanelStatus to be
    /// true.
    /// </summary>
    int achStateShow = -1;

    private int currAchvCount;

    /// <summary>
    /// One entry per data line: 1 once the goal is done and 0 otherwise. Nothing in this class sets
    /// a 1 back to 0, and each 1 is mirrored to the PlayerPrefs key "achv" followed by the index.
    /// </summary>
    private int[] achvStatus;
    /// <summary>
    /// Points granted per goal, indexed like achvStatus. The three entries of a finished level are
    /// summed and added to the profile XP on the game-over screen.
    /// </summary>
    private int[] achvRewardXP;
    /// <summary>
    /// Store IDs per goal, indexed like achvStatus. The Google Play entry is passed to the unlock
    /// call each time a completed goal is checked on Android.
    /// </summary>
    private string[] achGooglePlay;
    private string[] achGameCenter;

    GameObject playerObjRef;    
    private string[] dataLines;    
    private int totalAchievementCount;
    private float checkAchvTimer;
    bool tickerPlaying;    
    /// <summary>
    /// Current player level as read from or written to the PlayerPrefs key PlayerLevelNum. Goals
    /// for level L sit at indices 3(L-1) to 3(L-1)+2, so level 4 uses 9, 10 and 11.
    /// </summary>
    private int levelNum;
    /// <summary>
    /// Gates the slide-in, countdown, goal rows and NEXT button inside updateGameOverStatsScreen.
    /// showAchievementForLevel sets it and resetAchv clears it.
    /// </summary>
    private bool showLevelNumAchvStatus;
    private bool nextButtonStatus;        
    /// <summary>
    /// Counts up to 8 s while the unlock popup rises, then back down to 0 while it sinks.
    /// bringItDown picks the direction, and both are cleared when the count reaches 0.
    /// </summary>
    private float triggerAchvTimer;
    private bool bringItDown;
    private int currAchvIndex;
    private Vector2 scrollViewPos;
    private float achvPanelPos_X;
    private float achvLevelPos_X;    
    private float achvLevelTextPos_X;
    private float achvScorePos_X;
    private float achvPanelTextPos_X;
    private float achvPanelTextPricingPos_X;
    private float achvNextButtonPos_X;
    private float achvRespawnButtonPos_X;
    private float achvBuyButtonPos_X;
    private float achvGoldCoinPos_X;
    private float achvGoldCounScorePos_X;
    private float achvLevelUpTextPos;
    private float missionCompleteTextPos;    
    bool startTransitionOutStatus;    
    private float transitionDelayTimer;
    private float respawnTimer;
    bool respawnStatus;
    bool checkOnceForAchievementStatus;    
    private bool achievementsForLevelComplete;
    private float multfbTimer;
    private bool multfbstatus;
    private int scoreMultiplier;    
    private bool showLevelUpStatus;
    private float leveluptimer;
    bool leveluptransitionOutStatus;
    private float levelUpPanelHeight;
    private float levelUpPanelWidth;
    /// <summary>
    /// Level captured once per game over. This lets the level-complete check and the XP sum still
    /// address the finished level after updateLevelUpStats has raised the saved one.
    /// </summary>
    private int currLevelNum;    
    /// <summary>
    /// Keeps OnGUI calling showAchievementPanel. triggerAchvPanel sets it and the panel's own 6 s
    /// timer clears it.
    /// </summary>
    private bool showAchvPanelStatus;
    private float achPanelTimer;
    /// <summary>
    /// Pixel y of the popup's top edge. It starts at the bottom screen edge, so the first popup
    /// rises into view from below.
    /// </summary>
    private float achvTriggerPanelPos = Screen.height;
    /// <summary>
    /// Counts paid and in-app respawns made through this component. It is written to the
    /// PlayerPrefs key Retries, which picks the price step for the next repair.
    /// </summary>
    int retryGameCount;
    
    private int currRewardXP;    
    /// <summary>
    /// Level whose three goals the game-over rows and the start panel show. It is capped at the
    /// number of full triples and is not refreshed while the level-up banner plays.
    /// </summary>
    private int displaylevelNum;    
    /// <summary>
    /// Opens the funds dialog drawn by drawErrorMsgs; while it is set, showAchievementPanel draws
    /// only its background. OK, Escape, resetAchv and in-app replies 1 and 2 clear it.
    /// </summary>
    private bool showInsufficientFundsStatus;    
    /// <summary>
    /// Set when the repair button is clicked; cleared by a successful repair or when the HUD's OK
    /// press is seen.
    /// </summary>
    bool respawnButtonStatus;
    private bool showRespawnStatus = true;    
    /// <summary>
    /// Pauses both the countdown and the bar fill. It is set by a repair click or a purchase in
    /// progress, and cleared by OK, Escape, in-app status replies and resetAchv.
    /// </summary>
    private bool stopRespawnTimerStatus;
    /// <summary>
    /// Width in pixels of the filled part of the countdown bar, recomputed each frame the timer
    /// advances.
    /// </summary>
    private int currBarFill = 100;    
    /// <summary>
    /// OnGUI runs updateGameOverStatsScreen only while this is set; it is set through
    /// setGameCompleteScorePanelStatus, including from OnGUI's own one-shot block.
    /// </summary>
    bool gameCompleteScorePanelStatus;
    /// <summary>
    /// Makes OnGUI run its one-shot game-over setup; showAchievementForLevel sets it from the shown
    /// flag.
    /// </summary>
    private bool gameTargetLootResultStatus;    
    /// <summary>
    /// Draws the full-screen dark texture in OnGUI, but only while a player object has been found.
    /// </summary>
    bool blankBGStatus;    
    /// <summary>
    /// Keeps updateAchvPanel animating and drawing the unlock popup until its timer returns to 0.
    /// </summary>
    bool triggerAchvStatus;    
    /// <summary>
    /// Goal index whose text the popup shows. When several goals finish in one poll, the last one
    /// written wins.
    /// </summary>
    int triggerAchvIndex;

    /// <summary>
    /// Replaced in showAchievementForLevel whenever the saved Retries value is zero or more.
    /// </summary>
    private int priceOfRetryItem = 5000;


    void Start()
    {        
        // Must run before setupRewardsXP, which sizes its arrays from the totalAchievementCount
        // set here.
        loadTextDataFile();
        
        // GetInt returns 0 for a missing key, so a fresh install is moved to level 1 and saved.
        levelNum = PlayerPrefs.GetInt("PlayerLevelNum");
        if (levelNum == 0)
        {
            levelNum = 1;
            PlayerPrefs.SetInt("PlayerLevelNum", levelNum);
        }
        // A saved level past the data's last level shows the last level's goals.
        int tempLevel = PlayerPrefs.GetInt("PlayerLevelNum");
        displaylevelNum = Mathf.Min(tempLevel, totalAchievementCount / 3);
        guiTextStyle.normal.textColor = Color.white;

        // setupRewardsXP writes indices 0 to 37, so the data file must yield at least 38 lines for
        // this call to complete.
        setupRewardsXP();
        adjustFontSizes();
        // Starts the 3 s polling loop by name. Its first pass runs inside this call, which is why
        // playerObjRef is found in Awake.
        StartCoroutine("checkAchv");

    }

    /// <summary>
    /// Screens narrower than 640 px keep the inspector fonts and sizes. From 640 to 1079 px the
    /// base size is 30, and from 1080 px up it is 40, with per-style overrides. At 720 px wide,
    /// guiTextStyle ends at 25, bigTextStyle 55, guiTextStyleDone 20, errorMsgStyle 20 and
    /// descStyle 20. At 1080 px they end at 45, 60, 40, 40 and 30. If the font fails to load, no
    /// style is changed.
    /// </summary>
    void adjustFontSizes()
    {
        if (Screen.width >= 640)
        {
            Font tempFont = (Font)Resources.Load("KOMIKAX_ 45");
            int rsRegularFontSize = 40;
            if (Screen.width < 1080)
            {
                rsRegularFontSize = 30;
            }
            else
            {
                rsRegularFontSize = 40;
            }
            if (tempFont != null)
            {
                
                Debug.Log("achvScript - BIG SCREEN: Adjust font size to 45 - " + Screen.width + "  x " + Screen.height);
           
                repairTextStyle.font = tempFont;

                buyButtonStyle.font = tempFont;
                buyButtonStyle.fontSize = rsRegularFontSize;

                guiTextScoreStyle.font = tempFont;
                guiTextScoreStyle.fontSize = rsRegularFontSize;

                guiTextLevelStyle.font = tempFont;
                guiTextLevelStyle.fontSize = rsRegularFontSize;

                guiTextScoreMultiplierStyle.font = tempFont;
                guiTextScoreMultiplierStyle.fontSize = rsRegularFontSize;

                bigTextStyle.font = tempFont;
                bigTextStyle.fontSize = 45;

                guiTextStyle.font = tempFont;
                guiTextStyle.fontSize = rsRegularFontSize;

                repairTextStyle.fontSize = rsRegularFontSize;

                // These width checks override the base sizes just given to guiTextStyle and
                // bigTextStyle, so they must stay after those assignments.
                if (Screen.width >= 1080)
                {
                    guiTextStyle.fontSize = 45;
                    bigTextStyle.fontSize = 60;
                }
                else if (Screen.width >= 640 && Screen.width < 1080)
                {
                    guiTextStyle.fontSize = 25;
                    bigTextStyle.fontSize = 55;
                }

                guiTextStyleDone.font = tempFont;
                if (Screen.width >= 1080)
                {
                    guiTextStyleDone.fontSize = 40;
                }
                else
                {
                    guiTextStyleDone.fontSize = 20;
                }

                guiHeaderstyle.font = tempFont;
                guiHeaderstyle.fontSize = 25;

                guiTextStyleRespawn.font = tempFont;
                guiTextStyleRespawn.fontSize = rsRegularFontSize;

                guiTextlevelUpStyle.font = tempFont;
                guiTextlevelUpStyle.fontSize = 100;

                errorMsgStyle.font = tempFont;
                if (Screen.width >= 1080)
                {
                    errorMsgStyle.fontSize = rsRegularFontSize;
                }
                else
                {
                    descStyle.fontSize = 25;
                    errorMsgStyle.fontSize = rsRegularFontSize - 10;
                }

                okButtonStyle.font = tempFont;
                okButtonStyle.fontSize = rsRegularFontSize;

                descStyle.font = tempFont;
                if (Screen.width >= 1080)
                {
                    descStyle.fontSize = 30;
                }
                else
                {
                    descStyle.fontSize = 20;
                }

                
            }
            else
            {
                Debug.Log("challengelog - BIG SCREEN font not loaded");
            }
        }
        else
        {

        }
    }

    void Awake()
    {
        // Cached here because Start's coroutine polls it on its first pass; OnGUI looks it up
        // again whenever it is missing.
        playerObjRef = GameObject.FindGameObjectWithTag("Player");
    }

    void setupRewardsXP()
    {
        // All three arrays are indexed by goal number, matching dataLines and achvStatus.
        achvRewardXP = new int[totalAchievementCount];
        achGooglePlay = new string[totalAchievementCount];
        achGameCenter = new string[totalAchievementCount];

        // A level's reward is the sum of its three entries: level 1 (indices 0 to 2) gives 5 + 10
        // + 10 = 25, level 2 gives 5 + 5 + 5 = 15, and level 12 (33 to 35) gives 5 + 10 + 10 = 25.
        achvRewardXP[0] = 5;
        achvRewardXP[1] = 10;
        achvRewardXP[2] = 10;
        achvRewardXP[3] = 5;
        achvRewardXP[4] = 5;
        achvRewardXP[5] = 5;

        achvRewardXP[6] = 10;
        achvRewardXP[7] = 5;
        achvRewardXP[8] = 5;
        achvRewardXP[9] = 5;
        achvRewardXP[10] = 5;

        achvRewardXP[11] = 10;
        achvRewardXP[12] = 5;
        achvRewardXP[13] = 5;
        achvRewardXP[14] = 5;
        achvRewardXP[15] = 5;
        achvRewardXP[16] = 5;
        achvRewardXP[17] = 5;
        achvRewardXP[18] = 5;
        achvRewardXP[19] = 5;

        achvRewardXP[20] = 10;
        achvRewardXP[21] = 10;
        achvRewardXP[22] = 5;

        achvRewardXP[23] = 10;
        achvRewardXP[24] = 10;
        achvRewardXP[25] = 10;
        achvRewardXP[26] = 5;
        achvRewardXP[27] = 10;
        achvRewardXP[28] = 5;
        achvRewardXP[29] = 10;

        achvRewardXP[30] = 10;
        achvRewardXP[31] = 10;
        achvRewardXP[32] = 10;
        achvRewardXP[33] = 5;
        achvRewardXP[34] = 10;
        achvRewardXP[35] = 10;
        achvRewardXP[36] = 100;
        achvRewardXP[37] = 10;




        achGooglePlay[0] = "GOOGLE_PLAY_ACHIEVEMENT_ID_0";
        achGooglePlay[1] = "GOOGLE_PLAY_ACHIEVEMENT_ID_1";
        achGooglePlay[2] = "GOOGLE_PLAY_ACHIEVEMENT_ID_2";
        achGooglePlay[3] = "GOOGLE_PLAY_ACHIEVEMENT_ID_3";
        achGooglePlay[4] = "GOOGLE_PLAY_ACHIEVEMENT_ID_4";
        achGooglePlay[5] = "GOOGLE_PLAY_ACHIEVEMENT_ID_5";

        achGooglePlay[6] = "GOOGLE_PLAY_ACHIEVEMENT_ID_6";
        achGooglePlay[7] = "GOOGLE_PLAY_ACHIEVEMENT_ID_7";
        achGooglePlay[8] = "GOOGLE_PLAY_ACHIEVEMENT_ID_8";
        achGooglePlay[9] = "GOOGLE_PLAY_ACHIEVEMENT_ID_9";
        achGooglePlay[10] = "GOOGLE_PLAY_ACHIEVEMENT_ID_10";

        achGooglePlay[11] = "GOOGLE_PLAY_ACHIEVEMENT_ID_11";
        achGooglePlay[12] = "GOOGLE_PLAY_ACHIEVEMENT_ID_12";
        achGooglePlay[13] = "GOOGLE_PLAY_ACHIEVEMENT_ID_13";
        achGooglePlay[14] = "GOOGLE_PLAY_ACHIEVEMENT_ID_14";
        achGooglePlay[15] = "GOOGLE_PLAY_ACHIEVEMENT_ID_15";
        achGooglePlay[16] = "GOOGLE_PLAY_ACHIEVEMENT_ID_16";
        achGooglePlay[17] = "GOOGLE_PLAY_ACHIEVEMENT_ID_17";
        achGooglePlay[18] = "GOOGLE_PLAY_ACHIEVEMENT_ID_18";
        achGooglePlay[19] = "GOOGLE_PLAY_ACHIEVEMENT_ID_19";

        achGooglePlay[20] = "GOOGLE_PLAY_ACHIEVEMENT_ID_20";
        achGooglePlay[21] = "GOOGLE_PLAY_ACHIEVEMENT_ID_21";
        achGooglePlay[22] = "GOOGLE_PLAY_ACHIEVEMENT_ID_22";

        achGooglePlay[23] = "GOOGLE_PLAY_ACHIEVEMENT_ID_23";
        achGooglePlay[24] = "GOOGLE_PLAY_ACHIEVEMENT_ID_24";
        achGooglePlay[25] = "GOOGLE_PLAY_ACHIEVEMENT_ID_25";
        achGooglePlay[26] = "GOOGLE_PLAY_ACHIEVEMENT_ID_26";
        achGooglePlay[27] = "GOOGLE_PLAY_ACHIEVEMENT_ID_27";
        achGooglePlay[28] = "GOOGLE_PLAY_ACHIEVEMENT_ID_28";
        achGooglePlay[29] = "GOOGLE_PLAY_ACHIEVEMENT_ID_29";
        achGooglePlay[30] = "GOOGLE_PLAY_ACHIEVEMENT_ID_30";
        achGooglePlay[31] = "GOOGLE_PLAY_ACHIEVEMENT_ID_31";
        achGooglePlay[32] = "GOOGLE_PLAY_ACHIEVEMENT_ID_32";

        achGooglePlay[33] = "GOOGLE_PLAY_ACHIEVEMENT_ID_33";
        achGooglePlay[34] = "GOOGLE_PLAY_ACHIEVEMENT_ID_34";
        achGooglePlay[35] = "GOOGLE_PLAY_ACHIEVEMENT_ID_35";
        achGooglePlay[36] = "GOOGLE_PLAY_ACHIEVEMENT_ID_36";
        achGooglePlay[37] = "GOOGLE_PLAY_ACHIEVEMENT_ID_37";



        achGameCenter[0] = "nitrorush_1";
        achGameCenter[1] = "nitrorush_2";
        achGameCenter[2] = "nitrorush_3";
        achGameCenter[3] = "nitrorush_4";
        achGameCenter[4] = "nitrorush_5";
        achGameCenter[5] = "nitrorush_6";
        achGameCenter[6] = "nitrorush_7";
        achGameCenter[7] = "nitrorush_8";
        achGameCenter[8] = "nitrorush_9";
        achGameCenter[9] = "nitrorush_10";
        achGameCenter[10] = "nitrorush_11";

        achGameCenter[11] = "nitrorush_12";
        achGameCenter[12] = "nitrorush_13";
        achGameCenter[13] = "nitrorush_14";
        achGameCenter[14] = "nitrorush_15";
        achGameCenter[15] = "nitrorush_16";
        achGameCenter[16] = "nitrorush_17";
        achGameCenter[17] = "nitrorush_18";
        achGameCenter[18] = "nitrorush_19";
        achGameCenter[19] = "nitrorush_20";

        achGameCenter[20] = "nitrorush_21";
        achGameCenter[21] = "nitrorush_22";
        achGameCenter[22] = "nitrorush_23";

        achGameCenter[23] = "nitrorush_24";
        achGameCenter[24] = "nitrorush_25";
        achGameCenter[25] = "nitrorush_26";
        achGameCenter[26] = "nitrorush_27";
        achGameCenter[27] = "nitrorush_28";
        achGameCenter[28] = "nitrorush_29";
        achGameCenter[29] = "nitrorush_30";
        achGameCenter[30] = "nitrorush_31";
        achGameCenter[31] = "nitrorush_32";
        achGameCenter[32] = "nitrorush_33";

        achGameCenter[33] = "nitrorush_34";
        achGameCenter[34] = "nitrorush_35";
        achGameCenter[35] = "nitrorush_36";
        achGameCenter[36] = "nitrorush_37";
        achGameCenter[37] = "nitrorush_38";

    }

    private void loadTextDataFile()
    {
        
        // String.Split keeps empty pieces and leaves any carriage return on each line, so a file
        // ending in a newline gains one extra, empty entry that is counted as a goal.
        dataLines = dataFile.text.Split('\n');

        int i = 0;
        int firstTimeFlag = 0;
        int lineCount = 0;

        // achvFirstTime stays 0 until the first pass through here. That pass resets the saved
        // level and every goal status, then sets the flag so later starts only reload.
        firstTimeFlag = PlayerPrefs.GetInt("achvFirstTime");
        if (firstTimeFlag == 0)
        {            
            levelNum = 1;            
            PlayerPrefs.SetInt("PlayerLevelNum", levelNum);

            PlayerPrefs.SetInt("achvFirstTime", 1);

            //Update number of lines to be achievement count
            foreach (string line in dataLines) { lineCount++;PlayerPrefs.SetInt("achv" + lineCount, 0); }
            // The loop above increments lineCount before writing, so it clears keys achv1 to
            // achvN. This line adds achv0, so every key the read loop below uses is 0.
            PlayerPrefs.SetInt("achv" + 0, 0);

            totalAchievementCount = lineCount;
            achvStatus = new int[totalAchievementCount];
            for (i = 0; i < totalAchievementCount; i++)
            {
                achvStatus[i] = PlayerPrefs.GetInt("achv" + i);
            }
        }
        else
        {
            //Find line count
            lineCount = 0;
            foreach (string line in dataLines) { lineCount++;}
            totalAchievementCount = lineCount;

            // Statuses are reloaded from keys achv0 to achv(N-1) on each start, so goals completed
            // in earlier sessions stay done.
            achvStatus = new int[totalAchievementCount];
            for (i = 0; i < totalAchievementCount; i++)
            {                
                achvStatus[i] = PlayerPrefs.GetInt("achv" + i);                
            }
        }
    }
    
    /// <summary>
    /// Loops with no exit condition at 3 s intervals. It ends only if stopped or when its object is
    /// deactivated or destroyed.
    /// </summary>
    IEnumerator checkAchv()
    {
        while (true)
        {
            updateAchievementCheck();
            yield return new WaitForSeconds(3);
        }
    }

    /// <summary>
    /// While loadingScript's watch-ad flag is set, the ticker is kept silent and tickerPlaying
    /// records it. When that flag clears, the menu music is restarted once and tickerPlaying drops
    /// back to false.
    /// </summary>
    void Update()
    {
        if (loadingScript.respawnWatchAdClicked)
        {
            tickerPlaying = true;
            audio.Stop();
            
        }

        if (tickerPlaying)
        {
            if (!loadingScript.respawnWatchAdClicked)
            {
                tickerPlaying = false;
                GameObject gmRef = GameObject.FindGameObjectWithTag("gamemusic");
                if (gmRef != null)
                {
                    gmRef.GetComponent<gameMusicScript>().playMenuMusic();
                }
            }
        }
    }

    /// <summary>
    /// Entry point for the game-over screen. It starts the ticker at half music volume and stores
    /// the level and shown flag in both display flags. It clears the one-shot flag so the level is
    /// captured again, and prices a repair from the saved retry count.
    /// </summary>
    public void showAchievementForLevel(int _num, bool _status)
    {
        
        audio.clip = respawntimeraudio;
        GameObject menuMusicObj = GameObject.FindGameObjectWithTag("gamemusic");
        menuMusicObj.GetComponent<gameMusicScript>().setVolume(0.5f);
        if (!audio.isPlaying) { audio.Play(); }

        levelNum = _num;
        showLevelNumAchvStatus = _status;
        gameTargetLootResultStatus = _status;


        checkOnceForAchievementStatus = false;

        int playerScoreMultiplier = PlayerPrefs.GetInt("PlayerScoreMultiplier");
        if (playerScoreMultiplier <= 0) { playerScoreMultiplier = 1; }
        // The repair price steps with the saved Retries count and scales by the multiplier, which
        // is raised to 1 if zero or less. With Retries 2 and multiplier 3 it is 500 × 3 = 1500;
        // three or more retries use 1000.
        if (PlayerPrefs.GetInt("Retries") == 0) { priceOfRetryItem = 100 * playerScoreMultiplier; }
        if (PlayerPrefs.GetInt("Retries") == 1) { priceOfRetryItem = 300 * playerScoreMultiplier; }
        if (PlayerPrefs.GetInt("Retries") == 2) { priceOfRetryItem = 500 * playerScoreMultiplier; }
        if (PlayerPrefs.GetInt("Retries") >= 3) { priceOfRetryItem = 1000 * playerScoreMultiplier; }

        Debug.Log("price of retry: " + priceOfRetryItem);

        if (showLevelNumAchvStatus)
        {
            scoreMultiplier = PlayerPrefs.GetInt("PlayerScoreMultiplier");

            //init
            achvPanelPos_X = -Screen.width * 0.25f;
            // Positions start off the left edge, the respawn button farther out at -0.45 of the
            // width, so the per-frame easing in updateGameOverStatsScreen slides them in.
            achvLevelPos_X = -Screen.width * 0.25f;
            achvLevelTextPos_X = -Screen.width * 0.25f;
            achvScorePos_X = -Screen.width * 0.25f;
            achvPanelTextPos_X = -Screen.width * 0.25f;
            achvPanelTextPricingPos_X = -Screen.width * 0.25f;
            achvNextButtonPos_X = -Screen.width * 0.25f;
            achvRespawnButtonPos_X = -Screen.width * 0.45f;
            achvBuyButtonPos_X = -Screen.width * 0.25f;
            achvGoldCoinPos_X = -Screen.width * 0.25f;
            achvGoldCounScorePos_X = -Screen.width * 0.25f;
        }
    }

    /// <summary>
    /// Pass 0 to show the achievements page; any other value hides it.
    /// </summary>
    public void setShowIndex(int _index)
    {
        achStateShow = _index;
    }

    /// <summary>
    /// Turns true 4 s after NEXT is pressed and stays true until resetAchv, so a caller can poll it
    /// to leave the game-over screen.
    /// </summary>
    public bool getNextButtonPressStatus()
    {
        return nextButtonStatus;
    }

    /// <summary>
    /// Returns the component to its pre-game-over state. It stops the ticker and clears the
    /// countdown, respawn, transition, level-complete and popup flags. It puts panel positions back
    /// off-screen, clears the HUD's funds flag, and sets loadingScript's respawn purchase status to
    /// -1 and not in progress.
    /// </summary>
    public void resetAchv()
    {
        
        if (audio.isPlaying) { audio.Stop(); }

        respawnTimer = 0.0f;
        respawnStatus = false;

        showLevelNumAchvStatus = false;
        showRespawnStatus = true;

        startTransitionOutStatus = false;

        transitionDelayTimer = 0.0f;
        
        nextButtonStatus = false;

        checkOnceForAchievementStatus = false;
        achievementsForLevelComplete = false;

        bringItDown = false;

        triggerAchvStatus = false;

        gameCompleteScorePanelStatus = false;
        gameTargetLootResultStatus = false;

        achvPanelPos_X = -Screen.width * 0.25f;
        achvLevelPos_X = -Screen.width * 0.25f;
        achvLevelTextPos_X = -Screen.width * 0.25f;
        achvScorePos_X = -Screen.width * 0.25f;
        achvPanelTextPos_X = -Screen.width * 0.25f;
        achvPanelTextPricingPos_X = -Screen.width * 0.25f;
        achvNextButtonPos_X = -Screen.width * 0.25f;
        achvRespawnButtonPos_X = -Screen.width * 0.45f;
        achvBuyButtonPos_X = -Screen.width * 0.25f;
        achvGoldCoinPos_X = -Screen.width * 0.25f;
        achvGoldCounScorePos_X = -Screen.width * 0.25f;


        GameObject ingameHUD = GameObject.FindGameObjectWithTag("ingamehud");
        ingameHUD.GetComponent<ingameHud>().setInsufficientFundsStatus(false);

        GameObject loadingObj = GameObject.FindGameObjectWithTag("loadingObj");
        loadingObj.GetComponent<loadingScript>().respawnInAppStatus = -1;
        
        showInsufficientFundsStatus = false;
                
        stopRespawnTimerStatus = false;

        loadingObj.GetComponent<loadingScript>().setRespawnInAppInProgress(false);

    }

    /// <summary>
    /// True from a paid or in-app respawn until resetAchv clears it.
    /// </summary>
    public bool getRespawnStatus()
    {
        return respawnStatus;
    }

    /// <summary>
    /// Draws the unlock popup while triggerAchvStatus is set. It rises for up to 8 s toward 80% of
    /// the screen height. The timer then counts back to 0, and once it is below 4 s the popup sinks
    /// toward 125% of the height. Reaching 0 clears the trigger.
    /// </summary>
    private void updateAchvPanel()
    {
                
        if (triggerAchvStatus)
        {

            if (!bringItDown)
            {
                if (triggerAchvTimer >= 8.0f)
                {
                    bringItDown = true;
                    triggerAchvTimer = 8.0f;                    
                }
                else
                {
                    triggerAchvTimer += Time.deltaTime;
                    // Exponential approach: each frame covers 1.6 × deltaTime of the remaining
                    // gap. At 60 fps the first step from the bottom edge is 0.2 × height × 0.027,
                    // about 0.0053 of the height.
                    achvTriggerPanelPos += ((Screen.height * 0.80f) - achvTriggerPanelPos) * 0.8f * Time.deltaTime * 2;
                    // The sound plays on each frame the top edge lies between 97% and 99% of the
                    // height. That happens only in this rising branch, because the sinking branch
                    // has no sound call.
                    if (achvTriggerPanelPos <= Screen.height*0.99 && achvTriggerPanelPos >= Screen.height*0.97f)
                    {
                        GameObject go = GameObject.FindGameObjectWithTag("gamesoundfx");
                        if (go != null)
                        {
                            go.GetComponent<gameSoundFXScript>().playAchvSound();
                        }
                    }
                    
                }
            }
            else
            {
                if (triggerAchvTimer <= 0)
                {
                    triggerAchvTimer = 0;
                    triggerAchvStatus = false;
                    bringItDown = false;
                }
                else
                {                    
                    triggerAchvTimer -= Time.deltaTime;                    
                    if(triggerAchvTimer <= 4.0f)
                    {
                        achvTriggerPanelPos += ((Screen.height*1.25f) - achvTriggerPanelPos) * 0.8f * Time.deltaTime * 2;
                    }

                }
            }

            GUI.DrawTexture(new Rect(0, achvTriggerPanelPos, Screen.width, Screen.height * 0.1f), achvPanel);

            int _index = triggerAchvIndex;            
            guiTextStyle.normal.textColor = Color.yellow;
            GUI.Button(new Rect(Screen.width * 0.01f, achvTriggerPanelPos, Screen.width, Screen.height * 0.1f), "Achievement Unlocked!", guiTextStyle);
            guiTextStyle.normal.textColor = Color.white;
            // The text is the data line at the goal index that updateAchievementCheck set.
            GUI.Button(new Rect(Screen.width * 0.01f, achvTriggerPanelPos + Screen.width * 0.05f, Screen.width, Screen.height * 0.07f), dataLines[_index], guiTextStyle);
        }
    }

    /// <summary>
    /// Each check returns 0 or 1, so the product is 1 only when all three goals of currLevelNum are
    /// done; for example 1 × 0 × 1 = 0. The achievementsForLevelComplete guard lets
    /// updateLevelUpStats run once until resetAchv or resetAtStart clears it.
    /// </summary>
    private void checkForLevelCompleteStatus()
    {
        int curLvlAchStatus;
        // Level 3 starts at index 6.
        int _firstGoalIndex = (currLevelNum - 1) * 3;
        curLvlAchStatus = checkAchievementComplete(_firstGoalIndex);
        curLvlAchStatus = curLvlAchStatus * checkAchievementComplete(_firstGoalIndex + 1);
        curLvlAchStatus = curLvlAchStatus * checkAchievementComplete(_firstGoalIndex + 2);
        if (curLvlAchStatus == 1 && achievementsForLevelComplete == false)
        {
            achievementsForLevelComplete = true;
            updateLevelUpStats();
        }
    }

    /// <summary>
    /// Opens the goal panel for 6 s with positions reset. showAchievementPanel, called from OnGUI
    /// while showAchvPanelStatus is set, does the timing and closes it.
    /// </summary>
    public void triggerAchvPanel()
    {
        achPanelTimer = 0.0f;
        showAchvPanelStatus = true;
        achvPanelPos_X = -Screen.width * 0.25f;
        achvLevelPos_X = -Screen.width * 0.25f;
        achvLevelTextPos_X = -Screen.width * 0.25f;
        achvScorePos_X = -Screen.width * 0.25f;
        achvPanelTextPos_X = -Screen.width * 0.25f;
        achvPanelTextPricingPos_X = -Screen.width * 0.25f;
        achvNextButtonPos_X = -Screen.width * 0.25f;
        achvRespawnButtonPos_X = -Screen.width * 0.45f;
        achvBuyButtonPos_X = -Screen.width * 0.25f;
        achvGoldCoinPos_X = -Screen.width * 0.25f;
        achvGoldCounScorePos_X = -Screen.width * 0.25f;
    }


    /// <summary>
    /// Draws the displayed level's three goals, with a tick on each done one. The off-screen
    /// positions written when the 6 s timer expires are overwritten a few lines below in the same
    /// call. The panel closes because showAchvPanelStatus is cleared and OnGUI stops calling this.
    /// </summary>
    private void showAchievementPanel()
    {  
        // For a 1080 × 1920 screen: panelPosY is about 971.5 px, rows are 96 px apart, text is 756
        // px wide and paramOffsetX is 32.4 px.
        float panelPosY = Screen.height * 0.456f + Screen.height * 0.05f;
        float panelPosIncrementY = Screen.height * 0.05f;
        float panelTextWidth = Screen.width * 0.7f;

        if (achPanelTimer >= 6.0f)
        {
            achPanelTimer = 0.0f;
            achvPanelPos_X = -Screen.width * 0.25f;
            achvLevelPos_X = -Screen.width * 0.25f;
            achvLevelTextPos_X = -Screen.width * 0.25f;
            achvScorePos_X = -Screen.width * 0.25f;
            achvPanelTextPos_X = -Screen.width * 0.25f;
            achvPanelTextPricingPos_X = -Screen.width * 0.25f;
            achvNextButtonPos_X = -Screen.width * 0.25f;
            achvRespawnButtonPos_X = -Screen.width * 0.45f;
            achvBuyButtonPos_X = -Screen.width * 0.25f;
            achvGoldCoinPos_X = -Screen.width * 0.25f;
            achvGoldCounScorePos_X = -Screen.width * 0.25f;
            showAchvPanelStatus = false;
        }
        else
        {
            achPanelTimer += Time.deltaTime;
        }
        achvPanelPos_X = 0;
        achvLevelPos_X = Screen.width * 0.08f;
        achvLevelTextPos_X = Screen.width * 0.116f;
        achvScorePos_X = Screen.width * 0.32f;
        achvPanelTextPos_X = Screen.width * 0.15f;
        achvPanelTextPricingPos_X = Screen.width * 0.857f;
        achvNextButtonPos_X = Screen.width * 0.27f;
        achvRespawnButtonPos_X = Screen.width * 0.47f;
        achvBuyButtonPos_X = Screen.width * 0.72f;
        achvGoldCoinPos_X = Screen.width * 0.45f;
        achvGoldCounScorePos_X = Screen.width * 0.61f;

        GUI.DrawTexture(new Rect(achvPanelPos_X, Screen.height * 0.07f, Screen.width * 1.0f, Screen.height * 1.05f), startachvPanel);        
        float paramOffsetX = Screen.width*0.03f;
        float paramOffsetY = Screen.width*0.035f;

        // While the funds dialog is open, only the panel background is drawn here, under the
        // dialog that drawErrorMsgs adds later in OnGUI.
        if (showInsufficientFundsStatus) { return; }

        // Layout 0 serves width/height ratios above 0.6 and layout 1 narrower screens; Android
        // always uses layout 1. For example, 768 × 1024 gives 0.75 and layout 0, while 1080 × 1920
        // gives 0.5625 and layout 1.
        float tempRatio = (float)Screen.width / Screen.height;
        int tempPanelSize = 0;
        if (tempRatio > 0.6f)
        {
            tempPanelSize = 0;
        }
        else
        {
            tempPanelSize = 1;
        }
        if (Application.platform == RuntimePlatform.Android)
        {
            tempPanelSize = 1;
        }

        if (tempPanelSize == 0)
        {
            int _index = 0;
            // displaylevelNum is at most totalAchievementCount / 3, so _level + 2 stays a valid
            // index: with 38 lines the cap is 12 and the last row read is 35.
            int _level = (displaylevelNum - 1) * 3;
            // Lines of 30 characters or fewer are shifted down by paramOffsetX compared with
            // longer ones.
            if (dataLines[_level + _index].Length <= 30)
            {
                GUI.Label(new Rect(achvPanelTextPos_X, panelPosY + paramOffsetX + _index * panelPosIncrementY,
                    panelTextWidth, panelPosIncrementY), dataLines[_level + _index], guiTextStyle);
            }
            else
            {
                GUI.Label(new Rect(achvPanelTextPos_X, panelPosY + _index * panelPosIncrementY,
                    panelTextWidth, panelPosIncrementY), dataLines[_level + _index], guiTextStyle);
            }
            GUI.Label(new Rect(achvPanelTextPos_X - Screen.width*0.03f, panelPosY + paramOffsetX + _index * panelPosIncrementY - Screen.height*0.08f,
                panelTextWidth*1.3f, panelPosIncrementY), "Complete to unlock Bonus!", guiTextStyle);
                    
            if (achvStatus[_level + _index] == 1)
            {
                GUI.DrawTexture(new Rect(achvBuyButtonPos_X + (paramOffsetY * 1.0f), (Screen.width * 0.004f) + panelPosY + _index * panelPosIncrementY,
                Screen.width * 0.1f, Screen.width * 0.1f), tickIcon);
            }

            _index = 1;

            if (dataLines[_level + _index].Length <= 30)
            {
                GUI.Label(new Rect(achvPanelTextPos_X, paramOffsetX*1.5f + panelPosY + paramOffsetX + _index * panelPosIncrementY,
                    panelTextWidth, panelPosIncrementY), dataLines[_level + _index], guiTextStyle);
            }
            else
            {
                GUI.Label(new Rect(achvPanelTextPos_X, paramOffsetX * 1.5f + panelPosY + _index * panelPosIncrementY,
                    panelTextWidth, panelPosIncrementY), dataLines[_level + _index], guiTextStyle);
            }

            

            if (achvStatus[_level + _index] == 1)
            {
                GUI.DrawTexture(new Rect(achvBuyButtonPos_X + (paramOffsetY * 1.0f), paramOffsetX * 1.5f + panelPosY + _index * panelPosIncrementY,
                Screen.width * 0.1f, Screen.width * 0.1f), tickIcon);
            }

            _index = 2;


            if (dataLines[_level + _index].Length <= 30)
            {
                GUI.Label(new Rect(achvPanelTextPos_X, paramOffsetX * 3.6f + panelPosY + paramOffsetX + _index * panelPosIncrementY,
                    panelTextWidth, panelPosIncrementY), dataLines[_level + _index], guiTextStyle);
            }
            else
            {
                GUI.Label(new Rect(achvPanelTextPos_X, paramOffsetX * 3.6f + panelPosY + _index * panelPosIncrementY,
                    panelTextWidth, panelPosIncrementY), dataLines[_level + _index], guiTextStyle);
            }
            

            if (achvStatus[_level + _index] == 1)
            {
                GUI.DrawTexture(new Rect(achvBuyButtonPos_X + (paramOffsetY * 1.01f), (paramOffsetX * 3) + panelPosY + _index * panelPosIncrementY,
                Screen.width * 0.1f, Screen.width * 0.1f), tickIcon);
            }
        }
        else
        {
            int _index = 0;
            int _level = (displaylevelNum - 1) * 3;

            
            if (dataLines[_level + _index].Length <= 30)
            {
                GUI.Label(new Rect(achvPanelTextPos_X, panelPosY + paramOffsetX * 1.6f + _index * panelPosIncrementY,
                    panelTextWidth, panelPosIncrementY), dataLines[_level + _index], guiTextStyle);
            }
            else
            {
                GUI.Label(new Rect(achvPanelTextPos_X, panelPosY + paramOffsetX * 1.6f + _index * panelPosIncrementY,
                    panelTextWidth, panelPosIncrementY), dataLines[_level + _index], guiTextStyle);
            }

            GUI.Label(new Rect(achvPanelTextPos_X - Screen.width * 0.03f, panelPosY + paramOffsetX + _index * panelPosIncrementY - Screen.height*0.06f,
                panelTextWidth * 1.3f, panelPosIncrementY), "Complete to unlock Bonus!", guiTextStyle);

            if (achvStatus[_level + _index] == 1)
            {
                GUI.DrawTexture(new Rect(achvBuyButtonPos_X + (paramOffsetY * 1.0f), (Screen.width * 0.007f) + panelPosY + _index * panelPosIncrementY,
                Screen.width * 0.1f, Screen.width * 0.1f), tickIcon);
            }

            _index = 1;

            

            if (dataLines[_level + _index].Length <= 30)
            {
                GUI.Label(new Rect(achvPanelTextPos_X, paramOffsetX * 2.8f + panelPosY + paramOffsetX + _index * panelPosIncrementY,
                    panelTextWidth, panelPosIncrementY), dataLines[_level + _index], guiTextStyle);
            }
            else
            {
                GUI.Label(new Rect(achvPanelTextPos_X, paramOffsetX * 2.8f + panelPosY + _index * panelPosIncrementY,
                    panelTextWidth, panelPosIncrementY), dataLines[_level + _index], guiTextStyle);
            }



            if (achvStatus[_level + _index] == 1)
            {
                GUI.DrawTexture(new Rect(achvBuyButtonPos_X + (paramOffsetY * 1.0f), (paramOffsetX * 1.9f) + panelPosY + _index * panelPosIncrementY,
                Screen.width * 0.1f, Screen.width * 0.1f), tickIcon);
            }

            _index = 2;


            if (dataLines[_level + _index].Length <= 30)
            {
                GUI.Label(new Rect(achvPanelTextPos_X, paramOffsetX * 4.8f + panelPosY + paramOffsetX + _index * panelPosIncrementY,
                    panelTextWidth, panelPosIncrementY), dataLines[_level + _index], guiTextStyle);
            }
            else
            {
                GUI.Label(new Rect(achvPanelTextPos_X, paramOffsetX * 4.8f + panelPosY + _index * panelPosIncrementY,
                    panelTextWidth, panelPosIncrementY), dataLines[_level + _index], guiTextStyle);
            }


            if (achvStatus[_level + _index] == 1)
            {
                GUI.DrawTexture(new Rect(achvBuyButtonPos_X + (paramOffsetY * 1.01f), (paramOffsetX * 4) + panelPosY + _index * panelPosIncrementY,
                Screen.width * 0.1f, Screen.width * 0.1f), tickIcon);
            }
        }
    }

    /// <summary>
    /// Per-frame body of the game-over screen, run from OnGUI while gameCompleteScorePanelStatus is
    /// set. While showLevelNumAchvStatus holds, it slides the panel in and runs the 15 s repair
    /// countdown and its purchase paths. It draws the score, coins and current goals with 500-coin
    /// complete buttons, then the NEXT button and slide-out. The level-up banner and achievements
    /// page come after that block, outside it.
    /// </summary>
    private void updateGameOverStatsScreen()
    {        
        float panelTextWidth = Screen.width * 0.7f;
        if (showLevelNumAchvStatus)
        {   
            if (checkOnceForAchievementStatus == false)
            {
                priceOfRetryItem = 200;

                currLevelNum = levelNum;
                checkOnceForAchievementStatus = true;
            }


            // Each element eases toward its target by 1.9 × deltaTime of the remaining gap per
            // frame. At 60 fps that is about 3.2%, and a frame longer than about 0.53 s would
            // overshoot the target.
            achvPanelPos_X += ((Screen.width * 0.0f) - achvPanelPos_X) * 0.95f * Time.deltaTime * 2;
            achvLevelPos_X += ((Screen.width * 0.08f) - achvLevelPos_X) * 0.95f * Time.deltaTime * 2;
            achvLevelTextPos_X += ((Screen.width * 0.62f) - achvLevelTextPos_X) * 0.95f * Time.deltaTime * 2;
            achvScorePos_X += ((Screen.width * 0.3f) - achvScorePos_X) * 0.95f * Time.deltaTime * 2;
            achvPanelTextPos_X += ((Screen.width * 0.15f) - achvPanelTextPos_X) * 0.95f * Time.deltaTime * 2;
            achvPanelTextPricingPos_X += ((Screen.width * 0.857f) - achvPanelTextPricingPos_X) * 0.95f * Time.deltaTime * 2;
            achvNextButtonPos_X += ((Screen.width * 0.27f) - achvNextButtonPos_X) * 0.95f * Time.deltaTime * 2;
            achvRespawnButtonPos_X += ((Screen.width * 0.20f) - achvRespawnButtonPos_X) * 0.95f * Time.deltaTime * 2;
            achvBuyButtonPos_X += ((Screen.width * 0.77f) - achvBuyButtonPos_X) * 0.95f * Time.deltaTime * 2;
            achvGoldCoinPos_X += ((Screen.width * 0.45f) - achvGoldCoinPos_X) * 0.95f * Time.deltaTime * 2;
            achvGoldCounScorePos_X += ((Screen.width * 0.34f) - achvGoldCounScorePos_X) * 0.95f * Time.deltaTime * 2;

            // After the level is found complete, this waits 7 s and then adds the finished level's
            // summed reward to loadingScript.profile_user_xp and raises the level-up banner.
            if (achievementsForLevelComplete)            
            {
                if (!multfbstatus)
                {
                    if (multfbTimer >= 7.0f)
                    {
                        multfbTimer = 7.0f;
                        multfbstatus = true;
                        if (!showLevelUpStatus)
                        {
                            // showLevelUpStatus guards the reward so it is added once per banner.
                            // For level 2 the sum covers indices 3, 4 and 5: 5 + 5 + 5 = 15.
                            showLevelUpStatus = true;
                            //Distribute Reward XP of the level just finished
                            currRewardXP = achvRewardXP[3 * (currLevelNum - 1)] + achvRewardXP[3 * (currLevelNum - 1) + 1] + achvRewardXP[3 * (currLevelNum - 1) + 2];
                            Debug.Log("Reward XP: " + currRewardXP + "  -->  userxp was " + loadingScript.profile_user_xp);
                            loadingScript.profile_user_xp += currRewardXP;
                            Debug.Log("-----> post Reward, userxp now is " + loadingScript.profile_user_xp);
                        }
                    }
                    else
                    {
                        multfbTimer += Time.deltaTime;
                         
                    }
                }

                if (multfbstatus)
                {
                    if (multfbTimer <= 0.0f)
                    {
                        multfbTimer = 0.0f;
                        multfbstatus = false;
                        showLevelUpStatus = false;
                    }
                    else
                    {
                        multfbTimer += Time.deltaTime;    
                    }
                }
            }

            GameObject scoreHUD = GameObject.FindGameObjectWithTag("ingamehud");
            int _score = scoreHUD.GetComponent<ingameHud>().getGameScore();

            int _coinCount = scoreHUD.GetComponent<ingameHud>().getGoldCoinsCount();

            // Bar geometry is in whole pixels; on 1080 × 1920 the full width is 842 px (0.78 ×
            // 1080 = 842.4, rounded).
            int _respawnBarXpos = Mathf.RoundToInt(Screen.width*0.10f);
            int _respawnBarYpos = Mathf.RoundToInt(Screen.height * 0.80f - (Screen.width*0.03f));            
            int _respawnBarWidthFull = Mathf.RoundToInt(Screen.width * 0.78f);
            int _respawnBarHeight = Mathf.RoundToInt(Screen.height*0.035f);
            
            
            if (showRespawnStatus)
            {
                // The countdown lasts 15 s. On expiry the inner block runs once, because it clears
                // showRespawnStatus. It tells the multiplier object to show the loot result, stops
                // the ticker, sets music to half volume and runs the level-complete check.
                if (respawnTimer >= 15)
                {
                    respawnTimer = 15;

                    if (showRespawnStatus)
                    {
                        GameObject multiplierObj = GameObject.FindGameObjectWithTag("multiplierObj");
                        if (multiplierObj != null)
                        {
                            multiplierObj.GetComponent<multiplierScript>().setShowLootResultStatus(true);
                        }                        
                        showRespawnStatus = false;

                        if (audio.isPlaying) { audio.Stop(); }
                        GameObject menuMusicObj = GameObject.FindGameObjectWithTag("gamemusic");
                        menuMusicObj.GetComponent<gameMusicScript>().setVolume(0.5f);

                        //Check for achievments needed to Advance            
                        checkForLevelCompleteStatus();
                    }
                    // Puts NEXT off the right edge. On later frames the easing at the top of this
                    // method slides it back toward 27% of the width.
                    achvNextButtonPos_X = Screen.width * 1.5f;

                }
                else
                {
                    if (!stopRespawnTimerStatus)
                    {
                        respawnTimer += Time.deltaTime;
                        // The fill shrinks linearly: at 7.5 s on a 1080-wide screen it is (1 -
                        // 0.5) × 842 = 421 px. A paused timer freezes the bar at its last width.
                        currBarFill = Mathf.RoundToInt((1.0f - (respawnTimer / 15.0f)) * _respawnBarWidthFull);
                    }
                    // The bar is drawn only once loadingScript.style is set.
                    if (loadingScript.style != null)
                    {
                        GUI.Box(new Rect(_respawnBarXpos, _respawnBarYpos, _respawnBarWidthFull, _respawnBarHeight), string.Empty, respawnBGStyle);
                        GUI.Box(new Rect(_respawnBarXpos, _respawnBarYpos, currBarFill, _respawnBarHeight), string.Empty, respawnBarStyle);
                    }
                }
            }

            // The background is scaled from a 1080 × 1920 reference, so it spans exactly
            // Screen.width by Screen.height, shifted up by 3% of the width.
            float scaleX = Screen.width / 1080.0f;
            float scaleY = Screen.height / 1920.0f;


            GUI.DrawTexture(new Rect(achvPanelPos_X, -Screen.width * 0.03f, 1080.0f*scaleX, 1920.0f*scaleY), bgPanel);

            scoreMultiplier = loadingScript.profile_user_level;
            GUI.Button(new Rect(achvScorePos_X, Screen.height * 0.255f - Screen.width * 0.03f, Screen.width * 0.35f, 
                Screen.height * 0.15f), string.Empty + _score, guiTextScoreStyle);
            

            GUI.Button(new Rect(achvGoldCounScorePos_X, Screen.height*0.388f - Screen.width*0.03f, Screen.width * 0.35f, 
                Screen.height * 0.055f), string.Empty + _coinCount, guiTextScoreStyle);

            float panelPosY = Screen.height * 0.456f - Screen.width*0.00f;
            float panelPosIncrementY = Screen.height * 0.05f;
            guiTextStyle.normal.textColor = Color.white;
            guiTextStyleDone.normal.textColor = Color.white;

            float paramOffsetX = Screen.width*0.03f- Screen.width*0.00f;



            float paramOffsetY = Screen.width * 0.035f;


            // Same layout choice as showAchievementPanel; the two layouts below differ only in
            // vertical offsets.
            float tempRatio = (float)Screen.width / Screen.height;
            int tempPanelSize = 0;
            if (tempRatio > 0.6f)
            {
                tempPanelSize = 0;
            }
            else
            {
                tempPanelSize = 1;
            }
            if (Application.platform == RuntimePlatform.Android)
            {
                tempPanelSize = 1;
            }

            if (tempPanelSize == 0)
            {
                int _index = 0;
                int _level = (displaylevelNum - 1) * 3;


                // A sum at or past the last index becomes the last index, so a row never reads
                // past dataLines. With 38 goals the cap of 12 keeps _level at 33 or below, and
                // rows 33 to 35 pass through unchanged.
                int _modVal = _level;
                if ((_modVal + _index) >= totalAchievementCount - 1)
                {
                    _modVal = totalAchievementCount - 1;
                }
                else
                {
                    _modVal += _index;
                }

                if (dataLines[_modVal].Length <= 30)
                {
                    GUI.Label(new Rect(achvPanelTextPos_X, panelPosY + paramOffsetX*1 + _index * panelPosIncrementY,
                        panelTextWidth, panelPosIncrementY), dataLines[_modVal], guiTextStyle);
                }
                else
                {
                    GUI.Label(new Rect(achvPanelTextPos_X, panelPosY + paramOffsetX * 2 + _index * panelPosIncrementY,
                        panelTextWidth, panelPosIncrementY), dataLines[_modVal], guiTextStyle);
                }

                

                if (achvStatus[_modVal] == 1)
                {
                    GUI.DrawTexture(new Rect(achvBuyButtonPos_X + (paramOffsetY * 1.0f), Screen.width*0.03f + panelPosY + _index * panelPosIncrementY - Screen.width*0.03f,
                    Screen.width * 0.1f, Screen.width * 0.1f), tickIcon);
                }
                else
                {

                    // Completes this goal for a flat 500 gold coins when the total covers it: the
                    // coins are deducted and the HUD count is refreshed. Otherwise the funds
                    // dialog opens. In both cases the three goals of currLevelNum are rechecked,
                    // so buying the last open one of the finished level starts the level-up.
                    if (GUI.Button(new Rect(achvBuyButtonPos_X * 0.5f, paramOffsetX*4 + panelPosY + _index * panelPosIncrementY,
                    Screen.width * 0.24f, Screen.height * 0.04f), string.Empty + 500, buyButtonStyle))
                    {
                        GameObject gSndRef = GameObject.FindGameObjectWithTag("gamesoundfx");
                        if (gSndRef != null) { gSndRef.GetComponent<gameSoundFXScript>().playClickSound(); }
                        loadingScript.setFlurryEvent("GameOverAchievementSkipButtonClick");
                        int _mode = 0;
                        int _price = 500;
                        int _balance = 0;
                        if (_mode == 0)
                        {
                            _balance = loadingScript.getTotalGoldCoins();
                        }
                        else
                        {
                            _balance = loadingScript.getTotalGems();
                        }

                        if (_price <= _balance)
                        {
                            if (_mode == 0)
                            {
                                loadingScript.deductFromTotalGoldCoins(_price);
                                GameObject.FindGameObjectWithTag("ingamehud").GetComponent<ingameHud>().refreshGoldCoinStatus();
                            }
                            else
                            {
                                loadingScript.deductFromTotalGems(_price);
                            }

                            // The status is saved straight away, so the purchase persists whether
                            // or not the level check then finds all three goals done.
                            achvStatus[_modVal] = 1;
                            PlayerPrefs.SetInt("achv" + _modVal, 1);
                        }
                        else
                        {
                            // A balance below 500 only opens the dialog; no status or balance
                            // changes.
                            if (showInsufficientFundsStatus == false) { showInsufficientFundsStatus = true; }
                        }

                        checkForLevelCompleteStatus();
                    }

                    GUI.DrawTexture(new Rect(achvPanelTextPricingPos_X*0.65f, paramOffsetX * 3.6f + panelPosY + _index * panelPosIncrementY + Screen.width*0.02f,
                    Screen.width * 0.035f, Screen.width * 0.035f), goldCoin);
                }

                // Rows 1 and 2 repeat row 0 with their own vertical offsets, and their buttons run
                // the same 500-coin purchase on their own index.
                _index = 1;

                _modVal = _level;
                if ((_modVal + _index) >= totalAchievementCount - 1)
                {
                    _modVal = totalAchievementCount - 1;
                }
                else
                {
                    _modVal += _index;
                }

                if (dataLines[_modVal].Length <= 30)
                {
                    GUI.Label(new Rect(achvPanelTextPos_X, paramOffsetX * 2.3f + panelPosY + paramOffsetX + _index * panelPosIncrementY,
                        panelTextWidth, panelPosIncrementY), dataLines[_modVal], guiTextStyle);
                }
                else
                {
                    GUI.Label(new Rect(achvPanelTextPos_X, paramOffsetX * 2.3f + panelPosY + paramOffsetX + _index * panelPosIncrementY,
                        panelTextWidth, panelPosIncrementY), dataLines[_modVal], guiTextStyle);
                }

        

                if (achvStatus[_modVal] == 1)
                {
                    GUI.DrawTexture(new Rect(achvBuyButtonPos_X + (paramOffsetY * 1.0f), paramOffsetX * 4.5f + panelPosY + _index * panelPosIncrementY - Screen.width*0.03f,
                    Screen.width * 0.1f, Screen.width * 0.1f), tickIcon);
                }
                else
                {

                    if (GUI.Button(new Rect(achvBuyButtonPos_X * 0.5f, paramOffsetX * 6f + paramOffsetX * 0.5f + panelPosY + _index * panelPosIncrementY,
                    Screen.width * 0.24f, Screen.height * 0.04f), string.Empty + 500, buyButtonStyle))
                    {
                        GameObject gSndRef = GameObject.FindGameObjectWithTag("gamesoundfx");
                        if (gSndRef != null) { gSndRef.GetComponent<gameSoundFXScript>().playClickSound(); }
                        loadingScript.setFlurryEvent("GameOverAchievementSkipButtonClick");
                        int _mode = 0;
                        int _price = 500;
                        int _balance = 0;
                        if (_mode == 0)
                        {
                            _balance = loadingScript.getTotalGoldCoins();
                        }
                        else
                        {
                            _balance = loadingScript.getTotalGems();
                        }

                        if (_price <= _balance)
                        {
                            if (_mode == 0)
                            {
                                loadingScript.deductFromTotalGoldCoins(_price);
                                GameObject.FindGameObjectWithTag("ingamehud").GetComponent<ingameHud>().refreshGoldCoinStatus();
                            }
                            else
                            {
                                loadingScript.deductFromTotalGems(_price);
                            }

                            achvStatus[_modVal] = 1;
                            PlayerPrefs.SetInt("achv" + _modVal, 1);
                        }
                        else
                        {
                            if (showInsufficientFundsStatus == false) { showInsufficientFundsStatus = true; }
                        }

                        checkForLevelCompleteStatus();
                    }
                    GUI.DrawTexture(new Rect(achvPanelTextPricingPos_X * 0.65f, paramOffsetX * 0.33f + paramOffsetX * 6f + panelPosY + _index * panelPosIncrementY +
                        Screen.width * 0.02f,
                    Screen.width * 0.035f, Screen.width * 0.035f), goldCoin);
                }

                _index = 2;

                _modVal = _level;
                if ((_modVal + _index) >= totalAchievementCount - 1)
                {
                    _modVal = totalAchievementCount - 1;
                }
                else
                {
                    _modVal += _index;
                }

                if (dataLines[_modVal].Length <= 30)
                {
                    GUI.Label(new Rect(achvPanelTextPos_X, paramOffsetX * 5f + panelPosY + paramOffsetX + _index * panelPosIncrementY,
                        panelTextWidth, panelPosIncrementY), dataLines[_modVal], guiTextStyle);
                }
                else
                {
                    GUI.Label(new Rect(achvPanelTextPos_X, paramOffsetX * 5f + panelPosY + paramOffsetX + _index * panelPosIncrementY,
                        panelTextWidth, panelPosIncrementY), dataLines[_modVal], guiTextStyle);
                }

                

                if (achvStatus[_modVal] == 1)
                {
                    GUI.DrawTexture(new Rect(achvBuyButtonPos_X + (paramOffsetY * 1.01f), (paramOffsetX * 7.5f) + panelPosY + _index * panelPosIncrementY - Screen.width*0.03f,
                    Screen.width * 0.1f, Screen.width * 0.1f), tickIcon);
                }
                else
                {

                    if (GUI.Button(new Rect(achvBuyButtonPos_X * 0.5f, paramOffsetX * 8.1f + paramOffsetX * 0.5f + panelPosY + _index * panelPosIncrementY,
                    Screen.width * 0.24f, Screen.height * 0.04f), string.Empty + 500, buyButtonStyle))
                    {
                        GameObject gSndRef = GameObject.FindGameObjectWithTag("gamesoundfx");
                        if (gSndRef != null) { gSndRef.GetComponent<gameSoundFXScript>().playClickSound(); }
                        loadingScript.setFlurryEvent("GameOverAchievementSkipButtonClick");
                        int _mode = 0;
                        int _price = 500;
                        int _balance = 0;
                        if (_mode == 0)
                        {
                            _balance = loadingScript.getTotalGoldCoins();
                        }
                        else
                        {
                            _balance = loadingScript.getTotalGems();
                        }

                        if (_price <= _balance)
                        {
                            if (_mode == 0)
                            {
                                loadingScript.deductFromTotalGoldCoins(_price);
                                GameObject.FindGameObjectWithTag("ingamehud").GetComponent<ingameHud>().refreshGoldCoinStatus();
                            }
                            else
                            {
                                loadingScript.deductFromTotalGems(_price);
                            }

                            achvStatus[_modVal] = 1;
                            PlayerPrefs.SetInt("achv" + _modVal, 1);
                        }
                        else
                        {
                            if (showInsufficientFundsStatus == false) { showInsufficientFundsStatus = true; }
                        }

                        checkForLevelCompleteStatus();
                    }

                    GUI.DrawTexture(new Rect(achvPanelTextPricingPos_X * 0.65f, paramOffsetX * 0.34f + paramOffsetX * 8f + panelPosY + _index * panelPosIncrementY + 
                        Screen.width * 0.02f,
                    Screen.width * 0.035f, Screen.width * 0.035f), goldCoin);
                }
            }
            else
            {
                // The narrow layout repeats the three rows with larger vertical gaps; the purchase
                // logic matches the wide layout.
                int _index = 0;
                int _level = (displaylevelNum - 1) * 3;


                int _modVal = _level;
                if ((_modVal + _index) >= totalAchievementCount - 1)
                {
                    _modVal = totalAchievementCount - 1;
                }
                else
                {
                    _modVal += _index;
                }

                if (dataLines[_modVal].Length <= 30)
                {
                    GUI.Label(new Rect(achvPanelTextPos_X, panelPosY + paramOffsetX*2.5f + _index * panelPosIncrementY,
                        panelTextWidth, panelPosIncrementY), dataLines[_modVal], guiTextStyle);
                }
                else
                {
                    GUI.Label(new Rect(achvPanelTextPos_X, panelPosY + paramOffsetX * 2 + _index * panelPosIncrementY,
                        panelTextWidth, panelPosIncrementY), dataLines[_modVal], guiTextStyle);
                }

                

                if (achvStatus[_modVal] == 1)
                {
                    GUI.DrawTexture(new Rect(achvBuyButtonPos_X + (paramOffsetY * 1.0f), Screen.width*0.03f + panelPosY + _index * panelPosIncrementY - Screen.width*0.03f,
                    Screen.width * 0.1f, Screen.width * 0.1f), tickIcon);
                }
                else
                {

                    if (GUI.Button(new Rect(achvBuyButtonPos_X * 0.5f, paramOffsetX * 5f + panelPosY + _index * panelPosIncrementY,
                    Screen.width * 0.24f, Screen.height * 0.04f), string.Empty + 500, buyButtonStyle))
                    {
                        GameObject gSndRef = GameObject.FindGameObjectWithTag("gamesoundfx");
                        if (gSndRef != null) { gSndRef.GetComponent<gameSoundFXScript>().playClickSound(); }
                        loadingScript.setFlurryEvent("GameOverAchievementSkipButtonClick");
                        int _mode = 0;
                        int _price = 500;
                        int _balance = 0;
                        if (_mode == 0)
                        {
                            _balance = loadingScript.getTotalGoldCoins();
                        }
                        else
                        {
                            _balance = loadingScript.getTotalGems();
                        }

                        if (_price <= _balance)
                        {
                            if (_mode == 0)
                            {
                                loadingScript.deductFromTotalGoldCoins(_price);
                                GameObject.FindGameObjectWithTag("ingamehud").GetComponent<ingameHud>().refreshGoldCoinStatus();
                            }
                            else
                            {
                                loadingScript.deductFromTotalGems(_price);
                            }

                            achvStatus[_modVal] = 1;
                            PlayerPrefs.SetInt("achv" + _modVal, 1);
                        }
                        else
                        {
                            if (showInsufficientFundsStatus == false) { showInsufficientFundsStatus = true; }
                        }

                        checkForLevelCompleteStatus();
                    }
                    GUI.DrawTexture(new Rect(achvPanelTextPricingPos_X * 0.65f, paramOffsetX * 5f + panelPosY + _index * panelPosIncrementY + Screen.width * 0.02f,
                    Screen.width * 0.035f, Screen.width * 0.035f), goldCoin);
                }

                _index = 1;

                _modVal = _level;
                if ((_modVal + _index) >= totalAchievementCount - 1)
                {
                    _modVal = totalAchievementCount - 1;
                }
                else
                {
                    _modVal += _index;
                }

                if (dataLines[_modVal].Length <= 30)
                {
                    GUI.Label(new Rect(achvPanelTextPos_X, paramOffsetX * 4.5f + panelPosY + paramOffsetX + _index * panelPosIncrementY,
                        panelTextWidth, panelPosIncrementY), dataLines[_modVal], guiTextStyle);
                }
                else
                {
                    GUI.Label(new Rect(achvPanelTextPos_X, paramOffsetX * 4 + panelPosY + paramOffsetX + _index * panelPosIncrementY,
                        panelTextWidth, panelPosIncrementY), dataLines[_modVal], guiTextStyle);
                }



                if (achvStatus[_modVal] == 1)
                {
                    GUI.DrawTexture(new Rect(achvBuyButtonPos_X + (paramOffsetY * 1.0f), paramOffsetX * 4.5f + panelPosY + _index * panelPosIncrementY - Screen.width*0.03f,
                    Screen.width * 0.1f, Screen.width * 0.1f), tickIcon);
                }
                else
                {

                    if (GUI.Button(new Rect(achvBuyButtonPos_X * 0.5f, paramOffsetX * 7.65f + paramOffsetX * 0.5f + panelPosY + _index * panelPosIncrementY,
                    Screen.width * 0.24f, Screen.height * 0.04f), string.Empty + 500, buyButtonStyle))
                    {
                        GameObject gSndRef = GameObject.FindGameObjectWithTag("gamesoundfx");
                        if (gSndRef != null) { gSndRef.GetComponent<gameSoundFXScript>().playClickSound(); }
                        loadingScript.setFlurryEvent("GameOverAchievementSkipButtonClick");
                        int _mode = 0;
                        int _price = 500;
                        int _balance = 0;
                        if (_mode == 0)
                        {
                            _balance = loadingScript.getTotalGoldCoins();
                        }
                        else
                        {
                            _balance = loadingScript.getTotalGems();
                        }

                        if (_price <= _balance)
                        {
                            if (_mode == 0)
                            {
                                loadingScript.deductFromTotalGoldCoins(_price);
                                GameObject.FindGameObjectWithTag("ingamehud").GetComponent<ingameHud>().refreshGoldCoinStatus();
                            }
                            else
                            {
                                loadingScript.deductFromTotalGems(_price);
                            }

                            achvStatus[_modVal] = 1;
                            PlayerPrefs.SetInt("achv" + _modVal, 1);
                        }
                        else
                        {
                            if (showInsufficientFundsStatus == false) { showInsufficientFundsStatus = true; }
                        }

                        checkForLevelCompleteStatus();
                    }

                    GUI.DrawTexture(new Rect(achvPanelTextPricingPos_X * 0.65f, paramOffsetX * 0.45f + paramOffsetX * 7.65f + panelPosY + _index * panelPosIncrementY + 
                        Screen.width * 0.02f,
                    Screen.width * 0.035f, Screen.width * 0.035f), goldCoin);
                }

                _index = 2;

                _modVal = _level;
                if ((_modVal + _index) >= totalAchievementCount - 1)
                {
                    _modVal = totalAchievementCount - 1;
                }
                else
                {
                    _modVal += _index;
                }

                if (dataLines[_modVal].Length <= 30)
                {
                    GUI.Label(new Rect(achvPanelTextPos_X, paramOffsetX * 7.5f + panelPosY + paramOffsetX + _index * panelPosIncrementY,
                        panelTextWidth, panelPosIncrementY), dataLines[_modVal], guiTextStyle);
                }
                else
                {
                    GUI.Label(new Rect(achvPanelTextPos_X, paramOffsetX * 7f + panelPosY + paramOffsetX + _index * panelPosIncrementY,
                        panelTextWidth, panelPosIncrementY), dataLines[_modVal], guiTextStyle);
                }



                if (achvStatus[_modVal] == 1)
                {
                    GUI.DrawTexture(new Rect(achvBuyButtonPos_X + (paramOffsetY * 1.01f), (paramOffsetX * 7.5f) + panelPosY + _index * panelPosIncrementY - Screen.width*0.03f,
                    Screen.width * 0.1f, Screen.width * 0.1f), tickIcon);
                }
                else
                {

                    if (GUI.Button(new Rect(achvBuyButtonPos_X * 0.5f, paramOffsetX * 11.6f + paramOffsetX * 0.5f + panelPosY + _index * panelPosIncrementY -
                        Screen.width*0.03f,
                    Screen.width * 0.24f, Screen.height * 0.04f), string.Empty + 500, buyButtonStyle))
                    {
                        GameObject gSndRef = GameObject.FindGameObjectWithTag("gamesoundfx");
                        if (gSndRef != null) { gSndRef.GetComponent<gameSoundFXScript>().playClickSound(); }
                        loadingScript.setFlurryEvent("GameOverAchievementSkipButtonClick");
                        int _mode = 0;
                        int _price = 500;
                        int _balance = 0;
                        if (_mode == 0)
                        {
                            _balance = loadingScript.getTotalGoldCoins();
                        }
                        else
                        {
                            _balance = loadingScript.getTotalGems();
                        }

                        if (_price <= _balance)
                        {
                            if (_mode == 0)
                            {
                                loadingScript.deductFromTotalGoldCoins(_price);
                                GameObject.FindGameObjectWithTag("ingamehud").GetComponent<ingameHud>().refreshGoldCoinStatus();
                            }
                            else
                            {
                                loadingScript.deductFromTotalGems(_price);
                            }

                            achvStatus[_modVal] = 1;
                            PlayerPrefs.SetInt("achv" + _modVal, 1);
                        }
                        else
                        {
                            if (showInsufficientFundsStatus == false) { showInsufficientFundsStatus = true; }
                        }

                        checkForLevelCompleteStatus();
                    }

                   GUI.DrawTexture(new Rect(achvPanelTextPricingPos_X * 0.65f, paramOffsetX * 0.4f + paramOffsetX * 11.6f + panelPosY + _index * panelPosIncrementY + 
                       Screen.width*0.02f - Screen.width*0.03f,
                    Screen.width * 0.035f, Screen.width * 0.035f), goldCoin);
                }
            }


            // While the countdown runs, loadingScript's respawn purchase flow is driven from here
            // each frame, with the retry count passed along. Its status field is then polled, and
            // each handled value is set back to -1 so it acts only once.
            if (showRespawnStatus)
            {
                GameObject loadingObj = GameObject.FindGameObjectWithTag("loadingObj");
                loadingObj.GetComponent<loadingScript>().showInAppForRespawn(retryGameCount);
                // While a purchase is in progress the countdown and bar stay paused.
                if (loadingObj.GetComponent<loadingScript>().getRespawnInAppInProgress()) { stopRespawnTimerStatus = true; }
                // Status 0 restarts the countdown from 0 and lets it run again.
                if (loadingObj.GetComponent<loadingScript>().respawnInAppStatus == 0)
                {
                    stopRespawnTimerStatus = false;
                    loadingObj.GetComponent<loadingScript>().respawnInAppStatus = -1;
                    showRespawnStatus = true;
                    respawnTimer = 0;
                }

                // Status 1 performs the respawn as a paid repair does: it clears the funds
                // messages, flags respawnStatus, counts the retry and saves it.
                if (loadingObj.GetComponent<loadingScript>().respawnInAppStatus == 1)
                {
                    GameObject ingameHUD = GameObject.FindGameObjectWithTag("ingamehud");
                    ingameHUD.GetComponent<ingameHud>().setInsufficientFundsStatus(false);
                    loadingObj.GetComponent<loadingScript>().respawnInAppStatus = -1;
                    showInsufficientFundsStatus = false;
                    loadingScript.setFlurryEvent("GameOverRespawnSuccess");
                    stopRespawnTimerStatus = false;
                    loadingObj.GetComponent<loadingScript>().setRespawnInAppInProgress(false);
                    showRespawnStatus = false;
                    //Respawn the player
                    respawnStatus = true;
                    retryGameCount++;
                    PlayerPrefs.SetInt("Retries", retryGameCount);
                }
                // Status 2 clears the funds messages and the in-progress flag and restarts the
                // countdown from 0, without a respawn.
                if (loadingObj.GetComponent<loadingScript>().respawnInAppStatus == 2)
                {
                    GameObject ingameHUD = GameObject.FindGameObjectWithTag("ingamehud");
                    ingameHUD.GetComponent<ingameHud>().setInsufficientFundsStatus(false);
                    loadingObj.GetComponent<loadingScript>().respawnInAppStatus = -1;
                    showInsufficientFundsStatus = false;
                    stopRespawnTimerStatus = false;
                    loadingObj.GetComponent<loadingScript>().setRespawnInAppInProgress(false);
                    showRespawnStatus = true;
                    respawnTimer = 0;
                }

                //Respawn status clean up if Retry click first then OK
                if (respawnButtonStatus)
                {
                    GameObject ingameHUD = GameObject.FindGameObjectWithTag("ingamehud");
                    // When the HUD reports its OK press, the countdown paused by a failed repair
                    // click restarts from 0. The HUD flag is cleared so this runs once.
                    if (ingameHUD.GetComponent<ingameHud>().getOkButtonStatus())
                    {
                        respawnButtonStatus = false;
                        respawnTimer = 0;
                        ingameHUD.GetComponent<ingameHud>().setOkButtonStatus(false);
                        stopRespawnTimerStatus = false;
                    }
                }


                // A click pauses the timer. With enough gold the price is deducted, the respawn
                // flagged, the retry saved and the timer reset to 0. Otherwise the HUD's funds
                // message is shown and the timer stays paused until the HUD's OK is seen above.
                if (GUI.Button(new Rect(achvRespawnButtonPos_X, Screen.height * 0.83f, Screen.width * 0.6f, Screen.height * 0.06f),
                    "Repair for " + priceOfRetryItem, guiTextStyleRespawn))
                {
                    stopRespawnTimerStatus = true;
                    respawnButtonStatus = true;
                    GameObject gSndRef = GameObject.FindGameObjectWithTag("gamesoundfx");
                    if (gSndRef != null) { gSndRef.GetComponent<gameSoundFXScript>().playClickSound(); }
                    loadingScript.setFlurryEvent("GameOverRespawnButtonClick");
                    int totalGold = loadingScript.getTotalGoldCoins();

                    GameObject ingameHUD = GameObject.FindGameObjectWithTag("ingamehud");
                    if (priceOfRetryItem <= totalGold)
                    {
                        loadingScript.setFlurryEvent("GameOverRespawnSuccess");
                        Debug.Log("deduct for retry: " + priceOfRetryItem);
                        loadingScript.deductFromTotalGoldCoins(priceOfRetryItem);

                        ingameHUD.GetComponent<ingameHud>().refreshGoldCoinStatus();

                        showRespawnStatus = false;
                        //Respawn the player
                        respawnStatus = true;
                        retryGameCount++;
                        // The saved count feeds the price step in showAchievementForLevel for the
                        // next game over.
                        PlayerPrefs.SetInt("Retries", retryGameCount);
                        Debug.Log("retry count: " + PlayerPrefs.GetInt("Retries"));

                        stopRespawnTimerStatus = false;
                        respawnButtonStatus = false;
                        respawnTimer = 0;
                    }
                    else
                    {
                        ingameHUD.GetComponent<ingameHud>().setInsufficientFundsStatus(true);
                    }
                }
                GUI.DrawTexture(new Rect(achvRespawnButtonPos_X + Screen.width * 0.52f, Screen.height * 0.845f, 
                        Screen.width * 0.045f, Screen.width * 0.045f), goldCoin);
            }


            // NEXT appears only after the countdown expires or a respawn is bought.
            if (showRespawnStatus == false)
            {
                if (GUI.Button(new Rect(achvNextButtonPos_X, Screen.height * 0.86f, Screen.width * 0.4f, Screen.height * 0.07f), "NEXT", guiTextStyleRespawn))
                {
                    GameObject gSndRef = GameObject.FindGameObjectWithTag("gamesoundfx");
                    if (gSndRef != null) { gSndRef.GetComponent<gameSoundFXScript>().playClickSound(); }
                    startTransitionOutStatus = true;
                }
            }

            

            // Slides the elements three or four screen widths off to the right. After 4 s it
            // reports NEXT through getNextButtonPressStatus and restores menu music at full
            // volume.
            if (startTransitionOutStatus)
            {
                achvPanelPos_X += ((Screen.width * 3.0f) - achvPanelPos_X) * 0.95f * Time.deltaTime * 2;
                achvLevelPos_X += ((Screen.width * 3.0f) - achvLevelPos_X) * 0.95f * Time.deltaTime * 2;
                achvLevelTextPos_X += ((Screen.width * 3.0f) - achvLevelTextPos_X) * 0.95f * Time.deltaTime * 2;
                achvScorePos_X += ((Screen.width * 3.0f) - achvScorePos_X) * 0.95f * Time.deltaTime * 2;
                achvNextButtonPos_X += ((Screen.width * 3.0f) - achvNextButtonPos_X) * 0.95f * Time.deltaTime * 2;
                achvPanelTextPos_X += ((Screen.width * 3.0f) - achvPanelTextPos_X) * 0.95f * Time.deltaTime * 2;
                achvPanelTextPricingPos_X += ((Screen.width * 3.0f) - achvPanelTextPricingPos_X) * 0.95f * Time.deltaTime * 2;
                achvBuyButtonPos_X += ((Screen.width * 4.0f) - achvBuyButtonPos_X) * 0.95f * Time.deltaTime * 2;
                achvGoldCoinPos_X += ((Screen.width * 4.0f) - achvGoldCoinPos_X) * 0.95f * Time.deltaTime * 2;
                achvGoldCounScorePos_X += ((Screen.width * 3.0f) - achvGoldCounScorePos_X) * 0.95f * Time.deltaTime * 2;

                if (transitionDelayTimer >= 4.0f)
                {
                    nextButtonStatus = true;
                    GameObject menuMusicObj = GameObject.FindGameObjectWithTag("gamemusic");
                    menuMusicObj.GetComponent<gameMusicScript>().playMenuMusic();
                    menuMusicObj.GetComponent<gameMusicScript>().setVolume(1.0f);
                }
                else
                {
                    transitionDelayTimer += Time.deltaTime;    
                }
                
            }
        
        }


        // Follows the saved level except while the banner plays, so the rows keep the finished
        // level's goals until the banner ends; the cap matches the one in Start.
        if (!showLevelUpStatus)
        {
            displaylevelNum = Mathf.Min(PlayerPrefs.GetInt("PlayerLevelNum"), totalAchievementCount / 3);
        }

        // The banner eases in while the timer counts to 6 s, then the timer counts back down. It
        // holds until 4 s remain, slides out over the last 4 s, and ends at 0, about 8 s in total.
        if (showLevelUpStatus)
        {
            if (!leveluptransitionOutStatus)
            {
                if (leveluptimer >= 6.0f)
                {
                    leveluptransitionOutStatus = true;
                }
                else
                {
                    leveluptimer += Time.deltaTime;    
                    achvLevelUpTextPos += ((Screen.width * 0.45f) - achvLevelUpTextPos) * 0.95f * Time.deltaTime * 2;
                    missionCompleteTextPos += ((0.0f) - missionCompleteTextPos) * 0.95f * Time.deltaTime * 2;
                    levelUpPanelHeight += ((Screen.height * 0.235f) - levelUpPanelHeight) * 0.9f * Time.deltaTime * 2;
                    levelUpPanelWidth += ((Screen.width) - levelUpPanelWidth) * 0.9f * Time.deltaTime * 2;
                }
            }
            else
            {
                if (leveluptimer <= 0.0f)
                {
                    leveluptimer = 0.0f;
                    leveluptransitionOutStatus = false;
                    showLevelUpStatus = false;
                }
                else
                {
                    leveluptimer -= Time.deltaTime;
                    
                    
                    if (leveluptimer <= 4.0f)
                    {
                        achvLevelUpTextPos += ((Screen.width * 2.65f) - achvLevelUpTextPos) * 0.95f * Time.deltaTime * 2;
                        missionCompleteTextPos += ((Screen.width * 2.65f) - missionCompleteTextPos) * 0.95f * Time.deltaTime * 2;
                        levelUpPanelHeight += ((0) - levelUpPanelHeight) * 0.9f * Time.deltaTime * 2;
                        levelUpPanelWidth += ((0) - levelUpPanelWidth) * 0.9f * Time.deltaTime * 2;
                    }
                }
            }
            levelUpPanelHeight = Screen.height * 0.195f;

            GUI.DrawTexture(new Rect(0.0f, Screen.height * 0.45f, levelUpPanelWidth, levelUpPanelHeight), achvPanel);
            GUI.Label(new Rect(missionCompleteTextPos, Screen.height * 0.40f, Screen.width * 1.0f, Screen.height * 0.15f), "Mission Completed!", bigTextStyle);
            GUI.Label(new Rect(missionCompleteTextPos, Screen.height * (0.40f + 0.063f), Screen.width * 1, Screen.height * 0.15f), "+1", bigTextStyle);
            GUI.DrawTexture(new Rect(missionCompleteTextPos + Screen.width * 0.55f, Screen.height * (0.40f + 0.053f),
                        Screen.width * 0.2f, Screen.height * 0.2f), cashIcon);
        }

        //-------------- Achievement Page

        if (achStateShow == 0)
        {
            

            int i=0;
            // Assigning the skin's scrollView style changes it for any later GUI call that uses
            // GUI.skin, not just this page.
            GUI.skin.scrollView = guiStyle;

            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), bgTexture);

            GUI.Box(new Rect(0, 0, Screen.width, 60), "Achievements", guiHeaderstyle);

            if (GUI.Button(new Rect(Screen.width - Screen.width / 8, 0, Screen.width / 8, Screen.height / 10), backArrowTexture, backButtonStyle))
            {
                loadingScript.setBG(true, "homeScene", 200, true);
            }

            // The content is one 60 px row per goal below a 60 px header; for example, 38 goals
            // make 2280 px of rows to scroll.
            scrollViewPos = GUI.BeginScrollView(new Rect(0, 60, Screen.width, Screen.height - 60), scrollViewPos, new Rect(0, 0, panelTextWidth, totalAchievementCount * 60));

            for (i = 0; i < totalAchievementCount; i++)
            {

                // Done goals use guiTextStyleDone. The rows are drawn as buttons, but their click
                // results are not read.
                if (achvStatus[i] == 1)
                {
                    GUI.Button(new Rect(0, 0 + i * 60, panelTextWidth, 60), dataLines[i], guiTextStyleDone);
                }
                else
                {
                    GUI.Button(new Rect(0, 0 + i * 60, panelTextWidth, 60), dataLines[i], guiTextStyle);
                }
                
            }


            GUI.EndScrollView();
        }
        
        
    }

    /// <summary>
    /// Raises the saved level by one, up to 12, passes it to the player car and grants 1 gem. The gem matches
    /// the "+1" drawn on the level-up banner.
    /// </summary>
    private void updateLevelUpStats()
    {
        //after score update, increment level            
        levelNum = PlayerPrefs.GetInt("PlayerLevelNum") + 1;
        // At level 12 the level stays 12, but a completed check still grants the gem below.
        if (levelNum >= 12)
        {
            levelNum = 12;
        }
        PlayerPrefs.SetInt("PlayerLevelNum", levelNum);        
        playerObjRef.GetComponent<playerCarScript>().setPlayerLevelNum(levelNum);

        loadingScript.addToTotalGems(1);
        Debug.Log("Mission Completed!, added +1 cash, -----total cash: " + loadingScript.getTotalGems());
    }

    public void setGameCompleteScorePanelStatus(bool _status)
    {
        gameCompleteScorePanelStatus = _status;
    }

    public void showBlankBGStatus(bool _status)
    {
        blankBGStatus = _status;
    }

    /// <summary>
    /// Calls run in drawing order, so later ones cover earlier ones: the dark background, the
    /// game-over screen, the start panel, the unlock popup, then the funds dialog on top.
    /// </summary>
    void OnGUI()
    {
        if (playerObjRef == null)
        {
            playerObjRef = GameObject.FindGameObjectWithTag("Player");
        }
        if (playerObjRef != null)
        { 
            if (blankBGStatus)
            {
                GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), fullScreenDarkBG);
            }
        }
        // The stats screen runs before the one-shot block below, and both consume
        // checkOnceForAchievementStatus, so whichever first sees it false in a frame takes it.
        if(gameCompleteScorePanelStatus)
        {
            updateGameOverStatsScreen();
        }

        // The one-shot per game over captures the level and turns on the score panel of the object
        // tagged achvMod. It submits the score unless loadingScript is offline, and then asks
        // loadingScript to set up the game-over map.
        if (gameTargetLootResultStatus)
        {
            if (checkOnceForAchievementStatus == false)
            {
                currLevelNum = levelNum;
                checkOnceForAchievementStatus = true;

                GameObject achvModForScore = GameObject.FindGameObjectWithTag("achvMod");
                if (achvModForScore != null)
                {
                    achvModForScore.GetComponent<achvScript>().setGameCompleteScorePanelStatus(true);
                }

                if (!loadingScript.isOffline)
                {
                    GameObject loadingObj = GameObject.FindGameObjectWithTag("loadingObj");
                    loadingObj.GetComponent<loadingScript>().updateScore();
                }

                loadingScript.setupMap("gameOverScene");
            }
        }

        if (showAchvPanelStatus)
        {
            showAchievementPanel();
        }

        // Called on every GUI pass; it draws only while an unlock is being shown.
        updateAchvPanel();

        drawErrorMsgs();

    }

    /// <summary>
    /// Escape or OK closes the dialog and resumes a paused countdown. The Escape path returns
    /// before the OK button is drawn in that pass.
    /// </summary>
    private void drawErrorMsgs()
    {
        if (showInsufficientFundsStatus)
        {
            GUI.Box(new Rect(0, Screen.height*0.40f + Screen.height*0.1f, Screen.width, Screen.height * 0.2f), string.Empty, errorMsgBGStyle);
            GUI.Label(new Rect(0, Screen.height * 0.33f + Screen.height * 0.1f, Screen.width, Screen.height * 0.2f), "Not enough funds to purchase this item.", errorMsgStyle);
            
            
            if (Input.GetKeyUp(KeyCode.Escape))
            {                
                showInsufficientFundsStatus = false;
                stopRespawnTimerStatus = false;
                return;
            }


            if (GUI.Button(new Rect(Screen.width * 0.5f - Screen.width * 0.1f, Screen.height * 0.50f + Screen.height * 0.1f, Screen.width * 0.2f, Screen.height * 0.08f), "OK", okButtonStyle))
            {
                GameObject gSndRef = GameObject.FindGameObjectWithTag("gamesoundfx");
                if (gSndRef != null) { gSndRef.GetComponent<gameSoundFXScript>().playClickSound(); }
                showInsufficientFundsStatus = false;
                stopRespawnTimerStatus = false;
            }
        }
    }

    /// <summary>
    /// Clears the level-complete guard and the reward delay so a new run can be judged; goal
    /// statuses are not touched.
    /// </summary>
    private void resetAtStart()
    {
        achievementsForLevelComplete = false;
        multfbTimer = 0.0f;
        multfbstatus = false;
        showLevelUpStatus = false;
    }

    /// <summary>
    /// Called from checkAchv every 3 s. While a run is on, the level-complete and reward flags
    /// are cleared so the next game over can award again; the game-over panel keeps them.
    /// </summary>
    private void updateAchievementCheck()
    {
        // Runs only between game start and game over as the player car reports them.
        if (playerObjRef.GetComponent<playerCarScript>().getStartGameStatus() && !playerObjRef.GetComponent<playerCarScript>().getGameOverStatus())
        {
            resetAtStart();
        }

        levelNum = PlayerPrefs.GetInt("PlayerLevelNum");

        // First of the level's three goal indices; level 1 reads 0, 1 and 2.
        int _level = (levelNum - 1) * 3;


        // Stops when the level has no full triple: with 38 goals level 12 reads 33 to 35, while
        // level 13 would need index 38 > 37 and returns here.
        if (_level + 2 > totalAchievementCount - 1)
        {
            return;
        }


        if (levelNum == 0)
        {
            levelNum = 1;
            PlayerPrefs.SetInt("PlayerLevelNum", levelNum);
        }

        // Only unfinished goals are checked. A hit sets the status to 1, so the popup fires once
        // per goal, and a later hit in the same pass overwrites triggerAchvIndex.
        if (achvStatus[_level] == 0)
        {
            int _firstDone = checkAchievementComplete(_level);
            if (_firstDone == 1)
            {
                triggerAchvStatus = true;
                triggerAchvIndex = _level;
            }
        }

        if (achvStatus[_level + 1] == 0)
        {
            int _secondDone = checkAchievementComplete(_level + 1);
            if (_secondDone == 1)
            {
                triggerAchvStatus = true;
                triggerAchvIndex = _level + 1;
            }
        }

        if (achvStatus[_level + 2] == 0)
        {
            int _thirdDone = checkAchievementComplete(_level + 2);
            if (_thirdDone == 1)
            {
                triggerAchvStatus = true;
                triggerAchvIndex = _level + 2;
            }
        }
    }

    /// <summary>
    /// Tests one goal, chosen by index, against live run counters on the player car, HUD, coin and
    /// powerup objects. Indices 3, 7, 17, 18, 19, 27 and 36 use saved prefs or loadingScript's
    /// login flag instead. The status only moves from 0 to 1, so a goal stays done once met.
    /// Returns 0 or 1, which checkForLevelCompleteStatus multiplies.
    /// </summary>
    private int checkAchievementComplete(int _achvNum)
    {


        GameObject gObj;

        // Indices past the last goal report 0 without touching the array.
        if (_achvNum > totalAchievementCount - 1) { return 0; }

        if (_achvNum == 0)
        {
            gObj = GameObject.FindGameObjectWithTag("coinsMod");
            int _gdCoinsCount = gObj.GetComponent<coinsScript>().getCurrentGoldCollected();
            if (_gdCoinsCount >= 10)
            {
                achvStatus[_achvNum] = 1;
            }
        }

        if (_achvNum == 1)
        {
            int _distanceTravelled = playerObjRef.GetComponent<playerCarScript>().getDistanceTravelled();
            if (_distanceTravelled >= 3218)
            {
                achvStatus[_achvNum] = 1;
            }
        }

        if (_achvNum == 2)
        {
            GameObject ingameHUD = GameObject.FindGameObjectWithTag("ingamehud");
            int _gameScore = ingameHUD.GetComponent<ingameHud>().getGameScore();
            if (_gameScore >= 10000)
            {
                achvStatus[_achvNum] = 1;
            }
        }

        if (_achvNum == 3)
        {
            if (loadingScript.isLoggedInFB)
            {
                achvStatus[_achvNum] = 1;
            }
        }

        if (_achvNum == 4)
        {
            int _frenzyCrashCount = playerObjRef.GetComponent<playerCarScript>().getFrenzyCrashCount();
            if (_frenzyCrashCount > 0)
            {
                achvStatus[_achvNum] = 1;
            }
        }

        if (_achvNum == 5)
        {
            int _nearMissCount = playerObjRef.GetComponent<playerCarScript>().getNearMissCount();
            if (_nearMissCount >= 5)
            {
                achvStatus[_achvNum] = 1;
            }
        }

        if (_achvNum == 6)
        {
            int _distanceTravelled = playerObjRef.GetComponent<playerCarScript>().getDistanceTravelled();
            if (_distanceTravelled >= 8045)
            {
                achvStatus[_achvNum] = 1;
            }
        }

        if (_achvNum == 7)
        {
            if (PlayerPrefs.GetInt("POSTONWALL") == 1)
            {
                achvStatus[_achvNum] = 1;
            }
        }


        if (_achvNum == 8)
        {
            int _rampJumpCount = playerObjRef.GetComponent<playerCarScript>().getRampJumpCount();
            if (_rampJumpCount >= 3)
            {
                achvStatus[_achvNum] = 1;
            }
        }

        if (_achvNum == 9)
        {
            gObj = GameObject.FindGameObjectWithTag("powerupsMod");
            bool _magnet = gObj.GetComponent<powerupsScript>().getMagnetPowerupStatus();
            if (_magnet)
            {
                achvStatus[_achvNum] = 1;
            }
        }

        if (_achvNum == 10)
        {
            int _frenzyCrashCount = playerObjRef.GetComponent<playerCarScript>().getFrenzyCrashCount();
            if (_frenzyCrashCount >= 5)
            {
                achvStatus[_achvNum] = 1;
            }
        }

        if (_achvNum == 11)
        {
            GameObject ingameHUD = GameObject.FindGameObjectWithTag("ingamehud");
            int _gameScore = ingameHUD.GetComponent<ingameHud>().getGameScore();
            if (_gameScore >= 20000)
            {
                achvStatus[_achvNum] = 1;
            }
        }

        if (_achvNum == 12)
        {
            gObj = GameObject.FindGameObjectWithTag("powerupsMod");
            bool _shield = gObj.GetComponent<powerupsScript>().getShieldPowerupStatus();
            if (_shield)
            {
                achvStatus[_achvNum] = 1;
            }
        }

        if (_achvNum == 13)
        {
            float _touchDownTime = playerObjRef.GetComponent<playerCarScript>().getTouchDownTime();
            if (_touchDownTime >= 10.0f)
            {
                achvStatus[_achvNum] = 1;
            }
        }

        if (_achvNum == 14)
        {
            int _nearMissCount = playerObjRef.GetComponent<playerCarScript>().getNearMissCount();
            if (_nearMissCount >= 5)
            {
                achvStatus[_achvNum] = 1;
            }
        }

        if (_achvNum == 15)
        {
            int _shieldCrashCount = playerObjRef.GetComponent<playerCarScript>().getShieldCrashCount();
            if (_shieldCrashCount >= 5)
            {
                achvStatus[_achvNum] = 1;
            }

        }

        if (_achvNum == 16)
        {
            int _rollCount = playerObjRef.GetComponent<playerCarScript>().getRollCount();
            if (_rollCount > 0)
            {
                achvStatus[_achvNum] = 1;
            }
        }

        if (_achvNum == 17)
        {
            if(PlayerPrefs.GetInt("totalFriends") >= 3 && loadingScript.isLoggedInFB)
            {
                achvStatus[_achvNum] = 1;
            }
        }

        if (_achvNum == 18)
        {
            int _lvl0 = PlayerPrefs.GetInt("Upgrade1");
            int _lvl1 = PlayerPrefs.GetInt("Upgrade2");
            int _lvl2 = PlayerPrefs.GetInt("Upgrade3");

            // Any one of the three upgrade levels above 1 is enough; for example 1, 1, 2 completes
            // it.
            if (_lvl0 > 1 || _lvl1 > 1 || _lvl2 > 1)
            {
                achvStatus[_achvNum] = 1;
            }
        }

        if (_achvNum == 19)
        {
            if (loadingScript.isLoggedInFB)
            {
                achvStatus[_achvNum] = 1;
            }
        }

        if (_achvNum == 20)
        {
            GameObject ingameHUD = GameObject.FindGameObjectWithTag("ingamehud");
            int _gameScore = ingameHUD.GetComponent<ingameHud>().getGameScore();
            if (_gameScore >= 50000)
            {
                achvStatus[_achvNum] = 1;
            }
        }

        if (_achvNum == 21)
        {
            int _magnetUseCount = playerObjRef.GetComponent<playerCarScript>().getMagnetUseCount();
            if (_magnetUseCount >= 2)
            {
                achvStatus[_achvNum] = 1;
            }
        }


        if (_achvNum == 22)
        {
            int _frenzyCrashCount = playerObjRef.GetComponent<playerCarScript>().getFrenzyCrashCount();
            if (_frenzyCrashCount >= 10)
            {
                achvStatus[_achvNum] = 1;
            }
        }

        if (_achvNum == 23)
        {
            bool _respawnStatus = playerObjRef.GetComponent<playerCarScript>().getRespawnDoneStatus();
            if (_respawnStatus)
            {
                achvStatus[_achvNum] = 1;
            }
        }

        if (_achvNum == 24)
        {
            int _rampJumps = playerObjRef.GetComponent<playerCarScript>().getRampJumpCount();
            if (_rampJumps >= 15)
            {
                achvStatus[_achvNum] = 1;
            }
        }

        if (_achvNum == 25)
        {
            int _fm = playerObjRef.GetComponent<playerCarScript>().getFrenzyModeActivateCount();
            if (_fm >= 2)
            {
                achvStatus[_achvNum] = 1;
            }
        }


        if (_achvNum == 26)
        {
            gObj = GameObject.FindGameObjectWithTag("coinsMod");
            int _gdCoinsCount = gObj.GetComponent<coinsScript>().getCurrentGoldCollected();
            if (_gdCoinsCount >= 50)
            {
                achvStatus[_achvNum] = 1;
            }
        }

        if (_achvNum == 27)
        {
            int _numCarsPurchased = PlayerPrefs.GetInt("CarPurchased");
            if (_numCarsPurchased > 0)
            {
                achvStatus[_achvNum] = 1;
            }
        }


        if (_achvNum == 28)
        {
            int _crash = playerObjRef.GetComponent<playerCarScript>().getCarCrashCountCount();
            if (_crash >= 10)
            {
                achvStatus[_achvNum] = 1;
            }
        }

        if (_achvNum == 29)
        {
            int _distanceTravelled = playerObjRef.GetComponent<playerCarScript>().getDistanceTravelled();
            if (_distanceTravelled >= 16090)
            {
                achvStatus[_achvNum] = 1;
            }
        }

        if (_achvNum == 30)
        {
            float _touchDownTime = playerObjRef.GetComponent<playerCarScript>().getTouchDownTime();
            if (_touchDownTime >= 30.0f)
            {
                achvStatus[_achvNum] = 1;
            }
        }

        if (_achvNum == 31)
        {
            int _nearMissCount = playerObjRef.GetComponent<playerCarScript>().getNearMissCount();
            if (_nearMissCount >= 10)
            {
                achvStatus[_achvNum] = 1;
            }
        }

        if (_achvNum == 32)
        {
            GameObject ingameHUD = GameObject.FindGameObjectWithTag("ingamehud");
            int _gameScore = ingameHUD.GetComponent<ingameHud>().getGameScore();
            if (_gameScore >= 100000)
            {
                achvStatus[_achvNum] = 1;
            }
        }

        if (_achvNum == 33)
        {
            int _nearMissCount = playerObjRef.GetComponent<playerCarScript>().getNearMissCountDuringPBMode();
            if (_nearMissCount >= 5)
            {
                achvStatus[_achvNum] = 1;
            }
        }

        if (_achvNum == 34)
        {
            int _fmCount = playerObjRef.GetComponent<playerCarScript>().getFrenzyModeActivateCount();
            if (_fmCount >= 4)
            {
                achvStatus[_achvNum] = 1;
            }
        }

        if (_achvNum == 35)
        {
            int _rightRoll = playerObjRef.GetComponent<playerCarScript>().getRightRollCount();
            int _rightRollCheck = playerObjRef.GetComponent<playerCarScript>().getRightRollCount();
            if (_rightRoll >= 2 && _rightRollCheck >= 2)
            {
                achvStatus[_achvNum] = 1;
            }
        }

        if (_achvNum == 36)
        {
            int _tempPurchased1 = PlayerPrefs.GetInt("CarPurchased1");
            int _tempPurchased2 = PlayerPrefs.GetInt("CarPurchased2");
            int _tempPurchased3 = PlayerPrefs.GetInt("CarPurchased3");
            int _tempPurchased4 = PlayerPrefs.GetInt("CarPurchased4");

            // All four purchase flags must equal exactly 1.
            if (_tempPurchased1 == 1 && _tempPurchased2 == 1 && _tempPurchased3 == 1 && _tempPurchased4 == 1)
            {
                achvStatus[_achvNum] = 1;
            }
        }

        if (_achvNum == 37)
        {
            int _shieldHit = playerObjRef.GetComponent<playerCarScript>().getShieldCrashCount();
            if (_shieldHit >= 10)
            {
                achvStatus[_achvNum] = 1;
            }
        }

        // Each call on a done goal saves its key and, on Android, sends the unlock for the Google
        // Play ID at the same index. This includes goals that were already done before the call.
        if (achvStatus[_achvNum] == 1)
        {
            PlayerPrefs.SetInt("achv" + _achvNum, 1);

            if (Application.platform == RuntimePlatform.Android)
            {
                PlayGameServices.unlockAchievement(achGooglePlay[_achvNum], true);
            }
        }

        return achvStatus[_achvNum];
    }
}
