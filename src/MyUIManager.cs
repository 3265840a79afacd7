/*
 * Drives the game's NGUI screens: the main menu and character select, the in-play HUD, the
 * game-over board, the settings and pause panels, and the cloud save/load dialog. Awake binds
 * click delegates and Start copies saved settings and character data from the GameData and
 * UserData singletons into labels, sprites and panels. SetUIPanel then switches between the
 * MAINMENU, PLAYGAME and GAMEOVER panel sets. During a run, Update drains the time gauge, and the
 * left and right handlers pass taps to GameManager and refresh the score labels. Character and EXP
 * purchases spend UserData coins and persist through ES2.Save, while cloud save and load go
 * through GPGSMgr.saveRestore, whose callbacks stop the progress-text coroutines.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MyUIManager : Singleton<MyUIManager>
{
    #region Define Struct

    /// <summary>
    /// Inspector references for two popups. The Lock* group is the "character acquired" popup
    /// filled by ShowTakeCharacterPopup, and the Lv* group is the level-up popup filled by
    /// CharacterLvupProc.
    /// </summary>
    [System.Serializable]
    public struct UICharacterPopup
    {
        public GameObject LockPopupPanel;
        public GameObject LockButtonExit;
        public GameObject LockShareBtn;
        public UISprite LockTitleText;
        public UISprite LockBackground;
        /// <summary>
        /// Played with the character's dash clip and stopped at once, so the popup shows a still
        /// frame of that clip.
        /// </summary>
        public tk2dSpriteAnimator LockCharacter;
        public UISprite LockName;
        public UILabel LockFeedText;
        public UILabel LockFeedNumber;
        public GameObject LvPopupPanel;
        public GameObject LvButtonExit;
        public GameObject LvShareBtn;
        public UISprite LvTitleText;
        public UISprite LvBackground;
        /// <summary>
        /// Its tk2dSprite sorting order is set to -1 while the lock popup is open and back to 1
        /// when the lock popup closes or a level-up popup opens.
        /// </summary>
        public tk2dSpriteAnimator LvCharacter;
        public UISprite LvName;
        public UILabel LvFeedText;
        public UILabel LvFeedNumber;
        /// <summary>
        /// Shown only when a level-up reaches level 4, where LvFeedNumber switches from the EXP
        /// reward to the coin reward.
        /// </summary>
        public GameObject LvCoinSpr;
    }

    /// <summary>
    /// Inspector references for the in-play HUD. NotBannerUI moves TopUI and LeftTopUI to fixed
    /// positions once an ad-removal purchase is active.
    /// </summary>
    [System.Serializable]
    public struct UIInGame
    {
        public GameObject TopUI;
        public GameObject LeftTopUI;
        public UILabel ScoreNumber;
        public UILabel ExpNumber;

        /// <summary>
        /// Visible only while UserData.nRevivalItem is above zero, through RevivalItemDisplay.
        /// </summary>
        public GameObject RevivalItem;

        // 시간 게이지 바.
        public GameObject TimeGuageObj;
        // 피버 게이지 바.
        public GameObject FeverGuageObj;
        public UISprite FeverGuageBar;

        /// <summary>
        /// The fill is the remaining play time. Update subtracts from it every frame, resets set it
        /// to 0.5, relay mode sets it to 1, and LvGuageBar changes its width by character level.
        /// </summary>
        public UISprite GuageBar;
        /// <summary>
        /// The fill mirrors GameMgrScript.fFeverGuage. The sprite names of this gauge and of
        /// FeverFaceBG are chosen per character in SetFerverGuageBG.
        /// </summary>
        public UISprite FeverFaceGuage;
        public UISprite FeverFaceBG;

        public GameObject FeverTap;
        /// <summary>
        /// Tapping this background is what actually enters fever mode (see Awake). Both FeverBG and
        /// FeverTap are hidden afterwards.
        /// </summary>
        public GameObject FeverBG;

        public OpeningMgr OpeningMgrScript;
        public GameObject TutorialDash;
        public GameObject TutorialMove;
        /// <summary>
        /// Extra gauge segments that LvGuageBar hides by level. Level 4 hides indices 0 to 5, so
        /// the array needs at least six entries.
        /// </summary>
        public GameObject[] LvAddGuage;

        /// <summary>
        /// The parents of AttackBtn and MoveBtn stay hidden until the tutorial background is
        /// tapped. SetSwitchButtonUI swaps their sprite names when the controls are switched.
        /// </summary>
        public GameObject AttackBtn;
        public GameObject MoveBtn;
        /// <summary>
        /// Hint arrows shown after the tutorial tap only while UserData.nGameCount is below 3. They
        /// are hidden again on pause and on every reset.
        /// </summary>
        public GameObject ArrowLeft;
        public GameObject ArrowRight;
        public GameObject LeftTouch;
        public GameObject RightTouch;
        public UILabel lbCoinCount;

        public GameObject RevivalObject;
        public UISprite RevivalTimeGuageBar;

        /// <summary>
        /// Hidden in Awake and in onResetButton. Nothing shown here turns it on.
        /// </summary>
        public GameObject StopText;
        public UISprite SkillGugae;
    }

    /// <summary>
    /// Inspector references for the settings panel toggles and for the cloud data dialog, whose
    /// text and buttons onSaveDataClick, onLoadDataClick and the completion callbacks rewrite.
    /// </summary>
    [System.Serializable]
    public struct UISettingButton
    {
        public GameObject SettingPanel;
        public GameObject SettingBtn;
        public GameObject HomeBtn;
        public GameObject RePlayBtn;
        public GameObject SoundBtn;
        public GameObject MusicBtn;
        public GameObject SwitchBtn;
        public GameObject SaveBtn;
        public GameObject LoadBtn;
        /// <summary>
        /// Clicking this backdrop closes settings exactly like RePlayBtn: time scale back to 1,
        /// ParentAnispr playing again, bSettingMenu cleared.
        /// </summary>
        public GameObject BlackBG;

        public GameObject DataPanel;
        public GameObject DataYesBtn;
        public GameObject DataNoBtn;
        public GameObject DataOKBtn;
        public UILabel DatatextInfo;
        /// <summary>
        /// Animated by the Saving and Loading coroutines with a cycling dot suffix, and hidden by
        /// the completion callbacks.
        /// </summary>
        public UILabel DatatextProgress;
    }

    /// <summary>
    /// Inspector references for the game-over reward area. ChageRewardUI and ShowBounsPanel pick
    /// which of these children are visible.
    /// </summary>
    [System.Serializable]
    public struct UIAdsMovie
    {
        public GameObject AdsMoviePanle;
        public GameObject WatchingButton;
        /// <summary>
        /// Paused and resumed together with time scale changes (GamePause, RePlayBtn, BlackBG,
        /// home, OnApplicationPause), so its animation follows the pause state.
        /// </summary>
        public UISpriteAnimation ParentAnispr;
        public UISprite RevivalSpr;
        public UISprite RelaySpr;
        public UISprite SpeechBubbleSpr;
        public UISprite BounsCoinSpr;
        public UILabel QuestionLabel;
        public UILabel MovieCoinNumber;
        public UILabel BonusNumber;
        public GameObject RewardPanel;
        public UILabel BonusCoinNumber;
        public UILabel BonusExpNumber;
        public GameObject BounusExpObj;
        public UISprite BonusRevivalSpr;
        public GameObject VideBouns;
        public GameObject FreeBouns;
        /// <summary>
        /// Visible on the game-over screen unless the high ad-removal flag is set. HideRemoveHigh
        /// hides it.
        /// </summary>
        public GameObject RemoveAdsIcon;
        public GameObject RemoveAdsPanel;
        /// <summary>
        /// HideRemoveAdsLow hides the low tier option and moves RemoveAdsHighPanel to a fixed
        /// position in its place.
        /// </summary>
        public GameObject RemoveAdsLowPanel;
        public GameObject RemoveAdsHighPanel;
    }

    /// <summary>
    /// Inspector references for the main menu and character select screen.
    /// </summary>
    [System.Serializable]
    public struct UIMainMenuInfo
    {
        public GameObject TopUI;
        public GameObject LeftTopUI;
        public GameObject CharArrowUpButton;
        public GameObject CharArrowDownButton;
        public GameObject BuyExpPanel;
        public GameObject BuyExpBtn;
        public GameObject BuyExpExitBtn;
        public GameObject BuyExpBgBtn;
        public UILabel BuyExpAddCount;
        public UILabel BuyExpPrice;
        public GameObject CenBuyExpBtn;
        public GameObject CenNotBuyExpBtn;
        /// <summary>
        /// Rebuilt by CharacterToChose from the locked character's unlock terms. It is cleared for
        /// the money, Facebook and empty terms.
        /// </summary>
        public UILabel LockedInfo;
        public UILabel ComingSoon;
        public UISprite Name;
        public UILabel LvNumber;
        public UILabel ExpNumber;
        public GameObject MovieAds;
        /// <summary>
        /// Opens BuyExpPanel. It is hidden at level 4 or above, and its x position is recomputed as
        /// ExpNumber.width + 150 whenever the EXP label changes.
        /// </summary>
        public GameObject PluseBtn;
        public GameObject FcaeBookShareLock;
        public GameObject FcaeBookShareBtn;
        public UILabel BestNumber;
        public UILabel TotalNumber;
        public UILabel BestRelayText;

        /// <summary>
        /// StartBtn is bound with += in Awake to onGameStart. Its sprite switches between the play
        /// and locked-play images in CharacterToChose and UsableCharacter.
        /// </summary>
        public GameObject StartBtn;
        // Exit
        public GameObject ExitYesBtn;
        public GameObject ExitNoBtn;
        // CrossPromotion Exit
        public GameObject ExitCrossYesBtn;
        public GameObject ExitCrossNoBtn;
        public UISprite ExitCrossBG;

        public UILabel lbCoinCount;
        public GameObject CharacterBuyBtn;
        public UILabel CharacterBuyMoney;
        public GameObject CharacterLockBuyBtn;
        public UILabel CharacterLockBuyMoney;

        public GameObject CharValue;
        /// <summary>
        /// SetIcon is called with the selected character in Start and in RenewalCharacterInfo.
        /// </summary>
        public SkillIcon cSkilIUIManager;


    }

    /// <summary>
    /// Inspector references for the game-over score board, filled in the GAMEOVER case of
    /// SetUIPanel.
    /// </summary>
    [System.Serializable]
    public struct UIGameOverScoreBoards
    {
        public GameObject   TopUI;
        public UILabel ScroeNumber;
        public UILabel BestNumber;
        public UILabel BestRelayText;
        public UILabel TotalNumber;
        public UILabel MonsterNumber;
        public UILabel ExpNumber;
        public UILabel CoinNumber;
        public UILabel UserTotalCoinNumber;
        public UISpriteAnimation aniCoin;
    }

    /// <summary>
    /// Inspector references for the game-over buttons and the review popup.
    /// </summary>
    [System.Serializable]
    public struct UIGameOverButton
    {
        /// <summary>
        /// Its TweenColor is enabled while any money-locked character is affordable
        /// (UsingStoreDisplay), otherwise reset to white.
        /// </summary>
        public GameObject CharShowBtn;

        public GameObject AchieveBtn;
        public GameObject RankingBtn;
        public GameObject ShareBtn;
        public GameObject ReviewBtn;
        public GameObject ReStartBtn;

        public UISprite TitleSprtie;
        public UISprite TitleShareSprtie;

        public GameObject MoreGames;

        /// <summary>
        /// Review flow: Yes opens the store, hides YesNoButton and shows ExitOK. OK then grants
        /// 1000 coins and closes the popup.
        /// </summary>
        public GameObject ReviewPopup;
        public GameObject YesNoButton;
        public GameObject ExitOK;
        public UILabel ReviewInfo;
    }

    #endregion

    #region Test
    /// <summary>
    /// Fever tap budget. Update adds deltaTime during fever, and TouchSpeedControl spends
    /// fTouchTime (0.04 s) for each accepted tap, so fever taps pass at most about 25 per second.
    /// Start and resets set it to fTouchTime so the first fever tap passes.
    /// </summary>
    float fTouchTotalTime = 0.0f;
    float fTouchTime      = 0.04f;
    private float TestTime;
    private int TestCount;
    #endregion

    #region Variable

    // Debug
    public UILabel DebugLabel;

    /// <summary>
    /// Gates onGameStart for the menu's selected character. It is true only when that character is
    /// acquired. This is separate from GameData.bGameStart, which Update checks.
    /// </summary>
    public bool bGameStart = false;

    private int _nowStairsCount         = 0;                                             //현재가 몇번째 계단인지 조사.
    /// <summary>
    /// Drain factor for the time gauge, read from BalaceDataScript.mGuageSpeed at index
    /// nGuageSpeedLV. Resets return it to index 0.
    /// </summary>
    private float _GuageBarSpeed        = 0;
    /// <summary>
    /// Index into mGuageSpeed. GuageSpeedCheack raises it and clamps it to the last entry, and both
    /// resets set it back to 0.
    /// </summary>
    public int nGuageSpeedLV            = 0;

    private float _addSpeed             = 0.08f;
    private float _maxAddSpeed          = 1.1f;
    private int _maxCount               = 20;
    private float _fStartSpped          = 0.12f;                                        // 증약세 초기 값
    private bool _isCheckAddSpeed       = true;
    private float _fTime                = 0;
    /// <summary>
    /// Level multiplier on the gauge drain. LvGuageBar picks one of GameDefines.fLVSpeed_1 to _4
    /// from the character's nDeshLv.
    /// </summary>
    private float _fLvSpeed             = GameDefines.fLVSpeed_1;                                     //증약세가 더해짐(레벨에 따른)

    public MyCharacterController PlayerScript;
    public BalanceData BalaceDataScript;

    //Script
    private GPGSMgr GPGS;
    private AdmobManager AdMob;

    /// <summary>
    /// Playback follows the music toggle. Entering fever lowers its volume to 0.6.
    /// </summary>
    public AudioSource AudioBGM;

    public UIMainMenuInfo MainMenuInfo;

    public GameObject OpeningPanel;
    public GameObject uiLock;
    public GameObject GameMgr;
    /// <summary>
    /// Reassigned in Start from the GameMgr object's GameManager component. Click handlers and
    /// resets call through it.
    /// </summary>
    public GameManager GameMgrScript;

    public ScreenShot ScreentShotScript;

    // Character Menu.
    public GameObject CharacterMenuPanel;

    public GameObject GameOverPanel;
    public UIGameOverScoreBoards GameOverScoreBoards;
    public UIGameOverButton GameOverButtons;

    public GameObject GameUIPanel;
    public UIInGame InGameUI;

    public UISettingButton SettingButtons;
    public GameObject SettingPanel;
    public GameObject PausePanel;

    // CrossPromotion <- Exit
    public GameObject ExitPanle;
    public GameObject CrossExit;

    public UISlider FeverGuage;

    //Character Popup
    public UICharacterPopup PopupUI;

    public UIAdsMovie AdsMovieUI;

    // Tutorial Text BackGround
    public GameObject uiTutorialBG;

    /// <summary>
    /// The character last committed to a run. Both resets copy it back into
    /// GameData.SelectCharacter, so browsing in the menu without starting a run is undone on
    /// return.
    /// </summary>
    public GameData.CHAR_ID ChoiceCharacter;

    #region  Cross Promotion Hopper2PilotExtreme
    /// <summary>
    /// Bundle identifiers and exit-panel sprite names for the two cross-promotion targets that
    /// setCrossExit chooses between.
    /// </summary>
    const string strPilot_BI = "com.SelriMex.PilotExtreme";
    const string strOhMyTouch_BI = "com.GalnoTia.TouchBox";
    const string strCrossPilot = "CrossExit_1";
    const string strCrossTouch = "CrossExit_2";
    #endregion

    #endregion

    #region Private Variable


    /// <summary>
    /// Opened by the review button and by Yes in the review popup, and passed to the screenshot
    /// coroutine by the share button.
    /// </summary>
    private string StoreURL_Android                     = "https://play.google.com/store/apps/details?id=com.examplegames.MaldivesFriends";
    private string StoreURL_IOS                         = "itms-apps://itunes.apple.com/WebObjects/MZStore.woa/wa/viewContentsUserReviews?type=Purple+Software&id=0000000000";

    /// <summary>
    /// Appended to a market "details?id=" link when the cross-promotion exit background is tapped.
    /// setCrossExit replaces it.
    /// </summary>
    private string strCross_BundleIdentifier            = "com.GalnoTia.MaldivesFighter";

    /// <summary>
    /// Elapsed-time counter shared by IE_ShowAdmobBanner and the Loading coroutine. onHomeClick
    /// sets it to 0.
    /// </summary>
    private float fTime                                 = 0;

    //Keep Save Or Load
    private bool g_bSave                                = false;

    // Saving 문구 애니메이션 관련 변수.
    string[] strSaving                                  = new string[3] { "Saving.", "Saving..", "Saving..." };
    string[] strLoading                                 = new string[3] { "Loading.", "Loading..", "Loading..." };
    /// <summary>
    /// Seconds each progress frame stays on screen before the next one.
    /// </summary>
    private float fAniSpeed                             = 0.3f;                                 // 텍스트 변경 시간.
    /// <summary>
    /// Set by the completion callbacks and polled by the Saving and Loading coroutines so they can
    /// stop.
    /// </summary>
    private bool bCompletedSave                         = false;
    private bool bCompletedLoad                         = false;

    //Add for Save Load
    private float fTimeText                             = 0;
    /// <summary>
    /// Frame counter shared by both progress coroutines. Each one sets it to 0 when it starts.
    /// </summary>
    int nCount                                          = 0;
    #endregion

    #region Function UI
    /// <summary>
    /// Per-frame HUD work. The fever visuals are refreshed even outside GameData.bGameStart so they
    /// stay in step with GameManager's gauge.
    /// </summary>
    private void Update()
    {
        if (Singleton<GameData>.Instance.bGameStart)
        {
            if (Singleton<GameData>.Instance.bFeverMode)
            {
                // Builds the tap budget that TouchSpeedControl spends. It only grows during fever,
                // which is the only mode where taps are throttled.
                fTouchTotalTime += Time.deltaTime;
            }

            // The gauge pauses during event loading, fever, a failed run, or the time-stop skill.
            // Otherwise it loses deltaTime * _GuageBarSpeed * _fLvSpeed of fill per frame. With
            // speed 0.1 and multiplier 1, a 0.5 fill empties in 5 seconds.
            if (!Singleton<GameData>.Instance.bEventModeLoading && !Singleton<GameData>.Instance.bFeverMode && !Singleton<GameData>.Instance.bGameFiled && !Singleton<SkillManager>.Instance.bTimeStop) {
                InGameUI.GuageBar.fillAmount -= Time.deltaTime * _GuageBarSpeed * _fLvSpeed;
            }
        }
        //피버타임이면 FeverGuage UI 값 처리.
        if (Singleton<GameData>.Instance.bFeverMode)
        {
            // During fever the slider, face fill and fever bar all copy GameMgrScript.fFeverGuage.
            // Outside fever, the tap handlers update the slider and face fill instead.
            FeverGuage.value = GameMgrScript.fFeverGuage;
            InGameUI.FeverFaceGuage.fillAmount = GameMgrScript.fFeverGuage;
            InGameUI.FeverGuageBar.fillAmount = GameMgrScript.fFeverGuage;
        }
    }

    /// <summary>
    /// Binds every click handler once per instance. Most use plain assignment, which replaces any
    /// earlier delegate; the start button is the one that uses +=.
    /// </summary>
    void Awake()
    {
        GameObject GPGSObj = GameObject.Find("GPGS");
        // Both references are needed later by leaderboard, achievement, save/load and ad calls.
        GPGS = GPGSObj.GetComponent<GPGSMgr>();
        AdMob = GPGSObj.GetComponent<AdmobManager>();

        UIEventListener.Get(MainMenuInfo.StartBtn).onClick += onGameStart;

        // The Facebook share button's handler returns immediately, so a click on it does nothing.
        UIEventListener.Get(MainMenuInfo.FcaeBookShareBtn).onClick = delegate(GameObject pGo)
        {
            return;
        };

        // Opens the EXP purchase panel and shows the buy or can't-buy button depending on the
        // current coin count.
        UIEventListener.Get(MainMenuInfo.PluseBtn).onClick = delegate(GameObject pGo)
        {
            MainMenuInfo.BuyExpPanel.SetActive(true);
            BuyExpPanelCheck();

            return;
        };

        UIEventListener.Get(MainMenuInfo.BuyExpExitBtn).onClick = delegate(GameObject pGo)
        {
            MainMenuInfo.BuyExpPanel.SetActive(false);

            return;
        };

        UIEventListener.Get(MainMenuInfo.BuyExpBgBtn).onClick = delegate(GameObject pGo)
        {
            MainMenuInfo.BuyExpPanel.SetActive(false);

            return;
        };

        // The purchase itself, including the coin check, happens in BuyExpProc.
        UIEventListener.Get(MainMenuInfo.BuyExpBtn).onClick = delegate(GameObject pGo)
        {
            BuyExpProc();
            return;
        };

        // 피버 준비.
        UIEventListener.Get(InGameUI.FeverBG).onClick = delegate(GameObject pGo)
        {
            // Enters fever and clears the event-loading and failed flags, so Update stops draining
            // the time gauge and starts mirroring the fever gauge.
            Singleton<GameData>.Instance.bFeverMode = true;
            Singleton<GameData>.Instance.bEventModeLoading = false;
            Singleton<GameData>.Instance.bGameFiled = false;
            InGameUI.FeverBG.SetActive(false);
            InGameUI.FeverTap.SetActive(false);

            // Lowers the background music during fever. Nothing shown here raises it back.
            MyUIManager.Instance.AudioBGM.volume = 0.6f;
            return;
        };

        //캐릭터 구매 화면
        UIEventListener.Get(PopupUI.LockButtonExit).onClick = delegate(GameObject pGo)
        {
            // Closing the lock popup puts the level-up character sprite back to sorting order 1,
            // undoing the -1 set in ShowTakeCharacterPopup.
            PopupUI.LockPopupPanel.SetActive(false);
            PopupUI.LvCharacter.GetComponent<tk2dSprite>().SortingOrder = 1;

            return;
        };

        UIEventListener.Get(PopupUI.LvButtonExit).onClick = delegate(GameObject pGo)
        {
            PopupUI.LvPopupPanel.SetActive(false);

            return;
        };

        // Both share buttons only write the sprite id to the log.
        UIEventListener.Get(PopupUI.LockShareBtn).onClick = delegate(GameObject pGo)
        {
            Debug.Log("Lock Share!!");
            Debug.Log(PopupUI.LockCharacter.Sprite.spriteId);
            return;
        };

        UIEventListener.Get(PopupUI.LvShareBtn).onClick = delegate(GameObject pGo)
        {
            Debug.Log("LV Share!!");
            Debug.Log(PopupUI.LvCharacter.Sprite.spriteId);


            return;
        };

        //At AdsPlay Or GameOver
        UIEventListener.Get(GameOverButtons.RankingBtn).onClick = delegate(GameObject pGo)
        {
            Debug.Log("RankingBtn Click");
            GPGS.ShowLeaderboard();
            return;
        };

        //At AdsPlay Or GameOver
        UIEventListener.Get(GameOverButtons.AchieveBtn).onClick = delegate(GameObject pGo)
        {
            Debug.Log("AchieveBtn Click");
            GPGS.ShowAchievement();
            return;
        };

        UIEventListener.Get(GameOverButtons.ReviewBtn).onClick = delegate(GameObject pGo)
        {
            Application.OpenURL(StoreURL_Android);

            return;
        };

        // Sets GameData.bCopture, hides the game-over title and shows the share title, then starts
        // the screenshot coroutine with the store URL.
        UIEventListener.Get(GameOverButtons.ShareBtn).onClick = delegate(GameObject pGo)
        {
            Debug.Log("ShareBtn Click");
            Singleton<GameData>.Instance.bCopture = true;
            SetGameOverTitle(false);
            GameOverButtons.TitleShareSprtie.gameObject.SetActive(true);
            StartCoroutine(ScreentShotScript.TakeScreenShot(StoreURL_Android));
            return ;
        };

        UIEventListener.Get(SettingButtons.HomeBtn).onClick = delegate(GameObject pGo)
        {
            onHomeClick();
            return;
        };

        // Closes settings and undoes GamePause: time scale back to 1, reward animation playing,
        // bSettingMenu cleared so the next pause is accepted.
        UIEventListener.Get(SettingButtons.RePlayBtn).onClick = delegate(GameObject pGo)
        {
            Time.timeScale = 1;
            AdsMovieUI.ParentAnispr.Play();
            Singleton<GameData>.Instance.bSettingMenu = false;
            SettingPanel.SetActive(false);
            return;
        };

        UIEventListener.Get(SettingButtons.BlackBG).onClick = delegate(GameObject pGo)
        {
            Time.timeScale = 1;
            AdsMovieUI.ParentAnispr.Play();
            Singleton<GameData>.Instance.bSettingMenu = false;
            SettingPanel.SetActive(false);
            return;
        };

        //일시중지 설정 버튼 클릭.
        UIEventListener.Get(SettingButtons.SettingBtn).onClick = delegate(GameObject pGo)
        {
            InGameUI.ArrowLeft.SetActive(false);
            InGameUI.ArrowRight.SetActive(false);
            GamePause();
            return;
        };

        // Flips the sound flag, swaps the button sprite, copies the flag into UserData and saves
        // the whole UserDataInfo, so the choice survives a restart.
        UIEventListener.Get(SettingButtons.SoundBtn).onClick = delegate(GameObject pGo)
        {
            if (Singleton<GameData>.Instance.bSoundOff)
            {
                Singleton<GameData>.Instance.bSoundOff = false;
                SettingButtons.SoundBtn.GetComponent<UISprite>().spriteName = "ui_setting_button_sound";
            }
            else
            {
                Singleton<GameData>.Instance.bSoundOff = true;
                SettingButtons.SoundBtn.GetComponent<UISprite>().spriteName = "ui_setting_button_sound_off";
            }

            Singleton<UserData>.Instance.g_UserDataInfo.bUserSoundOff = Singleton<GameData>.Instance.bSoundOff;
            ES2.Save(Singleton<UserData>.Instance.g_UserDataInfo, "UserDataInfo");

            return;
        };

        // Same flow as the sound toggle, and it also starts or stops AudioBGM immediately.
        UIEventListener.Get(SettingButtons.MusicBtn).onClick = delegate(GameObject pGo)
        {
            if (Singleton<GameData>.Instance.bMusicOff)
            {
                Singleton<GameData>.Instance.bMusicOff = false;
                AudioBGM.Play();
                SettingButtons.MusicBtn.GetComponent<UISprite>().spriteName = "ui_setting_button_music";
            }
            else
            {
                Singleton<GameData>.Instance.bMusicOff = true;
                AudioBGM.Stop();
                SettingButtons.MusicBtn.GetComponent<UISprite>().spriteName = "ui_setting_button_music_off";
            }

            Singleton<UserData>.Instance.g_UserDataInfo.bUserMusicOff = Singleton<GameData>.Instance.bMusicOff;
            ES2.Save(Singleton<UserData>.Instance.g_UserDataInfo, "UserDataInfo");

            return;
        };

        // Toggles which side's button moves and which attacks. Layout a puts the tutorial hints at
        // x 173 and -139, layout b at x 975 and -975. The attack/move sprites are swapped, and the
        // choice is saved.
        UIEventListener.Get(SettingButtons.SwitchBtn).onClick = delegate(GameObject pGo)
        {
            if (Singleton<GameData>.Instance.bSwitchBtn)
            {
                Singleton<GameData>.Instance.bSwitchBtn = false;
                SettingButtons.SwitchBtn.GetComponent<UISprite>().spriteName = "ui_setting_button_switch_a";
                InGameUI.TutorialDash.transform.localPosition = new Vector3(173, -358, 0);
                InGameUI.TutorialMove.transform.localPosition = new Vector3(-139, -358, 0);
                SetSwitchButtonUI(Singleton<GameData>.Instance.bSwitchBtn);
            }
            else
            {
                Singleton<GameData>.Instance.bSwitchBtn = true;
                SettingButtons.SwitchBtn.GetComponent<UISprite>().spriteName = "ui_setting_button_switch_b";
                InGameUI.TutorialDash.transform.localPosition = new Vector3(975, -358, 0);
                InGameUI.TutorialMove.transform.localPosition = new Vector3(-975, -358, 0);
                SetSwitchButtonUI(Singleton<GameData>.Instance.bSwitchBtn);
            }

            Singleton<UserData>.Instance.g_UserDataInfo.bUserSwitchBtn = Singleton<GameData>.Instance.bSwitchBtn;
            ES2.Save(Singleton<UserData>.Instance.g_UserDataInfo, "UserDataInfo");

            return;
        };

        // Tapping the tutorial screen starts the run: it hides the tutorial and opening panels,
        // shows the control buttons and sets GameData.bGameStart so Update begins draining the
        // gauge.
        UIEventListener.Get(uiTutorialBG).onClick = delegate(GameObject pGo)
        {
            uiTutorialBG.SetActive(false);
            OpeningPanel.SetActive(false);

            InGameUI.AttackBtn.transform.parent.gameObject.SetActive(true);
            InGameUI.MoveBtn.transform.parent.gameObject.SetActive(true);

            Singleton<GameData>.Instance.bGameStart = true;

            // Either branch ends in the same GameManager call. With bSwitchBtn true, onLeftButton
            // takes its switch branch; with it false, onRightButton takes its normal branch. Both
            // call GameMgrScript.RightButton outside fever.
            if (Singleton<GameData>.Instance.bSwitchBtn)
            {
                onLeftButton();
                // The hint arrow only appears during a player's first three games, counted by
                // nGameCount, which SetUIPanel raises on each game over.
                if (Singleton<UserData>.Instance.nGameCount < 3)
                {
                    InGameUI.ArrowLeft.SetActive(true);
                }
            }
            else
            {
                onRightButton();
                if (Singleton<UserData>.Instance.nGameCount < 3)
                {
                    InGameUI.ArrowRight.SetActive(true);
                }
            }

            //릴레이 모드가 실행될 경우 테스트.
            if (Singleton<GameData>.Instance.bRelayMode)
            {
                // Relay mode starts with a full gauge and sets bEventModeLoading, which stops
                // Update's drain and blocks touches until the relay popup flow clears it.
                MyUIManager.Instance.InGameUI.GuageBar.fillAmount = 1.0f;
                Singleton<GameData>.Instance.bTouchStop = true;
                Singleton<GameData>.Instance.bEventModeLoading = true;

                //릴레이 코드 테스트.
                GameMgrScript.ShowRelayModePopup();
            }

            // A booster skill starts automatic movement for nBoosterCount steps, passing 0.008 for
            // Bosster200 and 0.003 for Bosster400 as the second argument.
            if(Singleton<SkillManager>.Instance.bBooster)
            {
                if(Singleton<SkillManager>.Instance.mSkill == SkillManager.SKILL.Bosster200)
                {
                    StartCoroutine(GameMgrScript.IE_AutoMove(Singleton<SkillManager>.Instance.nBoosterCount, 0.008f));
                }
                else if(Singleton<SkillManager>.Instance.mSkill == SkillManager.SKILL.Bosster400)
                {
                    StartCoroutine(GameMgrScript.IE_AutoMove(Singleton<SkillManager>.Instance.nBoosterCount, 0.003f));
                }
            }

            return;
        };

        // Confirming exit stops this component's coroutines, cancels any pending quit and kills
        // the process directly.
        UIEventListener.Get(MainMenuInfo.ExitYesBtn).onClick = delegate(GameObject pGo)
        {
            StopAllCoroutines();
            Application.CancelQuit();
            System.Diagnostics.Process.GetCurrentProcess().Kill();

            return;
        };

        UIEventListener.Get(MainMenuInfo.ExitNoBtn).onClick = delegate(GameObject pGo)
        {
            ExitPanle.SetActive(false);

            return;
        };

        //Cross 프로모션.
        UIEventListener.Get(MainMenuInfo.ExitCrossBG.gameObject).onClick = delegate(GameObject pGo)
        {
            Application.OpenURL("market://details?id=" + strCross_BundleIdentifier);
            return;
        };

        UIEventListener.Get(MainMenuInfo.ExitCrossYesBtn).onClick = delegate(GameObject pGo)
        {
            Application.Quit();
            return;
        };

        UIEventListener.Get(MainMenuInfo.ExitCrossNoBtn).onClick = delegate(GameObject pGo)
        {
            CrossExit.SetActive(false);
            return;
        };

        // Sets the attack/move sprites for the saved switch setting before the first frame. The
        // time gauge starts visible and the fever gauge hidden.
        SetSwitchButtonUI(Singleton<GameData>.Instance.bSwitchBtn);

        InGameUI.TimeGuageObj.SetActive(true);
        InGameUI.FeverGuageObj.SetActive(false);

        InGameUI.StopText.SetActive(false);

    }

	/// <summary>
	/// Chooses the cross-promotion target: 1 and 2 pick a bundle identifier and sprite, and any
	/// other value leaves the current choice in place.
	/// </summary>
	public void setCrossExit(int nType)
	{
		if (nType == 1)
		{
			this.strCross_BundleIdentifier = strPilot_BI;
			MainMenuInfo.ExitCrossBG.spriteName = strCrossPilot; 
		}
		else if (nType == 2)
		{
			this.strCross_BundleIdentifier = strOhMyTouch_BI;
            MainMenuInfo.ExitCrossBG.spriteName = strCrossTouch;
        }
	}

    // Use this for initialization
    void Start()
    {
        // Start is also called directly by UpdateAllUI after a cloud load, so every step below
        // runs again with the loaded data.
        fTouchTotalTime = fTouchTime;

        // The displayed price is the one BuyExpPanelCheck, BuyExpProc and IsCanPurchaseEXP use.
        MainMenuInfo.BuyExpPrice.text = GameDefines.nBuyExpPrice.ToString();

        // Init must run before mGuageSpeed is read. The gauge then starts half full, the same 0.5
        // both resets use.
        BalaceDataScript.Init();
        _GuageBarSpeed = BalaceDataScript.mGuageSpeed[0].fGuageSpeed;
        InGameUI.GuageBar.fillAmount = 0.50f;

        SettingButtons.BlackBG.SetActive(true);

        // Records the saved selection as the committed character that resets fall back to.
        ChoiceCharacter = Singleton<GameData>.Instance.SelectCharacter;

        // The sound, switch and music buttons show the saved state without changing it. Music also
        // starts or stops here.
        if (Singleton<GameData>.Instance.bSoundOff)
        {
            SettingButtons.SoundBtn.GetComponent<UISprite>().spriteName = "ui_setting_button_sound_off";
        }
        else
        {
            SettingButtons.SoundBtn.GetComponent<UISprite>().spriteName = "ui_setting_button_sound";
        }

        if (Singleton<GameData>.Instance.bSwitchBtn)
        {
            SettingButtons.SwitchBtn.GetComponent<UISprite>().spriteName = "ui_setting_button_switch_b";
            InGameUI.TutorialDash.transform.localPosition = new Vector3(975, -358, 0);
            InGameUI.TutorialMove.transform.localPosition = new Vector3(-975, -358, 0);
            SetSwitchButtonUI(Singleton<GameData>.Instance.bSwitchBtn);
        }
        else
        {
            SettingButtons.SwitchBtn.GetComponent<UISprite>().spriteName = "ui_setting_button_switch_a";
            InGameUI.TutorialDash.transform.localPosition = new Vector3(173, -358, 0);
            InGameUI.TutorialMove.transform.localPosition = new Vector3(-139, -358, 0);
            SetSwitchButtonUI(Singleton<GameData>.Instance.bSwitchBtn);
        }

        if (Singleton<GameData>.Instance.bMusicOff)
        {
            AudioBGM.Stop();
            SettingButtons.MusicBtn.GetComponent<UISprite>().spriteName = "ui_setting_button_music_off";
        }
        else
        {
            AudioBGM.Play();
            SettingButtons.MusicBtn.GetComponent<UISprite>().spriteName = "ui_setting_button_music";
        }
      
        //UI添加句子
        MainMenuInfo.LockedInfo.text = "( [ffb600]BEST[[-] " + Singleton<GameData>.Instance.g_mapCharacterInfo[Singleton<GameData>.Instance.SelectCharacter].nBestScore + " / [ff5efc]TOTAL[-] " + Singleton<GameData>.Instance.g_mapCharacterInfo[Singleton<GameData>.Instance.SelectCharacter].nTotalScore + " )";
        // The name sprite comes from character data in English and Korean, and from
        // LanguageManager otherwise.
        SetCharacterNameUI(Singleton<GameData>.Instance.SelectCharacter);

        GameMgrScript = GameMgr.GetComponent<GameManager>();

        // Shows the main menu panels first; the labels set just below fill in the rest of the
        // menu.
        SetUIPanel(GameData.SCENE.MAINMENU);

        // Shows either the best relay score or the plain best score, depending on whether the user
        // holds relay items.
        ShowMeinMenuRelayTextUI(Singleton<UserData>.Instance.nRelayItem);

        MainMenuInfo.BuyExpPanel.SetActive(false);

        MainMenuInfo.BestNumber.text = Singleton<GameData>.Instance.nBest.ToString();
        MainMenuInfo.TotalNumber.text = Singleton<GameData>.Instance.nTotal.ToString();
        // The level label is written as "n/4" because 4 is the highest level; the plus button is
        // hidden at that level.
        MainMenuInfo.LvNumber.text = Singleton<GameData>.Instance.g_mapCharacterInfo[Singleton<GameData>.Instance.SelectCharacter].nDeshLv + "/4";
        MainMenuInfo.ExpNumber.text = Singleton<GameData>.Instance.g_mapCharacterInfo[Singleton<GameData>.Instance.SelectCharacter].nAcquireTotalCont + "/" + Singleton<GameData>.Instance.g_mapCharacterInfo[Singleton<GameData>.Instance.SelectCharacter]._nAcquireLvScore;
        // The plus button sits right of the EXP label. For example, a label 120 units wide puts
        // the button at x 270.
        int wExpNumXpos = MainMenuInfo.ExpNumber.width + 150;

        Vector3 Pos = MainMenuInfo.PluseBtn.transform.localPosition;
        MainMenuInfo.PluseBtn.transform.localPosition = new Vector3(wExpNumXpos, Pos.y, Pos.z);

        MainMenuInfo.BuyExpAddCount.text = "+" + GameDefines.nBuyAddExp.ToString();


        // The HUD coin label starts at 0 and the menu label shows the saved coin total.
        // SetUIPanel(PLAYGAME) later overwrites the HUD label with the saved total.
        SetInGameCoinCount(0);
        SetMainMenumCoinCount(Singleton<UserData>.Instance.g_UserDataInfo.nCoinCount);


        // These ad-related controls start hidden. SetUIPanel decides whether they appear on the
        // game-over screen.
        AdsMovieUI.RemoveAdsPanel.SetActive(false);
        GameOverButtons.MoreGames.SetActive(false);
        AdsMovieUI.RemoveAdsIcon.SetActive(false);

        
        // The control buttons stay hidden behind the tutorial screen until the tutorial tap shows
        // them.
        InGameUI.AttackBtn.transform.parent.gameObject.SetActive(false);
        InGameUI.MoveBtn.transform.parent.gameObject.SetActive(false);

        uiTutorialBG.SetActive(true);
        OpeningPanel.SetActive(false);
        InGameUI.FeverTap.SetActive(false);

        // 캐릭터 구매 화면!!
        if (!Singleton<GameData>.Instance.g_mapCharacterInfo[Singleton<GameData>.Instance.SelectCharacter].bAcquire)
        {
            // A locked selected character shows the lock overlay and clears bGameStart, so
            // onGameStart ignores the start button.
            uiLock.SetActive(true);
            bGameStart = false;
        }
        else
        {
            uiLock.SetActive(false);
            bGameStart = true;
        }
        // Characters at level 4 or above can't buy more EXP, so the plus button is hidden.
        if (Singleton<GameData>.Instance.g_mapCharacterInfo[Singleton<GameData>.Instance.SelectCharacter].nDeshLv >= 4)
        {
            MainMenuInfo.PluseBtn.SetActive(false);
        }

        // Either ad-removal purchase hides the banner and shifts the UI into the space the banner
        // used. The low tier also rearranges the remove-ads panel.
        if (Singleton<UserData>.Instance.g_UserDataInfo.bLowRemovAds)
        {
            AdMob.HideBannerViewAD();
			HideRemoveAdsLow();
        }

        if (Singleton<UserData>.Instance.g_UserDataInfo.bHighRemoveAds)
        {
            AdMob.HideBannerViewAD();
			HideRemoveHigh();
        }

        // Shows the skill icon of the selected character.
        MainMenuInfo.cSkilIUIManager.SetIcon(Singleton<GameData>.Instance.SelectCharacter);
    }

    /// <summary>
    /// Left-hand tap during a run. Taps are ignored once the run has failed, and during fever when
    /// TouchSpeedControl has no budget left.
    /// </summary>
    public void onLeftButton()
    {
        if (Singleton<GameData>.Instance.bGameFiled) return;
        // 피버 터치 속도 조절.

        if (!TouchSpeedControl()) return;  // 속도 조절 유무 판단.
        
        // Normal layout: the left button calls GameManager.LeftButton, then the score ("M" suffix)
        // and monster labels are refreshed.
        if (Singleton<GameData>.Instance.bSwitchBtn == false)
        {
            

            // 레프트 버튼
            GameMgrScript.LeftButton();
            InGameUI.ScoreNumber.text = Singleton<GameData>.Instance.nScore.ToString()+"M";
            InGameUI.ExpNumber.text = Singleton<GameData>.Instance.nMonScore.ToString();

            // Outside fever this handler updates the fever slider and face fill. During fever,
            // Update does that every frame.
            if (!Singleton<GameData>.Instance.bFeverMode)
            {
                FeverGuage.value = GameMgrScript.fFeverGuage;
                InGameUI.FeverFaceGuage.fillAmount = GameMgrScript.fFeverGuage;
            }
        }
        else
        {
            // 버튼 스위치 추가.
            if (Singleton<GameData>.Instance.bGameFiled) return;

            if (Singleton<GameData>.Instance.bFeverMode)
            {
                GameMgrScript.LeftButton();
            }
            else
            {
                GameMgrScript.RightButton();
            }
            InGameUI.ScoreNumber.text = Singleton<GameData>.Instance.nScore.ToString() + "M";
            InGameUI.ExpNumber.text = Singleton<GameData>.Instance.nMonScore.ToString();
        }
    }

    /// <summary>
    /// Right-hand tap during a run. It mirrors onLeftButton with the two layouts exchanged, so each
    /// layout has one button that switches with fever and one that calls LeftButton.
    /// </summary>
    public void onRightButton()
    {
        if (Singleton<GameData>.Instance.bGameFiled) return;
        // 피버 터치 속도 조절.

        if (!TouchSpeedControl()) return;  // 속도 조절 유무 판단.


        if (Singleton<GameData>.Instance.bSwitchBtn == false)
        {
            // 버튼 스위치 추가.
            if (Singleton<GameData>.Instance.bGameFiled) return;

            // During fever both buttons end up in GameManager.LeftButton; outside fever this
            // button calls RightButton.
            if (Singleton<GameData>.Instance.bFeverMode)
            {
                GameMgrScript.LeftButton();
            }
            else
            {
                GameMgrScript.RightButton();
            }
            InGameUI.ScoreNumber.text = Singleton<GameData>.Instance.nScore.ToString() + "M";
            InGameUI.ExpNumber.text = Singleton<GameData>.Instance.nMonScore.ToString();

            if (!Singleton<GameData>.Instance.bFeverMode)
            {
                FeverGuage.value = GameMgrScript.fFeverGuage;
                InGameUI.FeverFaceGuage.fillAmount = GameMgrScript.fFeverGuage;
            }
        }
        else
        {
            // 레프트 버튼
            GameMgrScript.LeftButton();
            InGameUI.ScoreNumber.text = Singleton<GameData>.Instance.nScore.ToString() + "M";
            InGameUI.ExpNumber.text = Singleton<GameData>.Instance.nMonScore.ToString();

            if (!Singleton<GameData>.Instance.bFeverMode)
            {
                FeverGuage.value = GameMgrScript.fFeverGuage;
                InGameUI.FeverFaceGuage.fillAmount = GameMgrScript.fFeverGuage;
            }
        }
    }

    /// <summary>
    /// Returns to the main menu after a run. It restores the committed character, resets gauge
    /// speed and touch state, resets GameManager, and rebuilds the HUD, fever gauge and menu
    /// labels.
    /// </summary>
    private void onResetButton()
    {
       

        Singleton<GameData>.Instance.SelectCharacter = ChoiceCharacter;
       
        fTouchTotalTime = fTouchTime;
       _isCheckAddSpeed = true;
        // Gauge speed goes back to the first balance entry, matching the value Start uses.
        _GuageBarSpeed = BalaceDataScript.mGuageSpeed[0].fGuageSpeed;
        _nowStairsCount = 0;
        nGuageSpeedLV = 0;
        _addSpeed = 0.08f;
        _maxCount = 20;

        // The labels below are written after GameReset, so they show whatever score values
        // GameManager leaves in GameData.
        GameMgrScript.GameReset();

        InGameUI.ScoreNumber.text = Singleton<GameData>.Instance.nScore.ToString()+"M";
        InGameUI.lbCoinCount.text = "0";
        InGameUI.ExpNumber.text = Singleton<GameData>.Instance.nMonScore.ToString();
        InGameUI.GuageBar.fillAmount = 0.50f;

        // The EXP label may have grown during the run, so the plus button is repositioned with the
        // same width + 150 rule as in Start.
        MainMenuInfo.ExpNumber.text = Singleton<GameData>.Instance.g_mapCharacterInfo[Singleton<GameData>.Instance.SelectCharacter].nAcquireTotalCont + "/" + Singleton<GameData>.Instance.g_mapCharacterInfo[Singleton<GameData>.Instance.SelectCharacter]._nAcquireLvScore;
        int wExpNumXpos = Singleton<MyUIManager>.Instance.MainMenuInfo.ExpNumber.width + 150;

        Vector3 Pos = Singleton<MyUIManager>.Instance.MainMenuInfo.PluseBtn.transform.localPosition;
        Singleton<MyUIManager>.Instance.MainMenuInfo.PluseBtn.transform.localPosition = new Vector3(wExpNumXpos, Pos.y, Pos.z);

        FeverGuage.value = 0f;
        // The fever slider's third child must carry a UILabel, which is reset to "0%".
        FeverGuage.gameObject.transform.GetChild(2).GetComponent<UILabel>().text = "0%";
        InGameUI.FeverFaceGuage.fillAmount = GameMgrScript.fFeverGuage;
        InGameUI.FeverGuageBar.fillAmount = GameMgrScript.fFeverGuage;

        // 튜토리얼 문구 보여주기.
        uiTutorialBG.SetActive(true);
        OpeningPanel.SetActive(false);

        InGameUI.AttackBtn.transform.parent.gameObject.SetActive(false);
        InGameUI.MoveBtn.transform.parent.gameObject.SetActive(false);

        InGameUI.ArrowLeft.SetActive(false);
        InGameUI.ArrowRight.SetActive(false);

        InGameUI.TimeGuageObj.SetActive(true);
        InGameUI.FeverGuageObj.SetActive(false);

        InGameUI.StopText.SetActive(false);

        // Finishes by showing the main menu panels, which also refreshes totals, coins and the
        // purchase hints.
        SetUIPanel(GameData.SCENE.MAINMENU);
    }

    /// <summary>
    /// Public entry point for the character button: it performs the full return to the main menu.
    /// </summary>
    public void CharacterShotBtnClick()
    {
        onResetButton();
    }

    /// <summary>
    /// Starts another run straight from game over. It does the same state reset as onResetButton,
    /// plays the opening animation and goes to PLAYGAME instead of the menu.
    /// </summary>
    private void onReStartGame()
    {
        Singleton<GameData>.Instance.SelectCharacter = ChoiceCharacter;
       
        fTouchTotalTime = fTouchTime;
        _GuageBarSpeed = BalaceDataScript.mGuageSpeed[0].fGuageSpeed;
        _nowStairsCount = 0;
        nGuageSpeedLV = 0;
        _addSpeed = 0.08f;
        _maxCount = 20;
        _isCheckAddSpeed = true;

        GameMgrScript.GameReset();
        GameMgrScript.SetCharacterAnimation(Singleton<GameData>.Instance.g_mapCharacterInfo[Singleton<GameData>.Instance.SelectCharacter].aniOpening);

        InGameUI.ScoreNumber.text = Singleton<GameData>.Instance.nScore.ToString()+"M";
        InGameUI.lbCoinCount.text = "0";
        InGameUI.ExpNumber.text = Singleton<GameData>.Instance.nMonScore.ToString();
        InGameUI.GuageBar.fillAmount = 0.50f;

        FeverGuage.value = 0f;
        FeverGuage.gameObject.transform.GetChild(2).GetComponent<UILabel>().text = "0%";
        InGameUI.FeverFaceGuage.fillAmount = GameMgrScript.fFeverGuage;
        InGameUI.FeverGuageBar.fillAmount = GameMgrScript.fFeverGuage;

		// Shows the tutorial screen for the new run. SetUIPanel(PLAYGAME) below also activates the
		// opening panel.
		uiTutorialBG.SetActive(true);

        SetUIPanel(GameData.SCENE.PLAYGAME);

        InGameUI.AttackBtn.transform.parent.gameObject.SetActive(false);
        InGameUI.MoveBtn.transform.parent.gameObject.SetActive(false);

        InGameUI.ArrowLeft.SetActive(false);
        InGameUI.ArrowRight.SetActive(false);

        InGameUI.TimeGuageObj.SetActive(true);
        InGameUI.FeverGuageObj.SetActive(false);

        // The level is re-read before LvGuageBar, so gauge width and play time follow any level
        // gained in the previous run.
        Singleton<GameData>.Instance.nSelectCharacterLV = Singleton<GameData>.Instance.g_mapCharacterInfo[Singleton<GameData>.Instance.SelectCharacter].nDeshLv;

        LvGuageBar();
    }

    /// <summary>
    /// Moves the selection to the previous character id, plays its idle clip and rebuilds the lock
    /// state and labels. The id can't be bounds-checked here; the caller's arrow buttons decide
    /// when this runs.
    /// </summary>
    private void onCharMenuLeftButton()
    {
        Singleton<GameData>.Instance.SelectCharacter--;

        GameMgrScript.SetCharacterAnimation(Singleton<GameData>.Instance.g_mapCharacterInfo[Singleton<GameData>.Instance.SelectCharacter].aniIdle);
        CharacterToChose();     // 획득 보유 유무에 따른 캐릭터 구분.

        RenewalCharacterInfo();     // UI 갱신.
    }

    /// <summary>
    /// Moves to the next character id and refreshes the screen the same way as
    /// onCharMenuLeftButton.
    /// </summary>
    private void onCharMenuRightButton()
    {
        Singleton<GameData>.Instance.SelectCharacter++;

        GameMgrScript.SetCharacterAnimation(Singleton<GameData>.Instance.g_mapCharacterInfo[Singleton<GameData>.Instance.SelectCharacter].aniIdle);
        
        CharacterToChose();     // 획득 보유 유무에 따른 캐릭터 구분.

        RenewalCharacterInfo();     // UI 갱신.

        RenewalCharacterInfo();     // UI 갱신.
    }
    // 캐릭터 Lock 화면 이벤트.
    void CharacterToChose()
    {
        // Each call starts by showing the stats block and hiding "coming soon". Only the EMPTY
        // terms branch reverses that.
        MainMenuInfo.CharValue.SetActive(true);
        MainMenuInfo.ComingSoon.gameObject.SetActive(false);

        if (!Singleton<GameData>.Instance.g_mapCharacterInfo[Singleton<GameData>.Instance.SelectCharacter].bAcquire)
        {
            uiLock.SetActive(true);
            // The locked state starts with the ad prompt and both buy buttons hidden; the branches
            // below turn on whatever the unlock terms need.
            SetWatchingAdsUI(false);
            MainMenuInfo.CharacterBuyBtn.SetActive(false);
            MainMenuInfo.CharacterLockBuyBtn.SetActive(false);

            // 해금 조건 분류.
            if (Singleton<GameData>.Instance.g_CharacterAcquireInfo[Singleton<GameData>.Instance.SelectCharacter].eTemrs == GameData.CHAR_TERMS.BEST_TOTAL)
            {
                // BEST_TOTAL terms show both the character's best score and its total score as
                // progress.
                MainMenuInfo.LockedInfo.text = "( [ffb600]BEST[[-]  " + Singleton<GameData>.Instance.g_mapCharacterInfo[Singleton<GameData>.Instance.SelectCharacter].nBestScore + " / [ff5efc]TOTAL[-]  " + Singleton<GameData>.Instance.g_mapCharacterInfo[Singleton<GameData>.Instance.SelectCharacter].nTotalScore + " )";
            }
            else if (Singleton<GameData>.Instance.g_CharacterAcquireInfo[Singleton<GameData>.Instance.SelectCharacter].eTemrs == GameData.CHAR_TERMS.ONLY_TOTAL)
            {
                MainMenuInfo.LockedInfo.text = "( [ff5efc]TOTAL[-]  " + Singleton<GameData>.Instance.g_mapCharacterInfo[Singleton<GameData>.Instance.SelectCharacter].nTotalScore + " )";
            }
            else if (Singleton<GameData>.Instance.g_CharacterAcquireInfo[Singleton<GameData>.Instance.SelectCharacter].eTemrs == GameData.CHAR_TERMS.ONLY_MOVIE)
            {
                MainMenuInfo.CharacterBuyBtn.SetActive(false);
                SetWatchingAdsUI(true);

                // ONLY_MOVIE terms show the ads prompt and watched-movie progress against
                // GameDefines.nHeroMoiveCount. The leading spaces push the text to the right.
                MainMenuInfo.LockedInfo.text = "                                                                      ( " + Singleton<GameData>.Instance.nMoive + " / " + GameDefines.nHeroMoiveCount + " )";
            }
            else if (Singleton<GameData>.Instance.g_CharacterAcquireInfo[Singleton<GameData>.Instance.SelectCharacter].eTemrs == GameData.CHAR_TERMS.ONLY_FACEBOOK)
            {
                MainMenuInfo.LockedInfo.text = string.Empty;
                MainMenuInfo.CharacterBuyBtn.SetActive(false); 
                // ONLY_FACEBOOK terms show the Facebook share lock with no progress text.
                MainMenuInfo.FcaeBookShareLock.SetActive(true);
            }
            else if (Singleton<GameData>.Instance.g_CharacterAcquireInfo[Singleton<GameData>.Instance.SelectCharacter].eTemrs == GameData.CHAR_TERMS.ONLY_MONEY)
            {
                MainMenuInfo.LockedInfo.text = string.Empty;
                // ONLY_MONEY terms show the buy button and price. If the price exceeds the coins
                // held, the locked buy button with the same price replaces it.
                MainMenuInfo.CharacterBuyBtn.SetActive(true);
                MainMenuInfo.CharacterBuyMoney.text = Singleton<GameData>.Instance.g_mapCharacterInfo[Singleton<GameData>.Instance.SelectCharacter].nBuyMoney + "";

                if (Singleton<GameData>.Instance.g_mapCharacterInfo[Singleton<GameData>.Instance.SelectCharacter].nBuyMoney > Singleton<UserData>.Instance.g_UserDataInfo.nCoinCount)
                {
                    MainMenuInfo.CharacterBuyBtn.SetActive(false);
                    MainMenuInfo.CharacterLockBuyBtn.SetActive(true);
                    MainMenuInfo.CharacterLockBuyMoney.text = Singleton<GameData>.Instance.g_mapCharacterInfo[Singleton<GameData>.Instance.SelectCharacter].nBuyMoney + "";
                }
            }
            else if (Singleton<GameData>.Instance.g_CharacterAcquireInfo[Singleton<GameData>.Instance.SelectCharacter].eTemrs == GameData.CHAR_TERMS.EMPTY)
            {
                MainMenuInfo.LockedInfo.text = string.Empty;
                MainMenuInfo.CharacterBuyBtn.SetActive(false);
                // EMPTY terms remove the lock overlay and replace the stats block with "coming
                // soon". Start stays blocked by the lines after this branch.
                uiLock.SetActive(false);

            MainMenuInfo.CharValue.SetActive(false);
            MainMenuInfo.ComingSoon.gameObject.SetActive(true);
            }
            // Every locked character, whatever its terms, blocks starting, uses the locked play
            // sprite and hides the EXP plus button.
            bGameStart = false;
            MainMenuInfo.StartBtn.GetComponent<UISprite>().spriteName = "ui_shop_lock_play";
            MainMenuInfo.PluseBtn.SetActive(false);
        }
        else
        {
            // Acquired characters go through the same unlocked path used after a purchase.
            UsableCharacter();
        }

    }
    // 사용 가능 캐릭터가 됬을때.
    void UsableCharacter()
    {
        
        // Makes the selected character playable: it allows onGameStart, removes the lock overlay,
        // uses the play sprite and shows the plus button unless level 4 is reached.
        bGameStart = true;
        uiLock.SetActive(false);
        MainMenuInfo.StartBtn.GetComponent<UISprite>().spriteName = "ui_shop_button_play";
        MainMenuInfo.PluseBtn.SetActive(true);

        if (Singleton<GameData>.Instance.g_mapCharacterInfo[Singleton<GameData>.Instance.SelectCharacter].nDeshLv >= 4)
        {
            MainMenuInfo.PluseBtn.SetActive(false);
        }
    }

    /// <summary>
    /// Refreshes the menu for the current selection: the animation (idle clip if acquired, lock
    /// look otherwise), level and EXP labels, name, plus-button position and skill icon.
    /// </summary>
    void RenewalCharacterInfo()
    {
        if (Singleton<GameData>.Instance.g_mapCharacterInfo[Singleton<GameData>.Instance.SelectCharacter].bAcquire)
        {
            GameMgrScript.SetCharacterAnimation(Singleton<GameData>.Instance.g_mapCharacterInfo[Singleton<GameData>.Instance.SelectCharacter].aniIdle);
        }
        else
        {
            GameMgrScript.SetCharacterLock(Singleton<GameData>.Instance.SelectCharacter);
        }

        MainMenuInfo.LvNumber.text = Singleton<GameData>.Instance.g_mapCharacterInfo[Singleton<GameData>.Instance.SelectCharacter].nDeshLv + "/4";
        MainMenuInfo.ExpNumber.text = Singleton<GameData>.Instance.g_mapCharacterInfo[Singleton<GameData>.Instance.SelectCharacter].nAcquireTotalCont + "/" + Singleton<GameData>.Instance.g_mapCharacterInfo[Singleton<GameData>.Instance.SelectCharacter]._nAcquireLvScore;
        SetCharacterNameUI(Singleton<GameData>.Instance.SelectCharacter);

        int wExpNumXpos = MainMenuInfo.ExpNumber.width + 150;

        Vector3 Pos = MainMenuInfo.PluseBtn.transform.localPosition;
        MainMenuInfo.PluseBtn.transform.localPosition = new Vector3(wExpNumXpos, Pos.y, Pos.z);

        MainMenuInfo.cSkilIUIManager.SetIcon(Singleton<GameData>.Instance.SelectCharacter);
    }
    // 캐릭터 구매.
    void onBuyCharacter()
    {
        // Buying needs the character to be still locked and the coins to cover its price.
        // Otherwise nothing happens.
        if (!Singleton<GameData>.Instance.g_mapCharacterInfo[Singleton<GameData>.Instance.SelectCharacter].bAcquire 
            && Singleton<UserData>.Instance.g_UserDataInfo.nCoinCount >= Singleton<GameData>.Instance.g_mapCharacterInfo[Singleton<GameData>.Instance.SelectCharacter].nBuyMoney)
        {
            // The popup sets bAcquire in both GameData and UserData before UsableCharacter and the
            // saves below, so the saved state records the purchase.
            ShowTakeCharacterPopup(Singleton<GameData>.Instance.SelectCharacter);
            GameMgrScript.SetCharacterAnimation(Singleton<GameData>.Instance.g_mapCharacterInfo[Singleton<GameData>.Instance.SelectCharacter].aniIdle);

            UsableCharacter();
            if (!Singleton<GameData>.Instance.bSoundOff)
            {
                GameMgr.GetComponent<AudioSource>().PlayOneShot(Singleton<SoundData>.Instance.PopupSound);
            }
            // Coins are deducted from UserData. Both the character table and user data are then
            // saved, followed by the purchase hints and achievement progress.
            Singleton<UserData>.Instance.g_UserDataInfo.nCoinCount -= Singleton<GameData>.Instance.g_mapCharacterInfo[Singleton<GameData>.Instance.SelectCharacter].nBuyMoney;
            SetMainMenumCoinCount(Singleton<UserData>.Instance.g_UserDataInfo.nCoinCount);

            ES2.Save(Singleton<UserData>.Instance.g_UserCharacterInfo, "UserCharacterInfo");
            ES2.Save(Singleton<UserData>.Instance.g_UserDataInfo, "UserDataInfo");

            UsingExpPlusButtonDisplay();
            UsingCharacterArrowButtonDisplay();

            GPGS.ProgessiveAchievement();
        }
    }
	//캐릭터 구매 팝업.
    public void ShowTakeCharacterPopup(GameData.CHAR_ID charID)
    {
        // Fills and opens the "character acquired" popup, marks the character as acquired, and
        // tells the relay system about the new character.
        PopupUI.LockPopupPanel.SetActive(true);

        PopupUI.LockTitleText.GetComponent<UISprite>().spriteName = "ui_popup_text_lock";
        PopupUI.LockBackground.GetComponent<UISprite>().spriteName = "ui_popup_bg_lock";

        // The clip is aniDashList[nDeshLv - 1]: a level 1 character uses index 0, so nDeshLv must
        // be at least 1.
        PopupUI.LockCharacter.Play(Singleton<GameData>.Instance.g_mapCharacterInfo[charID].aniDashList[Singleton<GameData>.Instance.g_mapCharacterInfo[charID].nDeshLv - 1]);
        PopupUI.LockCharacter.Stop();

        SetCharacterNameUnlocked(charID);

        PopupUI.LockFeedNumber.text = "+" + GameDefines.nFeedPostExp.ToString();

        // Sends the level-up character sprite behind the lock popup. LockButtonExit restores order
        // 1.
        PopupUI.LvCharacter.GetComponent<tk2dSprite>().SortingOrder = -1;

        // Marks the character acquired in both GameData and UserData, so the saved state matches
        // what is shown.
        Singleton<GameData>.Instance.g_mapCharacterInfo[charID].bAcquire = true;
        Singleton<UserData>.Instance.g_UserCharacterInfo[charID].bAcquire = true;

        GameMgrScript.RelaySystemScript.UserTakeCharacter();       
    }

    /// <summary>
    /// Accepting revival hides the prompt, sets GameData.bRvivalMode and hands the rest to
    /// GameManager's revival popup.
    /// </summary>
    void onRevivalYesClick()
    {
        InGameUI.RevivalObject.gameObject.SetActive(false);
        Singleton<GameData>.Instance.bRvivalMode = true;
        GameMgrScript.ShowRevivalModePopup();
    }

    /// <summary>
    /// Declining hides the prompt and stops GameManager's revival countdown.
    /// </summary>
    void onRevivalNoClick()
    {
        InGameUI.RevivalObject.gameObject.SetActive(false);
        GameMgrScript.StopRevivalGuageTime();
    }

    /// <summary>
    /// Start button handler. It does nothing while bGameStart is false, which happens when the
    /// selected character is locked.
    /// </summary>
    void onGameStart(GameObject pGo)
    {
        if (bGameStart)
        {
            // Commits the selection: it becomes the reset fallback and is saved to UserDataInfo
            // before the run begins.
            ChoiceCharacter = Singleton<GameData>.Instance.SelectCharacter;
            Singleton<UserData>.Instance.g_UserDataInfo.SelectCharacter =Singleton<GameData>.Instance.SelectCharacter;
            ES2.Save(Singleton<UserData>.Instance.g_UserDataInfo, "UserDataInfo");
            
            GameMgrScript.SetCharacterAnimation(Singleton<GameData>.Instance.g_mapCharacterInfo[Singleton<GameData>.Instance.SelectCharacter].aniOpening);
            InGameUI.OpeningMgrScript.SetOpeningObject(Singleton<GameData>.Instance.SelectCharacter);

            SetFerverGuageBG(Singleton<GameData>.Instance.SelectCharacter);

            Singleton<GameData>.Instance.nSelectCharacterLV = Singleton<GameData>.Instance.g_mapCharacterInfo[Singleton<GameData>.Instance.SelectCharacter].nDeshLv;
            Debug.Log("Character Lv : " + Singleton<GameData>.Instance.nSelectCharacterLV);

            // LvGuageBar runs after nSelectCharacterLV is updated and before SetUIPanel(PLAYGAME),
            // so the new run uses the correct gauge width and play time.
            LvGuageBar();
            SetUIPanel(GameData.SCENE.PLAYGAME);
        }
    }

    /// <summary>
    /// Sizes the time gauge by the selected character's level. All segments are re-shown first,
    /// then some are hidden, and GameDefines play time and _fLvSpeed are set.
    /// </summary>
    public void LvGuageBar()
    {
        for (int i = 0; i < InGameUI.LvAddGuage.Length; i++)
        {
            InGameUI.LvAddGuage[i].SetActive(true);
        }

        // Level 2: width 546, two segments hidden, 16 s max play time, so fGuageBarTime = 1/16 =
        // 0.0625.
        if (Singleton<GameData>.Instance.g_mapCharacterInfo[Singleton<GameData>.Instance.SelectCharacter].nDeshLv == 2)
        {
            InGameUI.GuageBar.width = 546;
            InGameUI.LvAddGuage[0].SetActive(false);
            InGameUI.LvAddGuage[1].SetActive(false);

            GameDefines.fMaxPlayTime = 16;
            GameDefines.fGuageBarTime = 1/GameDefines.fMaxPlayTime;
            _fLvSpeed = GameDefines.fLVSpeed_2;
        }
        else if (Singleton<GameData>.Instance.g_mapCharacterInfo[Singleton<GameData>.Instance.SelectCharacter].nDeshLv == 3)
        {
            // Level 3: width 619, four segments hidden, 17 s max play time.
            InGameUI.GuageBar.width = 619;
            InGameUI.LvAddGuage[0].SetActive(false);
            InGameUI.LvAddGuage[1].SetActive(false);
            InGameUI.LvAddGuage[2].SetActive(false);
            InGameUI.LvAddGuage[3].SetActive(false);

            GameDefines.fMaxPlayTime = 17;
            GameDefines.fGuageBarTime = 1/GameDefines.fMaxPlayTime;
            _fLvSpeed = GameDefines.fLVSpeed_3;
        }
        else if (Singleton<GameData>.Instance.g_mapCharacterInfo[Singleton<GameData>.Instance.SelectCharacter].nDeshLv == 4)
        {
            // Level 4: width 692, six segments hidden, 18 s max play time.
            InGameUI.GuageBar.width = 692;
            InGameUI.LvAddGuage[0].SetActive(false);
            InGameUI.LvAddGuage[1].SetActive(false);
            InGameUI.LvAddGuage[2].SetActive(false);
            InGameUI.LvAddGuage[3].SetActive(false);
            InGameUI.LvAddGuage[4].SetActive(false);
            InGameUI.LvAddGuage[5].SetActive(false);

            GameDefines.fMaxPlayTime = 18;
            GameDefines.fGuageBarTime = 1/GameDefines.fMaxPlayTime;
            _fLvSpeed = GameDefines.fLVSpeed_4;
        }
        else
        {
            // Any other level, including 1, uses width 472 and GameDefines.fBasicPlayTime, and
            // leaves all segments visible.
            InGameUI.GuageBar.width = 472;

            GameDefines.fMaxPlayTime = GameDefines.fBasicPlayTime;
            GameDefines.fGuageBarTime = 1/GameDefines.fMaxPlayTime;
            _fLvSpeed = GameDefines.fLVSpeed_1;
        }
    }

    /// <summary>
    /// Switches scenes. It first hides the four main panels and the ad buttons and shows the
    /// settings button; the chosen case then turns on its own panels.
    /// </summary>
    public void SetUIPanel(GameData.SCENE scene)
    {
        GameUIPanel.SetActive(false);
        GameOverPanel.SetActive(false);
        CharacterMenuPanel.SetActive(false);
        SettingPanel.SetActive(false);

        // 광고가 아직 준비가 아니면 비활성화.
        GameOverButtons.MoreGames.SetActive(false);
        AdsMovieUI.RemoveAdsIcon.SetActive(false);

        SettingButtons.SettingBtn.SetActive(true);

        switch (scene)
        {
            case GameData.SCENE.PLAYGAME:
                {
                    Debug.Log("Scene_ PlayGame!!!!!");
                    // Character skills are set up before GameManager.Init for the run.
                    Singleton<SkillManager>.Instance.InitCharacterSkill(Singleton<GameData>.Instance.SelectCharacter);
                    GameMgrScript.Init();
                    Singleton<GameData>.Instance.eScene = GameData.SCENE.PLAYGAME;
                    OpeningPanel.SetActive(true);
                    GameUIPanel.SetActive(true);
                    // The HUD coin label starts from the saved total. The settings button is
                    // hidden while playing.
                    SetInGameCoinCount(Singleton<UserData>.Instance.g_UserDataInfo.nCoinCount);

                    SettingButtons.SettingBtn.SetActive(false);
                    RevivalItemDisplay();
                    break;
                }
            case GameData.SCENE.GAMEOVER:
                {
                    AdsMovieUI.ParentAnispr.Play();
                    Singleton<GameData>.Instance.eScene = GameData.SCENE.GAMEOVER;

                    GameOverPanel.SetActive(true);

                    // Game over shows More Games, and the remove-ads icon unless the high
                    // ad-removal tier was bought.
                    GameOverButtons.MoreGames.SetActive(true);
                    
                    if (Singleton<UserData>.Instance.g_UserDataInfo.bHighRemoveAds)
                    {
                        AdsMovieUI.RemoveAdsIcon.SetActive(false);
                    }
                    else
                    {
                        AdsMovieUI.RemoveAdsIcon.SetActive(true);
                    }
                   
                    GameOverScoreBoards.ScroeNumber.text = Singleton<GameData>.Instance.nScore.ToString();
                    GameOverScoreBoards.BestNumber.text = Singleton<GameData>.Instance.nBest.ToString();
                    GameOverScoreBoards.MonsterNumber.text = "+" + Singleton<GameData>.Instance.nMonScore.ToString();
                    // Coin values are floats and are cast to int for display, which drops any
                    // fraction: 12.9 shows as "12".
                    GameOverScoreBoards.CoinNumber.text = "+" + ((int)Singleton<GameData>.Instance.nCoin).ToString();
                    GameOverScoreBoards.UserTotalCoinNumber.text = ((int)Singleton<UserData>.Instance.g_UserDataInfo.nCoinCount).ToString();


                    UsingStoreDisplay();

                    //Using Reward System.
                    Singleton<RewardManager>.Instance.SettingRewardProcs(Singleton<UserData>.Instance.g_UserDataInfo.nUserBestScore);
                    ChageRewardUI(Singleton<RewardManager>.Instance.GetRewardType());

                    ShowGameOverRelayTextUI(Singleton<GameData>.Instance.bRelayMode);

                    GameOverScoreBoards.ExpNumber.text = "(" + Singleton<GameData>.Instance.g_mapCharacterInfo[Singleton<GameData>.Instance.SelectCharacter].nAcquireTotalCont + "/" + Singleton<GameData>.Instance.g_mapCharacterInfo[Singleton<GameData>.Instance.SelectCharacter]._nAcquireLvScore + ")";

                    // Without any ad removal, each game over adds to an interstitial counter: 0.5
                    // for scores under 50, otherwise 1. When it reaches
                    // GameDefines.nInterstitialCount it resets and an interstitial is shown. With
                    // a limit of 3, that is three long runs or six short ones.
                    if (!Singleton<UserData>.Instance.g_UserDataInfo.bHighRemoveAds && !Singleton<UserData>.Instance.g_UserDataInfo.bLowRemovAds)
                    {
                        if (Singleton<GameData>.Instance.nScore < 50)
                        {
                            Singleton<GameData>.Instance.nPlayAdCount += 0.5f;
                        }
                        else
                        {
                            Singleton<GameData>.Instance.nPlayAdCount += 1;
                        }
                        if (Singleton<GameData>.Instance.nPlayAdCount >= GameDefines.nInterstitialCount)
                        {
                            Singleton<GameData>.Instance.nPlayAdCount = 0.0f;
                            AdMob.ShowInterstitialAD();
                        }
                    }

                    // The game counter is saved at once. It limits the hint arrows to a player's
                    // first three games.
                    Singleton<UserData>.Instance.nGameCount++;
                    ES2.Save(Singleton<UserData>.Instance.nGameCount, "nGameCount");

                    GPGS.ProgessiveAchievement();
                    break;
                }
            case GameData.SCENE.MAINMENU:
                {
                    // Refreshes the purchase hints, relay text, totals, coins, level and EXP
                    // labels before showing the menu panel.
                    UsingExpPlusButtonDisplay();
                    UsingCharacterArrowButtonDisplay();

                    Singleton<GameData>.Instance.eScene = GameData.SCENE.MAINMENU;
                    ShowMeinMenuRelayTextUI(Singleton<UserData>.Instance.nRelayItem);

                    MainMenuInfo.TotalNumber.text = Singleton<GameData>.Instance.nTotal.ToString();
                    MainMenuInfo.lbCoinCount.text = ((int)Singleton<UserData>.Instance.g_UserDataInfo.nCoinCount).ToString();
                    MainMenuInfo.LvNumber.text = Singleton<GameData>.Instance.g_mapCharacterInfo[Singleton<GameData>.Instance.SelectCharacter].nDeshLv + "/4";
                    MainMenuInfo.ExpNumber.text = Singleton<GameData>.Instance.g_mapCharacterInfo[Singleton<GameData>.Instance.SelectCharacter].nAcquireTotalCont + "/" + Singleton<GameData>.Instance.g_mapCharacterInfo[Singleton<GameData>.Instance.SelectCharacter]._nAcquireLvScore;

                    CharacterMenuPanel.SetActive(true);
                    break;
                }
        }
    }

    /// <summary>
    /// Sets up the game-over reward area. All reward children are hidden, the bonus panel is picked
    /// by give type, then the reward type's own pieces are shown.
    /// </summary>
    private void ChageRewardUI(RewardManager.REWARD_TYPE type)
    {
        AdsMovieUI.AdsMoviePanle.SetActive(true);
        AdsMovieUI.RewardPanel.SetActive(false);
        AdsMovieUI.BounsCoinSpr.gameObject.SetActive(false);
        AdsMovieUI.QuestionLabel.gameObject.SetActive(false);
        AdsMovieUI.RevivalSpr.gameObject.SetActive(false);
        AdsMovieUI.RelaySpr.gameObject.SetActive(false);

        AdsMovieUI.VideBouns.SetActive(false);
        AdsMovieUI.FreeBouns.SetActive(false);

        AdsMovieUI.SpeechBubbleSpr.gameObject.SetActive(false);
        AdsMovieUI.MovieCoinNumber.text = string.Empty;
 
        // This runs before the type switch. For EMPTY the bonus child may be turned on here, but
        // its parent panel is hidden below.
        ShowBounsPanel(Singleton<RewardManager>.Instance.GetRewardGiveType());

        switch (type)
        {
            case RewardManager.REWARD_TYPE.MULTIPLY:
                // MULTIPLY floors the run's coins in GameData and shows the multiplied amount. For
                // example, 37.6 coins becomes 37, and with a multiplier of 2 the label reads
                // "+74".
                Singleton<GameData>.Instance.nCoin = Mathf.Floor(Singleton<GameData>.Instance.nCoin);
                float fOutputCoin = Singleton<GameData>.Instance.nCoin * Singleton<RewardManager>.Instance.GetRewardMultiply();

                AdsMovieUI.BounsCoinSpr.gameObject.SetActive(true);
                AdsMovieUI.SpeechBubbleSpr.gameObject.SetActive(true);

                AdsMovieUI.BonusNumber.text = "X" + Singleton<RewardManager>.Instance.GetRewardMultiply().ToString();
                AdsMovieUI.MovieCoinNumber.text = "+" + (int)fOutputCoin;
                break;

            case RewardManager.REWARD_TYPE.REVIVAL:
                AdsMovieUI.RevivalSpr.gameObject.SetActive(true);
                break;

            case RewardManager.REWARD_TYPE.RELAY:
                AdsMovieUI.RelaySpr.gameObject.SetActive(true);
                break;

            case RewardManager.REWARD_TYPE.EMPTY:
                // EMPTY hides the whole reward panel.
                AdsMovieUI.AdsMoviePanle.SetActive(false);
                break;
        }
    }

    /// <summary>
    /// ADS shows the video bonus and FREE shows the free bonus. Any other give type leaves both
    /// hidden.
    /// </summary>
    private void ShowBounsPanel(RewardManager.REWARD_BOUNS_GIVE_TYPE giveType)
    { 
        switch (giveType)
        {
            case RewardManager.REWARD_BOUNS_GIVE_TYPE.ADS:
                AdsMovieUI.VideBouns.SetActive(true);
                break;

            case RewardManager.REWARD_BOUNS_GIVE_TYPE.FREE:
                AdsMovieUI.FreeBouns.SetActive(true);
                break;
        }
    }

    /// <summary>
    /// Picks the fever face background and fill sprites for a character. Ids without their own case
    /// fall back to the girl sprites.
    /// </summary>
    private void SetFerverGuageBG(GameData.CHAR_ID charID)
    {
        switch (charID)
        {
            case GameData.CHAR_ID.GIRL:
                InGameUI.FeverFaceBG.spriteName = "fever_girl_1"; InGameUI.FeverFaceGuage.spriteName = "fever_girl_2";
                break;

            case GameData.CHAR_ID.MAN:
                InGameUI.FeverFaceBG.spriteName = "fever_man_1"; InGameUI.FeverFaceGuage.spriteName = "fever_man_2";
                break;

            case GameData.CHAR_ID.NAVY:
                InGameUI.FeverFaceBG.spriteName = "fever_navy_1"; InGameUI.FeverFaceGuage.spriteName = "fever_navy_2";
                break;

            case GameData.CHAR_ID.PANDA:
                InGameUI.FeverFaceBG.spriteName = "fever_panda_1"; InGameUI.FeverFaceGuage.spriteName = "fever_panda_2";
                break;

            case GameData.CHAR_ID.BIKINI:
                InGameUI.FeverFaceBG.spriteName = "fever_bikini_1"; InGameUI.FeverFaceGuage.spriteName = "fever_bikini_2";
                break;

            case GameData.CHAR_ID.FACE:
                InGameUI.FeverFaceBG.spriteName = "fever_face_1"; InGameUI.FeverFaceGuage.spriteName = "fever_face_2";
                break;

            case GameData.CHAR_ID.HERO:
                InGameUI.FeverFaceBG.spriteName = "fever_hero_1"; InGameUI.FeverFaceGuage.spriteName = "fever_hero_2";
                break;

            case GameData.CHAR_ID.KUNGFU:
                InGameUI.FeverFaceBG.spriteName = "fever_Kungfu_1"; InGameUI.FeverFaceGuage.spriteName = "fever_Kungfu_2";
                break;

            case GameData.CHAR_ID.BRUCE:
                InGameUI.FeverFaceBG.spriteName = "fever_burce_1"; InGameUI.FeverFaceGuage.spriteName = "fever_burce_2";
                break;

            default:
                InGameUI.FeverFaceBG.spriteName = "fever_girl_1"; InGameUI.FeverFaceGuage.spriteName = "fever_girl_2";
                break;
        }
    }

    /// <summary>
    /// Both coin setters truncate the float count to an int for the label.
    /// </summary>
    public void SetInGameCoinCount(float count)
    {
        InGameUI.lbCoinCount.text = ((int)count).ToString();
    }
    public void SetMainMenumCoinCount(float count)
    {
        MainMenuInfo.lbCoinCount.text = ((int)count).ToString();
    }

    // More Games Click.
    public void onMoreGamesClick()
    {
        // Opens a fixed store link through Application.OpenURL.
        Application.OpenURL("https://play.google.com/store/apps/dev?id=0000000000000000000");
    }

    /// <summary>
    /// Opens the remove-ads choice panel; onRemoveAdsPopupExit closes it.
    /// </summary>
    public void onRemoveAdsClick()
    {
        AdsMovieUI.RemoveAdsPanel.SetActive(true);
    }

    public void onRemoveAdsLow()
    {
        Debug.Log("전면, 배너 광고 제거");
        // Starts the in-app purchase for the low tier through the InAppManager on the "GPGS"
        // object. Start applies the saved purchase flags later through HideRemoveAdsLow.
        GameObject.Find("GPGS").GetComponent<InAppManager>().BuyProductID("remove_ads_low");
    }

    public void onRemoveAdsHigh()
    {
        Debug.Log("동영상 광고 제거 ");
        // Starts the high-tier purchase the same way. Its saved flag is applied through
        // HideRemoveHigh.
        GameObject.Find("GPGS").GetComponent<InAppManager>().BuyProductID("remove_ads_high");
    }

    /// <summary>
    /// Opens settings and freezes time. The bSettingMenu guard makes repeated calls do nothing
    /// until a close handler clears the flag.
    /// </summary>
    public void GamePause()
    {
        if (!Singleton<GameData>.Instance.bSettingMenu)
        {
        Singleton<GameData>.Instance.bSettingMenu = true;
        SettingPanel.SetActive(true);
      

        AdsMovieUI.ParentAnispr.Pause();


        // With time scale 0, Time.deltaTime is 0, so Update's gauge drain stops until a close
        // handler sets the scale back to 1.
        Time.timeScale = 0;
        }
    }

    /// <summary>
    /// Waits about WaitTime seconds by adding deltaTime to the shared fTime on each fixed-update
    /// step, then sets fTime to 0 and ends.
    /// </summary>
    IEnumerator IE_ShowAdmobBanner(float WaitTime)              //배너광고 지연시간.
    {
        while (true)
        {
            if (fTime >= WaitTime)
            {
                fTime = 0;
                break;
            }

            fTime += Time.deltaTime;
            yield return new WaitForFixedUpdate();
        }
    }
    #endregion

    #region Life Cycle
    /// <summary>
    /// Going to the background pauses a running game with the pause panel, or pauses the reward
    /// animation on the game-over screen. Coming back only resumes that animation; the pause panel
    /// stays until cancelled.
    /// </summary>
    private void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            if (Singleton<GameData>.Instance.eScene == GameData.SCENE.PLAYGAME)
            {
                onPauseClick();
            }
            if (Singleton<GameData>.Instance.eScene == GameData.SCENE.GAMEOVER)
            {
                AdsMovieUI.ParentAnispr.Pause();
            }
            Debug.Log("pause");
        }
        else
        {
            if (Singleton<GameData>.Instance.eScene == GameData.SCENE.GAMEOVER)
            {
                AdsMovieUI.ParentAnispr.Play();
            }
        }
    }
    #endregion

    #region DateProc

    /// <summary>
    /// Shows the buy button when coins cover GameDefines.nBuyExpPrice, otherwise the can't-buy
    /// button. The comparison is the same one used in BuyExpProc and IsCanPurchaseEXP.
    /// </summary>
    private void BuyExpPanelCheck()
    {
        if (Singleton<UserData>.Instance.g_UserDataInfo.nCoinCount >= GameDefines.nBuyExpPrice)
        {
            MainMenuInfo.CenBuyExpBtn.SetActive(true);
            MainMenuInfo.CenNotBuyExpBtn.SetActive(false);
        }
        else
        {
            MainMenuInfo.CenBuyExpBtn.SetActive(false);
            MainMenuInfo.CenNotBuyExpBtn.SetActive(true);
        }
    }

    /// <summary>
    /// Buys EXP. It adds GameDefines.nBuyAddExp to the selected character, checks for a level-up,
    /// spends the price, saves and closes the panel. With too few coins it only refreshes the panel
    /// buttons.
    /// </summary>
    private void BuyExpProc()
    {
        if (Singleton<UserData>.Instance.g_UserDataInfo.nCoinCount >= GameDefines.nBuyExpPrice)
        {
            GameData.CHAR_ID curCharID = Singleton<GameData>.Instance.SelectCharacter;

            Singleton<GameData>.Instance.g_mapCharacterInfo[curCharID].nAcquireTotalCont += GameDefines.nBuyAddExp;
            // The new EXP total is copied to UserData's nGrow so the save below stores it.
            Singleton<UserData>.Instance.g_UserCharacterInfo[curCharID].nGrow = Singleton<GameData>.Instance.g_mapCharacterInfo[curCharID].nAcquireTotalCont;
            if (!Singleton<GameData>.Instance.bSoundOff)
            {
                GameMgr.GetComponent<AudioSource>().PlayOneShot(Singleton<SoundData>.Instance.PopupSound);
            }

            // The level-up check comes before RenewalCharacterInfo so the refreshed labels show
            // the new level and EXP target.
            CharacterLvupProc();

            RenewalCharacterInfo();

            Singleton<UserData>.Instance.g_UserDataInfo.nCoinCount -= GameDefines.nBuyExpPrice;
            SetMainMenumCoinCount(Singleton<UserData>.Instance.g_UserDataInfo.nCoinCount);

            //Save userData!
            ES2.Save(Singleton<UserData>.Instance.g_UserCharacterInfo, "UserCharacterInfo");
            ES2.Save(Singleton<UserData>.Instance.g_UserDataInfo, "UserDataInfo");

            MainMenuInfo.BuyExpPanel.SetActive(false);

            // Reaching level 4 hides the plus button. Otherwise the purchase hints are refreshed
            // for the reduced coin count.
            if (Singleton<GameData>.Instance.g_mapCharacterInfo[Singleton<GameData>.Instance.SelectCharacter].nDeshLv >= 4)
            {
                MainMenuInfo.PluseBtn.SetActive(false);
            }
            else
            {
                UsingExpPlusButtonDisplay();
                UsingCharacterArrowButtonDisplay();
            }
        }
        // Runs on both paths, so the panel shows the right button the next time it opens.
        BuyExpPanelCheck();
    }

    /// <summary>
    /// Raises the selected character by at most one level when its EXP total reaches
    /// _nAcquireLvScore, shows the level-up popup, saves, and returns true. Otherwise it returns
    /// false.
    /// </summary>
    public bool CharacterLvupProc()
    {
        GameData.CHAR_ID curCharID = Singleton<GameData>.Instance.SelectCharacter;
        int nGrow = Singleton<GameData>.Instance.g_mapCharacterInfo[curCharID].nAcquireTotalCont;

        if (Singleton<GameData>.Instance.g_mapCharacterInfo[curCharID].nDeshLv < 4)
        {
            // For example, a level 2 character with 105 EXP against a target of 100 becomes level
            // 3, and the popup plays aniDashList[2].
            if (nGrow >= Singleton<GameData>.Instance.g_mapCharacterInfo[curCharID]._nAcquireLvScore)
            {
                Singleton<GameData>.Instance.g_mapCharacterInfo[curCharID].nDeshLv += 1;

                //새로운 레벨 정보로 변경 저장.
                Singleton<UserData>.Instance.g_UserCharacterInfo[curCharID].nCharacterLV = Singleton<GameData>.Instance.g_mapCharacterInfo[curCharID].nDeshLv;

                // SetCostume gets the character map by ref after the level change, so it works
                // from the new level.
                Singleton<GameData>.Instance.SetCostume(ref Singleton<GameData>.Instance.g_mapCharacterInfo, curCharID);

                PopupUI.LvPopupPanel.SetActive(true);
                PopupUI.LvTitleText.GetComponent<UISprite>().spriteName = "ui_popup_text_lv";
                PopupUI.LvBackground.GetComponent<UISprite>().spriteName = "ui_popup_bg_lv";

                PopupUI.LvFeedText.text = "EXP";

                PopupUI.LvCoinSpr.SetActive(false);
                PopupUI.LvFeedNumber.text = "+" + GameDefines.nFeedPostExp.ToString();

                // Reaching level 4 sets EXP to g_CharacterAcquireInfo's nGrow[2], plays the idle
                // clip instead of a dash clip, and switches the reward text from EXP to coins.
                if (Singleton<GameData>.Instance.g_mapCharacterInfo[curCharID].nDeshLv >= 4)
                {
                    Singleton<UserData>.Instance.g_UserCharacterInfo[curCharID].nGrow = Singleton<GameData>.Instance.g_CharacterAcquireInfo[curCharID].nGrow[2];
                    Singleton<GameData>.Instance.g_mapCharacterInfo[Singleton<GameData>.Instance.SelectCharacter].nAcquireTotalCont = Singleton<UserData>.Instance.g_UserCharacterInfo[curCharID].nGrow;
                    PopupUI.LvCharacter.Play(Singleton<GameData>.Instance.g_mapCharacterInfo[curCharID].aniIdle);
                    PopupUI.LvFeedText.text = string.Empty;

                    PopupUI.LvCoinSpr.SetActive(true);
                    PopupUI.LvFeedNumber.text = "+" + GameDefines.nFeedPostCoin.ToString();
                }
                else
                {
                    MyUIManager.Instance.PopupUI.LvCharacter.Play(Singleton<GameData>.Instance.g_mapCharacterInfo[curCharID].aniDashList[Singleton<GameData>.Instance.g_mapCharacterInfo[curCharID].nDeshLv - 1]);
                }

                // The level-up character is put above other sprites and stopped on the first frame
                // of its clip.
                PopupUI.LvCharacter.GetComponent<tk2dSprite>().SortingOrder = 1;
                PopupUI.LvCharacter.Stop();

                SetCharacterNameLevelUp(Singleton<GameData>.Instance.SelectCharacter);

                GPGS.ProgessiveAchievement();

                //새로운 레벨 정보로 변경 저장.
                ES2.Save(Singleton<UserData>.Instance.g_UserCharacterInfo, "UserCharacterInfo");
                return true;
            }
        }
        else
        {
            // At level 4 or above, the EXP total is set to nGrow[2] in both UserData and GameData
            // and saved, and no level-up occurs.
            Singleton<UserData>.Instance.g_UserCharacterInfo[curCharID].nGrow = Singleton<GameData>.Instance.g_CharacterAcquireInfo[curCharID].nGrow[2];
            Singleton<GameData>.Instance.g_mapCharacterInfo[Singleton<GameData>.Instance.SelectCharacter].nAcquireTotalCont = Singleton<UserData>.Instance.g_UserCharacterInfo[curCharID].nGrow;

            ES2.Save(Singleton<UserData>.Instance.g_UserCharacterInfo, "UserCharacterInfo");
        }

        return false;
    }

    /// <summary>
    /// True when the coins cover GameDefines.nBuyExpPrice.
    /// </summary>
    private bool IsCanPurchaseEXP()
    {
        if (Singleton<UserData>.Instance.g_UserDataInfo.nCoinCount >= GameDefines.nBuyExpPrice)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Scans every character id from GIRL up to END. It returns true as soon as one locked
    /// ONLY_MONEY character costs no more than the coins held.
    /// </summary>
    private bool IsCanPurchaseCharacter()
    {
        for (GameData.CHAR_ID i = GameData.CHAR_ID.GIRL; i < GameData.CHAR_ID.END; i++)
        {
            if (Singleton<GameData>.Instance.g_mapCharacterInfo[i].bAcquire == false)
            {
                if (Singleton<GameData>.Instance.g_CharacterAcquireInfo[i].eTemrs == GameData.CHAR_TERMS.ONLY_MONEY
                    && Singleton<UserData>.Instance.g_UserDataInfo.nCoinCount >= Singleton<GameData>.Instance.g_mapCharacterInfo[i].nBuyMoney)
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Flashes the game-over character button while some character is affordable. Otherwise the
    /// tween is reset, disabled and the sprite set back to white.
    /// </summary>
    public void UsingStoreDisplay()
    {
        if (IsCanPurchaseCharacter())
        {
            GameOverButtons.CharShowBtn.GetComponent<TweenColor>().enabled = true;
        }
        else
        {
            GameOverButtons.CharShowBtn.GetComponent<TweenColor>().ResetToBeginning();
            GameOverButtons.CharShowBtn.GetComponent<TweenColor>().enabled = false;
            GameOverButtons.CharShowBtn.GetComponent<UISprite>().color = new Color(1, 1, 1, 1);
        }
    }

    /// <summary>
    /// The plus button flashes while EXP is affordable, with the same reset-to-white otherwise.
    /// </summary>
    public void UsingExpPlusButtonDisplay()
    {
        if (IsCanPurchaseEXP())
        {
            MainMenuInfo.PluseBtn.GetComponent<TweenColor>().enabled = true;
        }
        else
        {
            MainMenuInfo.PluseBtn.GetComponent<TweenColor>().ResetToBeginning();
            MainMenuInfo.PluseBtn.GetComponent<TweenColor>().enabled = false;
            MainMenuInfo.PluseBtn.GetComponent<UISprite>().color = new Color(1, 1, 1, 1);
        }
    }

    /// <summary>
    /// Both character arrows flash together while some character is affordable.
    /// </summary>
    public void UsingCharacterArrowButtonDisplay()
    {
        if (IsCanPurchaseCharacter())
        {
            MainMenuInfo.CharArrowUpButton.GetComponent<TweenColor>().enabled = true;
            MainMenuInfo.CharArrowDownButton.GetComponent<TweenColor>().enabled = true;
        }
        else
        {
            MainMenuInfo.CharArrowUpButton.GetComponent<TweenColor>().ResetToBeginning();
            MainMenuInfo.CharArrowDownButton.GetComponent<TweenColor>().ResetToBeginning();
            MainMenuInfo.CharArrowUpButton.GetComponent<TweenColor>().enabled = false;
            MainMenuInfo.CharArrowDownButton.GetComponent<TweenColor>().enabled = false;
            MainMenuInfo.CharArrowUpButton.GetComponent<UISprite>().color = new Color(1, 1, 1, 1);
            MainMenuInfo.CharArrowDownButton.GetComponent<UISprite>().color = new Color(1, 1, 1, 1);
        }
    }

    /// <summary>
    /// Shows the revival item icon only when the user holds at least one.
    /// </summary>
    public void RevivalItemDisplay()
    {
        if (Singleton<UserData>.Instance.nRevivalItem > 0)
        {
            InGameUI.RevivalItem.SetActive(true);
        }
        else
        {
            InGameUI.RevivalItem.SetActive(false);
        }
    }
    #endregion

    #region Coroutine

    /// <summary>
    /// Alternates the button sprite every 0.5 s, starting with "ui_over_button_char" because
    /// bSwitch begins false. It loops until the coroutine is stopped.
    /// </summary>
    private IEnumerator IE_ShopButtonPingPong(UISprite spr)
    {
        float fTime = 0;
        float fSwitchTime = 0;
        bool bSwitch = false;

        while (true)
        {
            fTime += Time.deltaTime;
            fSwitchTime += Time.deltaTime;

            if (fSwitchTime >= 0.5f)
            {
                if (bSwitch)
                {
                    spr.spriteName = "ui_over_button_char_light";
                    bSwitch = false;
                    fSwitchTime = 0;
                }
                else
                {
                    spr.spriteName = "ui_over_button_char";
                    bSwitch = true;
                    fSwitchTime = 0;
                }
            }
            
            yield return new WaitForFixedUpdate();
        }
    }
    #endregion

    #region Ultimate Functions(Multi-Use Function)

    /// <summary>
    /// Sets the gauge drain speed straight from balance entry nLv. nLv must be a valid index into
    /// mGuageSpeed.
    /// </summary>
    public void SetGuageSpeed(int nLv)
    {
        _GuageBarSpeed = BalaceDataScript.mGuageSpeed[nLv].fGuageSpeed;
        Debug.Log(nGuageSpeedLV + " : " + "GuageBarSpeed : " + _GuageBarSpeed);
    }

    /// <summary>
    /// Outside fever, each score that is a multiple of 20 raises the speed level by one, capped at
    /// the last balance entry. With 5 entries, scores 20, 40, 60 and 80 reach levels 1 to 4, and
    /// later multiples stay at 4.
    /// </summary>
    public void GuageSpeedCheack()
    {
        if (!Singleton<GameData>.Instance.bFeverMode && Singleton<GameData>.Instance.nScore % 20 == 0)
        {
            nGuageSpeedLV++;

            if (nGuageSpeedLV >= BalaceDataScript.mGuageSpeed.Length)
            {
                nGuageSpeedLV = BalaceDataScript.mGuageSpeed.Length - 1;
            }
            _GuageBarSpeed = BalaceDataScript.mGuageSpeed[nGuageSpeedLV].fGuageSpeed;
        }
    }
    #endregion

    #region AdsMovie

    /// <summary>
    /// Asks RewardManager to show the reward video.
    /// </summary>
    private void onVideoItemClick()
    {
        Singleton<RewardManager>.Instance.ShowVideo();
    }

    /// <summary>
    /// Asks RewardManager to grant the reward without a video.
    /// </summary>
    private void onFreeBounsClick()
    {
        Singleton<RewardManager>.Instance.GetRewardItem();
    }

    #endregion


    #region Function Using Language

    /// <summary>
    /// English and Korean use the character sprites directly. Other languages hand the work to
    /// LanguageManager.
    /// </summary>
    private void SetCharacterNameUI(GameData.CHAR_ID charID)
    {
        // The sprite branch reads SelectCharacter rather than charID; the callers in this class
        // pass SelectCharacter, so both branches use the same character.
        if (LanguageData.mLanguageType == LanguageData.LANGUAGE.ENGLISH || LanguageData.mLanguageType == LanguageData.LANGUAGE.KOREA)
        {
            MainMenuInfo.Name.spriteName = Singleton<GameData>.Instance.g_mapCharacterInfo[Singleton<GameData>.Instance.SelectCharacter].strName;
        }
        else
        {
            MonoSingleton<LanguageManager>.instance.SetLocalCharacterNameSelect(charID);
        }
    }

    /// <summary>
    /// Sets the name on the lock popup: the strName sprite in English or Korean, the localized
    /// variant from LanguageManager otherwise.
    /// </summary>
    private void SetCharacterNameUnlocked(GameData.CHAR_ID charID)
    {
        if (LanguageData.mLanguageType == LanguageData.LANGUAGE.ENGLISH || LanguageData.mLanguageType == LanguageData.LANGUAGE.KOREA)
        {
            PopupUI.LockName.spriteName = Singleton<GameData>.Instance.g_mapCharacterInfo[charID].strName;
        }
        else
        {
            MonoSingleton<LanguageManager>.instance.SetLocalCharacterNameUnlocked(charID);
        }
    }

    /// <summary>
    /// Sets the name on the level-up popup, following the same language split.
    /// </summary>
    private void SetCharacterNameLevelUp(GameData.CHAR_ID charID)
    {
        if (LanguageData.mLanguageType == LanguageData.LANGUAGE.ENGLISH || LanguageData.mLanguageType == LanguageData.LANGUAGE.KOREA)
        {
            PopupUI.LvName.spriteName = Singleton<GameData>.Instance.g_mapCharacterInfo[Singleton<GameData>.Instance.SelectCharacter].strName;
        }
        else
        {
            MonoSingleton<LanguageManager>.instance.SetLocalCharacterNameLevelUp(charID);
        }
    }

    /// <summary>
    /// Shows or hides the watch-ads prompt, directly in English or Korean and through
    /// LanguageManager otherwise.
    /// </summary>
    private void SetWatchingAdsUI(bool enable)
    {
        if (LanguageData.mLanguageType == LanguageData.LANGUAGE.ENGLISH || LanguageData.mLanguageType == LanguageData.LANGUAGE.KOREA)
        {
            MainMenuInfo.MovieAds.SetActive(enable);
        }
        else
        {
            MonoSingleton<LanguageManager>.instance.SetLocalWatchingAdsUI(enable);
        }
    }

    /// <summary>
    /// The EXP number label is toggled for every language. Only the accompanying object depends on
    /// the language branch.
    /// </summary>
    public void SetBounusExpUI(bool enable)
    {
        AdsMovieUI.BonusExpNumber.transform.gameObject.SetActive(enable);

        if (LanguageData.mLanguageType == LanguageData.LANGUAGE.ENGLISH || LanguageData.mLanguageType == LanguageData.LANGUAGE.KOREA)
        {
            AdsMovieUI.BounusExpObj.SetActive(enable);
        }
        else
        {
            MonoSingleton<LanguageManager>.instance.SetLocalBounusExpUI(enable);
        }
    }

    /// <summary>
    /// Shows or hides the game-over title. The share button hides it before taking the screenshot.
    /// </summary>
    public void SetGameOverTitle(bool enable)
    {
        if (LanguageData.mLanguageType == LanguageData.LANGUAGE.ENGLISH || LanguageData.mLanguageType == LanguageData.LANGUAGE.KOREA)
        {
            GameOverButtons.TitleSprtie.gameObject.SetActive(enable);
        }
        else
        {
            MonoSingleton<LanguageManager>.instance.SetLocalGameOverTitleUI(enable);
        }
    }

    /// <summary>
    /// Normal layout puts the attack art on AttackBtn and the move art on MoveBtn; the switched
    /// layout swaps them. Other languages use LanguageManager's version.
    /// </summary>
    private void SetSwitchButtonUI(bool bswitch)
    {
        if (LanguageData.mLanguageType == LanguageData.LANGUAGE.ENGLISH || LanguageData.mLanguageType == LanguageData.LANGUAGE.KOREA)
        {
            if (!bswitch)
            {
                InGameUI.AttackBtn.GetComponent<UISprite>().spriteName = "ui_game_tuto_attack";
                InGameUI.MoveBtn.GetComponent<UISprite>().spriteName = "ui_game_tuto_move";
            }
            else
            {
                InGameUI.AttackBtn.GetComponent<UISprite>().spriteName = "ui_game_tuto_move";
                InGameUI.MoveBtn.GetComponent<UISprite>().spriteName = "ui_game_tuto_attack";
            }
        }
        else
        {
            MonoSingleton<LanguageManager>.instance.SetLocalSwitchButtonUI(bswitch);
        }
    }

    /// <summary>
    /// With any relay items, the relay labels are shown on both the menu and the game-over board,
    /// and the menu's best number shows the best relay score. With none, both labels are hidden and
    /// the plain best score is shown.
    /// </summary>
    private void ShowMeinMenuRelayTextUI(int nRelay)
    {
        if (nRelay > 0)
        {
            MainMenuInfo.BestRelayText.gameObject.SetActive(true);
            GameOverScoreBoards.BestRelayText.gameObject.SetActive(true);

            MainMenuInfo.BestNumber.text = Singleton<UserData>.Instance.g_UserDataInfo.nUserBestRelayScore.ToString();
        }

        else
        {
            MainMenuInfo.BestRelayText.gameObject.SetActive(false);
            GameOverScoreBoards.BestRelayText.gameObject.SetActive(false);

            MainMenuInfo.BestNumber.text = Singleton<UserData>.Instance.g_UserDataInfo.nUserBestScore.ToString();
        }
    }

    /// <summary>
    /// Shows the game-over relay label only when the finished run was in relay mode.
    /// </summary>
    private void ShowGameOverRelayTextUI(bool bRelay)
    {
        if (bRelay)
        {
            GameOverScoreBoards.BestRelayText.gameObject.SetActive(true);
        }
        else
        {
            GameOverScoreBoards.BestRelayText.gameObject.SetActive(false);
        }
    }
    #endregion

    #region Ultimate
    /// <summary>
    /// Closes the reward result panel.
    /// </summary>
    private void onRewardPopupExit()
    {
        AdsMovieUI.RewardPanel.SetActive(false);
    }

    /// <summary>
    /// Closes the remove-ads choice panel.
    /// </summary>
    private void onRemoveAdsPopupExit()
    {
        AdsMovieUI.RemoveAdsPanel.SetActive(false);
    }
    #endregion

    #region Coroutine (Common)

    /// <summary>
    /// Freezes time and shows the pause panel. OnApplicationPause calls this when the app is
    /// backgrounded during play.
    /// </summary>
    public void onPauseClick()
    {
        Time.timeScale = 0;
        PausePanel.SetActive(true);
    }

    /// <summary>
    /// Undoes onPauseClick.
    /// </summary>
    public void onPauseCancel()
    {
        Time.timeScale = 1;
        PausePanel.SetActive(false);
    }

    /// <summary>
    /// Returns to the main menu from the settings or pause panel. It is ignored between a failed
    /// run and the game-over screen, so the menu can't interrupt that transition.
    /// </summary>
    private void onHomeClick()
    {
        if (Singleton<GameData>.Instance.bGameFiled && Singleton<GameData>.Instance.eScene != GameData.SCENE.GAMEOVER)
        {
            return;
        }
        Singleton<GameData>.Instance.bSettingMenu = false;
        Time.timeScale = 1;
        AdsMovieUI.ParentAnispr.Play();
        // onResetButton does the menu reset. fTime is then cleared and onPauseCancel closes the
        // pause panel with time scale 1.
        onResetButton();
        fTime = 0;

        onPauseCancel();
    }

    #endregion

    #region DataSave & Load
    /// <summary>
    /// Opens the save confirmation and closes settings. Time scale stays 0 from GamePause until
    /// SaveOrLoad, onDataNoClick or onDataOKClick sets it to 1.
    /// </summary>
    private void onSaveDataClick()
    {
        g_bSave = true;

        SettingButtons.DataPanel.SetActive(true);

        Singleton<GameData>.Instance.bSettingMenu = false;
        SettingPanel.SetActive(false);

        SettingButtons.DatatextInfo.text = "Save data?\n(to Google)";
        SettingButtons.DataYesBtn.SetActive(true);
        SettingButtons.DataNoBtn.SetActive(true);
        SettingButtons.DatatextProgress.gameObject.SetActive(false);
        SettingButtons.DataOKBtn.SetActive(false);
    }

    /// <summary>
    /// Same as onSaveDataClick, but g_bSave is cleared so Yes starts a load.
    /// </summary>
    private void onLoadDataClick()
    {
        g_bSave = false;

        SettingButtons.DataPanel.SetActive(true);

        Singleton<GameData>.Instance.bSettingMenu = false;
        SettingPanel.SetActive(false);

        SettingButtons.DatatextInfo.text = "Load data?\n(from Google)";
        SettingButtons.DataYesBtn.SetActive(true);
        SettingButtons.DataNoBtn.SetActive(true);
        SettingButtons.DatatextProgress.gameObject.SetActive(false);
        SettingButtons.DataOKBtn.SetActive(false);
    }

    /// <summary>
    /// Time scale is restored first because the progress coroutines advance with Time.deltaTime,
    /// which is 0 while time is frozen.
    /// </summary>
    private void SaveOrLoad(bool bSave)
    {
        Time.timeScale = 1;
        if (bSave)
        {
            // Save sends a SavePlayerData built from the current UserData. Load sends an empty one
            // with the restore flag true and gets the loaded data in the callback.
            SavePlayerData SaveData = new SavePlayerData(Singleton<UserData>.Instance.g_UserDataInfo, Singleton<UserData>.Instance.g_UserCharacterInfo);
            GPGS.saveRestore(SaveData, false, onCompletedSaveData);
            SettingButtons.DatatextProgress.text = "Saving";

            // The coroutines are started by name. Each one sets its completion flag and frame
            // counter to their starting values when it begins.
            StartCoroutine("Saving");
        }
        else
        {
            GPGS.saveRestore(new SavePlayerData(), true, onCompletedLoadData);
            SettingButtons.DatatextProgress.text = "Loading";

            StartCoroutine("Loading");
        }
    }

    /// <summary>
    /// Hides Yes and No, shows the progress text, then performs the action chosen when the dialog
    /// was opened.
    /// </summary>
    private void onDataYesClick()
    {
        SettingButtons.DataYesBtn.SetActive(false);
        SettingButtons.DataNoBtn.SetActive(false);
        SettingButtons.DatatextProgress.gameObject.SetActive(true);

        SaveOrLoad(g_bSave);
    }

    private void onDataNoClick()
    {
        Time.timeScale = 1;
        SettingButtons.DataPanel.SetActive(false);
    }

    private void onDataOKClick()
    {
        Time.timeScale = 1;
        SettingButtons.DataPanel.SetActive(false);
    }

    /// <summary>
    /// The state codes follow the log messages: -1 is a failed sign-in, 0 a failed save, 1 success.
    /// Any other value leaves the info text unchanged. The completion flag is set in every case so
    /// the Saving coroutine ends.
    /// </summary>
    private void onCompletedSaveData(SavePlayerData data, int state)
    {
        SettingButtons.DatatextProgress.gameObject.SetActive(false);
        SettingButtons.DataOKBtn.SetActive(true);

        if (state == -1)
        {
            Debug.Log("로그인을 실패하였습니다.");
            SettingButtons.DatatextInfo.text = "Fail to save data.";
        }
        else if (state == 0)
        {
            Debug.Log("저장을 실패하였습니다.");
            SettingButtons.DatatextInfo.text = "Fail to save data.";
        }
        else if (state == 1)
        {
            Debug.Log("저장을 성공하였습니다.");
            SettingButtons.DatatextInfo.text = "Save complete.";
        }

        bCompletedSave = true;
    }

    /// <summary>
    /// Same states as the save callback. Only state 1 applies the loaded data, through UpdateAllUI.
    /// </summary>
    private void onCompletedLoadData(SavePlayerData data, int state)
    {
        SettingButtons.DatatextProgress.gameObject.SetActive(false);
        SettingButtons.DataOKBtn.SetActive(true);

        if (state == -1)
        {
            Debug.Log("로그인을 실패하였습니다.");
            SettingButtons.DatatextInfo.text = "Fail to load data.";
        }
        else if (state == 0)
        {
            Debug.Log("불러오기를 실패하였습니다.");
            SettingButtons.DatatextInfo.text = "Fail to load data.";
        }
        else if (state == 1)
        {
            Debug.Log("불러오기를 성공하였습니다.");

            SettingButtons.DatatextInfo.text = "Load complete";

            //데이터 적용
            UpdateAllUI(data);
        }

        bCompletedLoad = true;
    }

    /// <summary>
    /// Each frame adds deltaTime until more than fAniSpeed has passed, then shows the next frame:
    /// nCount 0, 1, 2, 3 gives "Saving.", "Saving..", "Saving...", "Saving.". Completion is checked
    /// only on those steps, so the loop ends up to about 0.3 s after the callback.
    /// </summary>
    IEnumerator Saving()
    {
        bCompletedSave = false;
        nCount = 0;

        while (true)
        {
            yield return null;

            if (fTimeText > fAniSpeed)
            {
                fTimeText = 0;

                SettingButtons.DatatextProgress.text = strSaving[nCount % 3];

                nCount++;

                if (bCompletedSave)
                {
                    break;
                }
            }
            else
            {
                fTimeText += Time.deltaTime;
                continue;
            }
        }
    }

    /// <summary>
    /// Same loop as Saving, timed with the shared fTime and stopped by bCompletedLoad.
    /// </summary>
    IEnumerator Loading()
    {
        bCompletedLoad = false;
        nCount = 0;

        while (true)
        {
            yield return null;

            if (fTime > fAniSpeed)
            {
                fTime = 0;

                SettingButtons.DatatextProgress.text = strLoading[nCount % 3];

                nCount++;

                if (bCompletedLoad)
                {
                    break;
                }
            }
            else
            {
                fTime += Time.deltaTime;
                continue;
            }
        }
    }

    #endregion

    //Review Popup!!
    private void onReviewYesClick()
    {
        // Opens the store and swaps the popup to its OK state. The review flag is saved and the
        // thank-you text is read from the localization table for the current language.
        Application.OpenURL(StoreURL_Android);
        GameOverButtons.YesNoButton.SetActive(false);
        GameOverButtons.ExitOK.SetActive(true);
        Singleton<UserData>.Instance.bReviewWrite = true;

        ES2.Save(Singleton<UserData>.Instance.bReviewWrite, "ReviewWrite");

        Singleton<MyUIManager>.Instance.GameOverButtons.ReviewInfo.text = LanguageData.ConstLocalization.text[(int)LanguageData.LOCALIZATION.ThanksReview, (int)LanguageData.mLanguageType];
    }

    /// <summary>
    /// Declining just closes the review popup.
    /// </summary>
    private void onReviewNoClick()
    {
        GameOverButtons.ReviewPopup.SetActive(false);
    }

    /// <summary>
    /// Adds 1000 coins to the in-memory total and updates the game-over total label before closing
    /// the popup.
    /// </summary>
    private void onReviewOKClick()
    {
        Singleton<UserData>.Instance.g_UserDataInfo.nCoinCount += 1000;
        GameOverScoreBoards.UserTotalCoinNumber.text = ((int)Singleton<UserData>.Instance.g_UserDataInfo.nCoinCount).ToString();
        GameOverButtons.ReviewPopup.SetActive(false);

        if (!Singleton<GameData>.Instance.bSoundOff)
        {
            GameMgr.GetComponent<AudioSource>().PlayOneShot(Singleton<SoundData>.Instance.PopupSound);
        }
    }

    /// <summary>
    /// Low-tier ad removal hides its own option, moves the high-tier panel to a fixed spot and
    /// shifts the UI into the space the banner used.
    /// </summary>
    public void HideRemoveAdsLow()
    {
        AdsMovieUI.RemoveAdsLowPanel.SetActive(false);
        AdsMovieUI.RemoveAdsHighPanel.transform.localPosition = new Vector3(6, -36, 0);
        NotBannerUI();
    }
    /// <summary>
    /// High-tier ad removal hides the remove-ads icon and also shifts the UI off the banner area.
    /// </summary>
    public void HideRemoveHigh()
    {
        AdsMovieUI.RemoveAdsIcon.SetActive(false);
        NotBannerUI();
    }

    /// <summary>
    /// Moves the HUD, menu, settings and game-over top areas to fixed positions used when no banner
    /// is shown.
    /// </summary>
    private void NotBannerUI()
    {
        InGameUI.TopUI.transform.localPosition = new Vector3(0, 58, 0);
        InGameUI.LeftTopUI.transform.localPosition = new Vector3(0, 455, 0);
        MainMenuInfo.TopUI.transform.localPosition = new Vector3(0, 50, 0);
        MainMenuInfo.LeftTopUI.transform.localPosition = new Vector3(0, 30, 0);
        SettingButtons.SettingPanel.transform.localPosition = new Vector3(0, 436, 0);
        GameOverScoreBoards.TopUI.transform.localPosition = new Vector3(0, 30, 0);
    }

    //Load시 UI 갱신.
    private void UpdateAllUI(SavePlayerData data)
    {
        // Applies loaded cloud data. Every character id from GIRL to END gets an entry, created
        // empty if missing, so later lookups by id succeed.
        Singleton<UserData>.Instance.g_UserDataInfo = data.userDataInfo;

        for (GameData.CHAR_ID i = GameData.CHAR_ID.GIRL; i < GameData.CHAR_ID.END; i++)
        {
            if (!data.userCharacterInfo.ContainsKey(i))
            {
                data.userCharacterInfo[i] = new UserCharacterInfo();
                Debug.Log(i);
            }
        }

        Singleton<UserData>.Instance.g_UserCharacterInfo = data.userCharacterInfo;


        // The device's current sound, music and switch settings overwrite the loaded ones, so the
        // cloud load doesn't change them.
        Singleton<UserData>.Instance.g_UserDataInfo.bUserSoundOff = Singleton<GameData>.Instance.bSoundOff;
        Singleton<UserData>.Instance.g_UserDataInfo.bUserMusicOff = Singleton<GameData>.Instance.bMusicOff;
        Singleton<UserData>.Instance.g_UserDataInfo.bUserSwitchBtn = Singleton<GameData>.Instance.bSwitchBtn;

        // GameData's selection, movie count, best and total are copied from the loaded user data,
        // and the run's coin count is cleared.
        Singleton<GameData>.Instance.SelectCharacter = Singleton<UserData>.Instance.g_UserDataInfo.SelectCharacter;
        Singleton<GameData>.Instance.nMoive = Singleton<UserData>.Instance.g_UserDataInfo.nMovieCount;

        Singleton<GameData>.Instance.nCoin = 0;
        Singleton<GameData>.Instance.nBest = Singleton<UserData>.Instance.g_UserDataInfo.nUserBestScore;
        Singleton<GameData>.Instance.nTotal = Singleton<UserData>.Instance.g_UserDataInfo.nUserTotalScore;

        PlayerScript.SetCharacter(Singleton<GameData>.Instance.g_mapCharacterInfo[Singleton<GameData>.Instance.SelectCharacter].aniIdle);

        // InitMapCharacterInfo runs after the user tables are replaced, so it works from the
        // loaded characters.
        Singleton<GameData>.Instance.InitMapCharacterInfo();

        GameMgrScript.RelaySystemScript.UserTakeCharacter();

        // Start rebuilds the whole menu from the new data. UsableCharacter and onResetButton then
        // return to the main menu state, and the loaded data is saved locally.
        Start();
        UsableCharacter();
        onResetButton();

        ES2.Save(Singleton<UserData>.Instance.g_UserDataInfo, "UserDataInfo");
        ES2.Save(Singleton<UserData>.Instance.g_UserCharacterInfo, "UserCharacterInfo");
    }
    /// <summary>
    /// Throttles taps only in fever. A tap passes when the budget holds at least 0.04 s, which is
    /// then spent. For example, 0.1 s of budget lets two taps through (0.1 → 0.06 → 0.02) and the
    /// third waits for more fever time.
    /// </summary>
    private bool TouchSpeedControl()
    {
        if (Singleton<GameData>.Instance.bFeverMode)
        {
            if (fTouchTotalTime >= fTouchTime)
            {
                fTouchTotalTime -= fTouchTime;
                return true;
            }
            else
            {
                return false;
            }
        }
        return true;
    }
}
