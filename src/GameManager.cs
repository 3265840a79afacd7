/*
 * Runs one play session of a step game. Each left or right tap moves the player one bridge index
 * and awards score and coins, and a wrong tap or an empty time gauge ends the run. Update calls
 * GameTime, which starts fever once a step handler sets fFeverFull and sends the shark when the
 * gauge runs out, and then FeverTime, which counts fever down. Most state is shared through
 * Singleton<GameData> flags such as bTouchStop, bFeverMode, bGameFiled and bEventModeLoading,
 * together with nBridgeIndexPos. A run ends through IE_DelayGameOverScene, which may wait for
 * revival and then calls UserDataCheck to store records. GameReset and Init prepare the next run.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameManager : MonoBehaviour
{
    // 게임
    // -----------------------------------------    
    public UILabel TestPlayTime;        
    
    /// <summary>
    /// Start finds this on the scene object named "GPGS", and UserDataCheck posts new bests to it.
    /// </summary>
    GPGSMgr GPGS; 
    public GameObject PlayerObject;  //플레이어 오브젝트
    public GameObject BridgeSystem;  //다리 제작 시스템    
    public GameObject Background;    //배경
    public GameObject AniObject;     //이동하는 오브젝트    
    public CameraMove CamMove;       //카메라 조종 스크립트    
    /// <summary>
    /// GameTime plays this banner pair forward when fever starts, and FinishedFeverPosAni_1 and _2
    /// slide it out and rearm it.
    /// </summary>
    public GameObject FeverStartBG; // 피버 모드 시작 
    public GameObject FeverStartObj;// 피버 모드 시작 
    /// <summary>
    /// UserDataCheck shows this on a new best, and GameReset hides it again.
    /// </summary>
    public GameObject ShareArrow;   // 카카오톡 공유 화살표
    /// <summary>
    /// ShowBestPos moves this marker to the bridge of the current mode's best score.
    /// </summary>
    public GameObject NewBestScore; // 신기록 텍스트            
    
    /// <summary>
    /// Public, but Start always replaces it with the MyCharacterController found on PlayerObject.
    /// </summary>
    public MyCharacterController PlayerScript;          
    BridgePlacementSystem BridgeSystemScript;                 //다리 제작 시스템 스크립트    
    BackgroundScroll BackgroundScript;                //배경 스크롤 스크립트
    MoveGameObjectManager AniObjectScript;            //이동하는 오브젝트 스크립트
    public RelaySystem RelaySystemScript;             //릴레이 시스템 스크립트
    public BoosterManager BoosterScript; //부스터 스크롤 스크립트

    /// <summary>
    /// Inspector group for the revival and relay banners and the event minimap. Each banner pair
    /// runs the same two-stage tween chain as the fever banner.
    /// </summary>
    [System.Serializable]
    public struct EventModeObject
    {        
        public GameObject RevivalPanel;     // 회생 모드
        public GameObject RevivalStartBG;
        public GameObject RevivalStartObj;
        public GameObject RelayPanel;       // 릴레이 모드
        public GameObject RelayStartBG;
        public GameObject RelayStartObj;     
        public Transform MiniMapMaskTrs;
        public GameObject MiniMapCam;               
    }
    public EventModeObject mEventModeObj;

	/// <summary>
	/// The minimap mask moves only along x between these two local positions. RelayModeProc is the
	/// only code that shows it, ten bridges before a relay point, and every other code path that
	/// touches it hides it.
	/// </summary>
	Vector3 vMiniMapShow = new Vector3(-377f, -78f, 0f);
	Vector3 vMiniMapHide = new Vector3(500f, -78f, 0f);
									  
	// 로컬 변수    
    int nBridgeIndexCount;        
    /// <summary>
    /// Seconds of fever left. FeverTime counts it down, and it is refilled as the base fever time
    /// plus the skill bonus.
    /// </summary>
    float fFeverTime;
    public float fGuagePlayTime;
    /// <summary>
    /// Fever gauge value. Each normal step adds GameDefines.fFeverGuageAdd, a fever trigger sets it
    /// to 1, and FeverTime drains it while fever lasts.
    /// </summary>
    public float fFeverGuage;
    /// <summary>
    /// Passed on every step to BackgroundScroll.MapScrollingUpdate along with the new bridge
    /// position.
    /// </summary>
    float ScrollSpeed = 0.4f;
    /// <summary>
    /// Seconds that touch stays blocked after fever ends, before IE_FeverDelayStop clears
    /// bTouchStop again.
    /// </summary>
    float fDelayTime = 1f;
    /// <summary>
    /// Set by a step handler when fever should start. GameTime reads it next frame and clears it
    /// once fever has begun, so a fever start runs a single time per trigger.
    /// </summary>
    bool fFeverFull;
    /// <summary>
    /// The player's current bridge index. Both tap handlers advance it, and it is passed to the
    /// bridge system to place fever and relay objects at the player.
    /// </summary>
    int nBridgeIndexPos = GameDefines.nStartBridgeIndex;

    public GameObject objShark;          // 상어
    public GameObject BoosterCharacter;  // 부스터 캐릭터
    int nWatchingMovieCount;
    /// <summary>
    /// Seconds left in the revival window inside IE_DelayGameOverScene. The loop ends the run once
    /// this drops below zero.
    /// </summary>
    float fRevivalDelayTime;
    bool TestFeverMode;
        

    /// <summary>
    /// Start needs a scene object named "GPGS" that carries both GPGSMgr and AdmobManager. It wires
    /// the component references, places the player on the starting bridge and shows the best-score
    /// marker.
    /// </summary>
    void Start()
    {
        GameObject GPGSObj = GameObject.Find("GPGS");
        GPGS = GPGSObj.GetComponent<GPGSMgr>();

        // 스크립트 연결하기 
        PlayerScript = PlayerObject.GetComponent<MyCharacterController>();
        BridgeSystemScript = BridgeSystem.GetComponent<BridgePlacementSystem>();
        BackgroundScript = Background.GetComponent<BackgroundScroll>();
        AniObjectScript = AniObject.GetComponent<MoveGameObjectManager>();
        twwenGuageBar = Singleton<MyUIManager>.Instance.InGameUI.GuageBar.GetComponent<TweenColor>();
        fGuagePlayTime = GameDefines.fMaxPlayTime;
        // Plain assignment, so SharkEventTrigger becomes the only handler for the shark's frame
        // events.
        objShark.GetComponent<tk2dSpriteAnimator>().AnimationEventTriggered = SharkEventTrigger;

        // 캐릭터 초기 좌표
        var info = BridgeSystemScript.GetBridgePos(nBridgeIndexPos);
        PlayerScript.SetPos(info.vPos);

        // 일반 모드 최고 기록
        ShowBestPos();
        

        // 이벤트 미니맵 off
        mEventModeObj.MiniMapMaskTrs.localPosition = vMiniMapHide;

        // 부스터 케릭터 off
        BoosterCharacter.SetActive(false);

        // Initializes rewards and shows the banner ad last, after every gameplay reference is
        // wired.
        Singleton<RewardManager>.Instance.Init();

        AdmobManager admob = GPGSObj.GetComponent<AdmobManager>();
        admob.ShowBannerViewAD();
    }

    /// <summary>
    /// Per-run setup. GameReset clears bRelayMode, so the mode chosen here lasts only until the
    /// next reset.
    /// </summary>
    public void Init()
    {        
        // 피버 시간 계산
        fFeverTime = GameDefines.fMaxFeverTime + Singleton<SkillManager>.Instance.fAddFeverTime;

        // 릴레이 모드 변경
        if(Singleton<UserData>.Instance.nRelayItem > 0)
        {
            // A run with any relay items becomes a relay run, and the whole count is set to zero
            // and saved rather than reduced by one. For example, 3 items give one relay run and
            // leave 0.
            Singleton<GameData>.Instance.bRelayMode = true;            
            Singleton<UserData>.Instance.nRelayItem = 0;
            ES2.Save(Singleton<UserData>.Instance.nRelayItem, "RelayItem");
        }
        else
        {   
            Singleton<UserData>.Instance.nRelayItem = 0;
            Singleton<GameData>.Instance.bRelayMode = false;
        }

        // 릴레이 모드 시작
        
        RelaySystemScript.InitStartObject();
        // 부스터
        BoosterScript.Init();

        ShowBestPos();       
    }

    void ShowBestPos()
    {
        // The starting nBest value is always replaced below by the stored best of either the relay
        // mode or the normal mode.
        int nGamePos = Singleton<GameData>.Instance.nBest;
        if (Singleton<GameData>.Instance.bRelayMode)
        {
            nGamePos = Singleton<UserData>.Instance.g_UserDataInfo.nUserBestRelayScore;
        }
        else
        {
            nGamePos = Singleton<UserData>.Instance.g_UserDataInfo.nUserBestScore;
        }

        if (nGamePos >= 10)
        {
            // The marker sits 1.28 units per bridge, offset by the 15 starting bridges. For
            // example, a best of 40 puts it at x = 70.4. It is only moved when the current mode's
            // best is at least 10.
            int nPos = (nGamePos + GameDefines.nStartBridgeIndex);
            NewBestScore.transform.position = new Vector3(1.28f * nPos, 0.955f, 0f);
        }
    }

    /// <summary>
    /// 오디오 소스 가져오기
    /// </summary>
    public AudioClip GetHitSound
    {
        // Returns null when sound is off. Otherwise it steps through WallHitSound in turn, and
        // because HitSoundIndex starts at -1 the first call returns clip 0. With three clips the
        // calls give 0, 1, 2, 0. The array needs at least one clip, because index 0 is read after
        // the wrap.
        get
        {            
            if (Singleton<GameData>.Instance.bSoundOff)
                return null;                        

            HitSoundIndex++;
            if (HitSoundIndex >= WallHitSound.Length)
            {
                HitSoundIndex = 0;
            }
            return WallHitSound[HitSoundIndex];
        }
    }
    public AudioClip[] WallHitSound;
    public AudioClip FootSound;
    public AudioClip CoinSound;
    /// <summary>
    /// Starts at -1 so that the first increment in GetHitSound lands on index 0.
    /// </summary>
    int HitSoundIndex = -1;

    void Update()
    {
        // Play time grows only while bGameStart is set. GameTime does nothing during fever and
        // FeverTime acts only during fever, so each frame at most one of them changes mode state.
        if (Singleton<GameData>.Instance.bGameStart)
            Singleton<GameData>.Instance.fInGamePlayTime += Time.deltaTime;

        GameTime();     // 게임시간
        FeverTime();    // 피버타임
    }

    /// <summary>
    /// 회생 게이지 시간 정지
    /// </summary>
    public void StopRevivalGuageTime()
    {
        // Setting the timer to 0 ends the revival window one frame later: 0 is not below 0, so the
        // loop subtracts once more and the next pass ends the run. This does not happen if
        // bRvivalMode was chosen in between.
        fRevivalDelayTime = 0f;
    }

    /// <summary>
    /// 게임 오버 화면 지연 출력 (회생 가능하면 회생 게이지 대기)
    /// </summary>
    public IEnumerator IE_DelayGameOverScene(float WaitTime)
    {
        // Revival is offered when the player holds a revival item or the revival skill is ready.
        // WaitTime is used only when revival is not offered.
        float fTime = 0f;
        Debug.Log("IE_DelayGameOverScene");

        bool bCanRevival = Singleton<UserData>.Instance.nRevivalItem > 0 || Singleton<SkillManager>.Instance.bRvival;
        if (bCanRevival)
        {
            // 회생 게이지 출력
            Singleton<MyUIManager>.Instance.InGameUI.RevivalObject.SetActive(true);
            Singleton<MyUIManager>.Instance.InGameUI.RevivalTimeGuageBar.fillAmount = 1f;

            // A 5 second window. The fill drops by one fifth of a unit per second, so the bar
            // empties at about the moment the timer passes zero.
            float secend = 5f;
            fRevivalDelayTime = secend;
            float speed = 1f / secend;

            while (true)
            {
                // Window expired: hide the revival gauge, store the records through UserDataCheck,
                // hide the bridges and minimap, then switch to the game-over panel with its sound.
                // The music stops only when it is enabled.
                if (fRevivalDelayTime < 0f)
                {
                    // 회생하지 않음 -> 게임 오버
                    Singleton<MyUIManager>.Instance.InGameUI.RevivalObject.SetActive(false);
                    UserDataCheck();
                    fTime = 0f;
                    BridgeSystemScript.BridgeAllFalse();
                    mEventModeObj.MiniMapMaskTrs.localPosition = vMiniMapHide;
                    Singleton<MyUIManager>.Instance.SetUIPanel(GameData.SCENE.GAMEOVER);

                    if (!Singleton<GameData>.Instance.bSoundOff)
                    {
                        GetComponent<AudioSource>().PlayOneShot(Singleton<SoundData>.Instance.GameOverSound);
                    }
                    if (!Singleton<GameData>.Instance.bMusicOff)
                    {
                        Singleton<MyUIManager>.Instance.AudioBGM.Stop();
                    }
                    break;
                }

                // 회생 모드 선택
                if (Singleton<GameData>.Instance.bRvivalMode)
                    break;

                // Reaching this line means the window is still open. A set bRvivalMode leaves the
                // loop above without a game over, and RevivalStart clears that flag later.
                fRevivalDelayTime -= Time.deltaTime;
                Singleton<MyUIManager>.Instance.InGameUI.RevivalTimeGuageBar.fillAmount -= Time.deltaTime * speed;
                yield return new WaitForFixedUpdate();
            }
        }
        else
        {
            // No revival is possible, so the same game-over steps run once WaitTime seconds have
            // passed.
            while (true)
            {
                if (fTime >= WaitTime)
                {
                    UserDataCheck();
                    fTime = 0f;
                    BridgeSystemScript.BridgeAllFalse();
                    mEventModeObj.MiniMapMaskTrs.localPosition = vMiniMapHide;
                    Singleton<MyUIManager>.Instance.SetUIPanel(GameData.SCENE.GAMEOVER);

                    if (!Singleton<GameData>.Instance.bSoundOff)
                    {
                        GetComponent<AudioSource>().PlayOneShot(Singleton<SoundData>.Instance.GameOverSound);
                    }
                    if (!Singleton<GameData>.Instance.bMusicOff)
                    {
                        Singleton<MyUIManager>.Instance.AudioBGM.Stop();
                    }
                    break;
                }
                fTime += Time.deltaTime;
                yield return new WaitForFixedUpdate();
            }
        }
    }

    IEnumerator IE_DelayStopTouch(float WaitTime)
    {
        float fTime = 0f;

        while (true)
        {
            if (fTime >= WaitTime)
            {
                fTime = 0f;
                Singleton<GameData>.Instance.bTouchStop = false;
                break;
            }
            fTime += Time.deltaTime;
            yield return new WaitForFixedUpdate();
        }
    }

    /// <summary>
    /// 리셋 시점
    /// </summary>     
    public void GameReset()
    {
        // Restores every value a run changes so that the next run starts from the first bridge.
        // Only the music is restarted here; nothing sets bGameStart to true.
        if (!Singleton<GameData>.Instance.bMusicOff)
        {
            Singleton<MyUIManager>.Instance.AudioBGM.Play();
        }

        // 강제 배경 이동 멈춤
        iTween.Stop(BackgroundScript.MiddleParent);
        // Stops any iTween still moving the background layers, so a scroll from the last run does
        // not carry into the new one.
        iTween.Stop(BackgroundScript.UpperParent);
        
        // Skills are reset before the fever time is recomputed further down, so fAddFeverTime is
        // read after the reset.
        Singleton<SkillManager>.Instance.ResetSkill();

        Singleton<GameData>.Instance.bGameFiled = false;
        Singleton<GameData>.Instance.bTouchStop = false;
        Singleton<GameData>.Instance.bEventModeLoading = false;
        Singleton<GameData>.Instance.bRelayMode = false;
        Singleton<GameData>.Instance.bFeverMode = false;
        Singleton<GameData>.Instance.bGameStart = false;

        // 이벤트 미니맵 off
        mEventModeObj.MiniMapMaskTrs.localPosition = vMiniMapHide;

        fFeverFull = false;
        Singleton<MyUIManager>.Instance.InGameUI.FeverTap.SetActive(false);
        ShareArrow.SetActive(false);
        objShark.SetActive(false);

        Singleton<GameData>.Instance.nCoin = 0;
        Singleton<GameData>.Instance.nScore = 0;
        Singleton<GameData>.Instance.nFeverCount = 0;
        Singleton<MyUIManager>.Instance.InGameUI.GuageBar.fillAmount = 0;
        Singleton<GameData>.Instance.fFailGuage = 0f;
        fTempFeverGuage = 0f;
        nTempFeverCount = 0;
        fMaxFeverTime = 0f;
        // The player index goes back to the start index, the same value the field begins with.
        nBridgeIndexPos = GameDefines.nStartBridgeIndex;
        fFeverGuage = 0;
        Singleton<GameData>.Instance.nMonScore = 0;
        nBridgeIndexCount = 0;
        Singleton<GameData>.Instance.fInGamePlayTime = 0f;

        // Each subsystem resets its own state. The bridges must be reset before GetBridgePos is
        // read for the player position below.
        PlayerScript.Reset();
        BackgroundScript.Reset();
        BridgeSystemScript.Reset();
        AniObjectScript.Reset();
        RelaySystemScript.Reset();
        Singleton<ShadowManager>.Instance.ShaodwActionReset();

        fGuagePlayTime = GameDefines.fMaxPlayTime;
        // Recomputed here as well as in Init, so fever has a valid duration even before Init runs
        // again.
        fFeverTime = GameDefines.fMaxFeverTime + Singleton<SkillManager>.Instance.fAddFeverTime;

        CamMove.Reset();

        // 캐릭터 초기 좌표
        var info = BridgeSystemScript.GetBridgePos(nBridgeIndexPos);
        // Reads the reset bridge layout, so the player stands on the first bridge of the new run.
        PlayerScript.SetPos(info.vPos);

        // Game-over board labels are returned to white with their color tweens off, and the coin
        // animation is rewound and stopped.
        Singleton<MyUIManager>.Instance.GameOverScoreBoards.ScroeNumber.gameObject.GetComponent<UILabel>().color = Color.white;
        Singleton<MyUIManager>.Instance.GameOverScoreBoards.ScroeNumber.gameObject.GetComponent<TweenColor>().enabled = false;
        Singleton<MyUIManager>.Instance.GameOverScoreBoards.MonsterNumber.gameObject.GetComponent<UILabel>().color = Color.white;
        Singleton<MyUIManager>.Instance.GameOverScoreBoards.MonsterNumber.gameObject.GetComponent<TweenColor>().enabled = false;
        Singleton<MyUIManager>.Instance.SetGameOverTitle(true);
        Singleton<MyUIManager>.Instance.GameOverButtons.TitleShareSprtie.gameObject.SetActive(false);

        Singleton<MyUIManager>.Instance.GameOverScoreBoards.aniCoin.ResetToBeginning();
        Singleton<MyUIManager>.Instance.GameOverScoreBoards.aniCoin.enabled = false;
        Singleton<MyUIManager>.Instance.GameOverScoreBoards.CoinNumber.color = new Color(255f, 255f, 255f);

        Singleton<MyUIManager>.Instance.InGameUI.SkillGugae.fillAmount = 0;      

        PlayerScript.Show();
        BoosterCharacter.SetActive(false);
    }

    /// <summary>
    /// Set once fever has 1.5 s left so that the red flash starts only once. IE_ColorPingPong
    /// clears it when fever time runs out.
    /// </summary>
    bool bFeverWaming;
    public void FeverTime()
    {
        // During fever, touch is unblocked every frame so fever taps always get through.
        if (Singleton<GameData>.Instance.bFeverMode)
        {
            Singleton<GameData>.Instance.bTouchStop = false;
            // 피버 시간 체크                       
            fFeverTime -= Time.deltaTime;
            // Drains the gauge by 1 over the whole fever. For example, with fMaxFeverTime at 5 s
            // it falls by 0.2 each second.
            fFeverGuage -= Time.deltaTime / fMaxFeverTime;

            // Fever Tame 1.5초 남으면 경고색깔로 변경
            if (fFeverTime <= 1.5f && !bFeverWaming)
            {
                bFeverWaming = true;
                StartCoroutine(IE_ColorPingPong(PlayerObject.GetComponent<tk2dSprite>()));
            }

            // Fever is over: the fever gauges are cleared, the time gauge returns, end-of-fever
            // objects are placed at the player, and touch is blocked for fDelayTime seconds while
            // bEventModeLoading is set.
            if (fFeverTime < 0f)
            {
                // 게임모드 변경
                Singleton<GameData>.Instance.bEventModeLoading = true;
                Singleton<GameData>.Instance.bFeverMode = false;
                fFeverFull = false;
                Singleton<MyUIManager>.Instance.InGameUI.FeverFaceGuage.fillAmount = 0;
                Singleton<MyUIManager>.Instance.InGameUI.FeverGuageBar.fillAmount = 0;
                Singleton<MyUIManager>.Instance.InGameUI.FeverTap.SetActive(false); // FEVER 표시 버튼 off

                // Fever Mode 종료 오브젝트 출력                                                      
                Singleton<MyUIManager>.Instance.InGameUI.TimeGuageObj.SetActive(true);
                Singleton<MyUIManager>.Instance.InGameUI.FeverGuageObj.SetActive(false);
                Singleton<GameData>.Instance.nFeverCount = 0;
                BridgeSystemScript.FeverEndObject(nBridgeIndexPos);
                PlayerScript.SetCharacter(Singleton<GameData>.Instance.g_mapCharacterInfo[Singleton<GameData>.Instance.SelectCharacter].aniPhew);
                Singleton<GameData>.Instance.bTouchStop = true;
                StartCoroutine(IE_FeverDelayStop(fDelayTime));

                // Steps taken during fever were banked in the temp counters. They now become the
                // normal fever count and gauge, and the bank is emptied.
                Singleton<GameData>.Instance.nFeverCount = nTempFeverCount;
                fFeverGuage = fTempFeverGuage;
                nTempFeverCount = 0;
                fTempFeverGuage = 0f;

                // The Fever100M skill gives a one-time 0.5 gauge bonus when its fever ends, then
                // clears its flag and hides the skill item.
                if (Singleton<SkillManager>.Instance.bFever100M)
                {
                    Singleton<SkillManager>.Instance.HideSkillItem();
                    Singleton<SkillManager>.Instance.uiSkillItem.SetActive(false);
                    fFeverGuage = fFeverGuage + 0.5f;
                    Singleton<SkillManager>.Instance.bFever100M = false;
                }
            }
        }
    }

    /// <summary>
    /// Counters for steps taken during fever, kept apart so they count only toward the next fever.
    /// </summary>
    float fTempFeverGuage;
    int nTempFeverCount;
    /// <summary>
    /// The fever length recorded when fever starts. FeverTime divides by it so the gauge drains at
    /// a matching rate.
    /// </summary>
    float fMaxFeverTime;
    TweenColor twwenGuageBar;  // -> 게이지바 붉은 깜빡색 출력용
    


    // 좌측 버튼 클릭시
    /// <summary>
    /// 좌측 버튼 클릭시
    /// </summary>    
    public void LeftButton()
    {        
        // 스크롤이 지연되었을때 다음 클릭(링크) 방지
        if (Singleton<GameData>.Instance.bTouchStop)
            return;


        // A left tap moves onto the next bridge and is meant to break its wall. Taps are ignored
        // while bTouchStop is set. GameProc runs first, so the background check sees the score
        // from before this tap.
        GameProc();
        
        // Score and both indexes move forward before PlayerDash decides the result, so they grow
        // even on a failed tap.
        Singleton<GameData>.Instance.nScore++; // 거리 증가
        nBridgeIndexPos++;
        nBridgeIndexCount++;
        // 다리 체크 
        var info = BridgeSystemScript.GetBridgePos(nBridgeIndexPos);

        if (Singleton<GameData>.Instance.bFeverMode)
        {
            BridgeSystemScript.FeverObjectAdd(nBridgeIndexPos);
        }

        // 다리 제작
        if (info.ative)
        {
            // A wall at the new index is knocked away, its target and effect are hidden, and the
            // time gauge gets GameDefines.fAddMoveGuage.
            info.goWall.GetComponent<TweenPosition>().ResetToBeginning();
            info.goWall.GetComponent<TweenPosition>().PlayForward();
            info.goTargetSpr.SetActive(false);
            info.goEffect.GetComponent<EffectCtr>().OffEffectCoroutine();
            Singleton<MyUIManager>.Instance.InGameUI.GuageBar.fillAmount += GameDefines.fAddMoveGuage;
        }

        // 행동 가능 체크
        if (PlayerScript.PlayerDash(info.vPos, info.ative) == true)
        {
            // A successful step is worth 0.2 coin, except during the booster.
            if (Singleton<SkillManager>.Instance.bBooster == false)
            {
                Singleton<GameData>.Instance.nCoin += 0.2f;     // 코인 추가
                Singleton<UserData>.Instance.g_UserDataInfo.nCoinCount += 0.2f;
                Singleton<MyUIManager>.Instance.SetInGameCoinCount(Singleton<UserData>.Instance.g_UserDataInfo.nCoinCount);
            }

            // 릴레이 모드
            RelayModeProc();

            // 코인 또는 몬스터
            if (info.bGuage == true)
            {
                // 코인인 경우
                // Sorting Order 변경
                info.goWall.GetComponent<tk2dSprite>().SortingOrder = 700;
                // Sorting order 700 draws the collected coin wall above the others while
                // IE_CoinHide fades it over 0.4 s.
                StartCoroutine(IE_CoinHide(info.goWall.GetComponent<tk2dSprite>(), 0.4f));

                if (Singleton<SkillManager>.Instance.bBooster == false)
                {
                    // A coin wall pays 5 coins in normal play and 0.2 during fever, and nothing
                    // during the booster. The in-game count is refreshed in either case.
                    if (!Singleton<GameData>.Instance.bFeverMode)
                    {
                        // 오리 획득
                        Singleton<GameData>.Instance.nCoin += 5f;             // 코인 추가
                        Singleton<UserData>.Instance.g_UserDataInfo.nCoinCount += 5;
                    }
                    else
                    {
                        Singleton<GameData>.Instance.nCoin += 0.2f;          // 코인 추가
                        Singleton<UserData>.Instance.g_UserDataInfo.nCoinCount += 0.2f;
                    }
                }
                Singleton<MyUIManager>.Instance.SetInGameCoinCount(Singleton<UserData>.Instance.g_UserDataInfo.nCoinCount);

                if (!Singleton<GameData>.Instance.bSoundOff && Singleton<SkillManager>.Instance.bBooster == false)
                {
                    GetComponent<AudioSource>().PlayOneShot(CoinSound);
                }

            }
            else
            {
                // 몬스터인 경우                

                if (!Singleton<GameData>.Instance.bSoundOff && Singleton<SkillManager>.Instance.bBooster == false)
                {
                    // Each monster hit plays the next clip in the GetHitSound rotation.
                    GetComponent<AudioSource>().PlayOneShot(GetHitSound);
                }

                // 몬스터 처치
                if (Singleton<SkillManager>.Instance.bBooster == false)
                {
                    Singleton<GameData>.Instance.nMonScore++;
                }
                if (!Singleton<GameData>.Instance.bFeverMode)
                {
                    // The counter and skill gauge grow only while TimeStop is the chosen skill and
                    // is not running. The gauge shows the count divided by
                    // GameDefines.nTimeStopCount.
                    if (Singleton<SkillManager>.Instance.bTimeStop == false && Singleton<SkillManager>.Instance.mSkill == SkillManager.SKILL.TimeStop)
                    {
                        Singleton<SkillManager>.Instance.nMonsterCount++;
                        Singleton<MyUIManager>.Instance.InGameUI.SkillGugae.fillAmount = Singleton<SkillManager>.Instance.nMonsterCount / (float)GameDefines.nTimeStopCount;
                    }
                    // At the threshold the counter resets and the time-stop coroutine starts with
                    // the skill's bonus duration.
                    if(Singleton<SkillManager>.Instance.nMonsterCount >= GameDefines.nTimeStopCount)
                    {
                        Singleton<SkillManager>.Instance.nMonsterCount = 0;
                        StartCoroutine(Singleton<SkillManager>.Instance.IE_TimeStop(Singleton<SkillManager>.Instance.fAddTimeStop));
                    }
                }
            }

            // 일반 모드 
            if (!Singleton<GameData>.Instance.bFeverMode)
            {
                if (Singleton<SkillManager>.Instance.bBooster == false)
                {
                    // Normal steps raise the fever count and gauge, except during the booster.
                    // IE_AutoMove adds that credit back afterward.
                    Singleton<GameData>.Instance.nFeverCount++;
                    fFeverGuage += GameDefines.fFeverGuageAdd;
                }

                // Every multiple of GameDefines.nMaxFeverConut in score fills the gauge. If the
                // divisor were 50, scores 50, 100 and 150 would each trigger fever, and GameTime
                // starts it next frame.
                if (Singleton<GameData>.Instance.nScore % GameDefines.nMaxFeverConut == 0 && Singleton<GameData>.Instance.nScore != 0 && Singleton<SkillManager>.Instance.bBooster == false)
                {                    
                    fFeverGuage = 1f;
                    fFeverFull = true;
                }

                // fever100M 스킬
                if (Singleton<SkillManager>.Instance.mSkill == SkillManager.SKILL.Fever100M)
                {
                    // With Fever100M, score 100 also triggers fever and marks it for the bonus
                    // that FeverTime adds at the end.
                    if (Singleton<GameData>.Instance.nScore == 100 && Singleton<SkillManager>.Instance.bBooster == false)
                    {
                        fFeverGuage = 1f;
                        fFeverFull = true;
                        Singleton<SkillManager>.Instance.bFever100M = true;
                    }
                }
            }
            else // 피버 모드일때
            {
                // During fever, steps are banked for the next fever rather than added to the
                // current gauge.
                nTempFeverCount++;
                fTempFeverGuage += GameDefines.fFeverGuageAdd;
            }


            // nBridgeIndexCount rises on every left tap, but this check runs only after a
            // successful dash.
            if (nBridgeIndexCount % 30 == 0)
                BridgeSystemScript.UpdateBridge();           

            // 거리에 따른 스크롤 체크
            BackgroundScript.MapScrollingUpdate(info.vPos, ScrollSpeed);
        }
        else
        {
            // A failed dash at a relay point is treated as the relay handoff and not as a miss.
            if (Singleton<GameData>.Instance.bRelayMode && RelaySystemScript.IsRelayPos(Singleton<GameData>.Instance.nScore))
            {
                RelayModeProc();
            }
            else
            {                
                BackgroundScript.MapScrollingUpdate(info.vPos, ScrollSpeed);

                if (!Singleton<GameData>.Instance.bSoundOff)
                {
                    GetComponent<AudioSource>().PlayOneShot(Singleton<SoundData>.Instance.MissSound);
                }

                // 충돌체크                              
                if (Singleton<SkillManager>.Instance.bShield == false)
                {
                    // A miss ends the run unless a shield is active. In that case play goes on
                    // from the advanced index.
                    Singleton<GameData>.Instance.bGameFiled = true;                    
                }
            }
        }

        // Hint arrows appear in the first 3 games while the index is at most 65. A wall on the
        // next bridge points to the left button, an empty bridge points to the right one, and
        // bSwitchBtn swaps the two sides.
        if (nBridgeIndexPos <= 65 && Singleton<UserData>.Instance.nGameCount < 3)
        {
            var bInfo = BridgeSystemScript.GetBridgePos(nBridgeIndexPos + 1);
            if (!bInfo.ative)
            {
                if (!Singleton<GameData>.Instance.bSwitchBtn)
                {
                    Singleton<MyUIManager>.Instance.InGameUI.ArrowRight.SetActive(true);
                    Singleton<MyUIManager>.Instance.InGameUI.ArrowLeft.SetActive(false);
                }
                else
                {
                    Singleton<MyUIManager>.Instance.InGameUI.ArrowRight.SetActive(false);
                    Singleton<MyUIManager>.Instance.InGameUI.ArrowLeft.SetActive(true);
                }
            }
            else
            {
                if (!Singleton<GameData>.Instance.bSwitchBtn)
                {
                    Singleton<MyUIManager>.Instance.InGameUI.ArrowRight.SetActive(false);
                    Singleton<MyUIManager>.Instance.InGameUI.ArrowLeft.SetActive(true);
                }
                else
                {
                    Singleton<MyUIManager>.Instance.InGameUI.ArrowRight.SetActive(true);
                    Singleton<MyUIManager>.Instance.InGameUI.ArrowLeft.SetActive(false);
                }
            }
        }
        else
        {
            Singleton<MyUIManager>.Instance.InGameUI.ArrowRight.SetActive(false);
            Singleton<MyUIManager>.Instance.InGameUI.ArrowLeft.SetActive(false);
        }

        Singleton<MyUIManager>.Instance.GuageSpeedCheack();    
    }
    
    // 우측 버튼 클릭시
    /// <summary>
    /// 우측 버튼 클릭시
    /// </summary>    
    public void RightButton()
    {
        // 스크롤이 지연되었을때 다음 클릭(링크) 방지
        if (Singleton<GameData>.Instance.bTouchStop)
            return;

        // A right tap walks onto the next bridge and is meant for bridges without a wall. Like
        // LeftButton, it is ignored while bTouchStop is set and runs GameProc first.
        GameProc();        

        nBridgeIndexPos++;
        // 다리 체크 
        var info = BridgeSystemScript.GetBridgePos(nBridgeIndexPos);
        // bResult stays true only for a non-coin wall, and that value is what PlayerWalk receives
        // below.
        bool bResult = info.ative;

        if (bResult == true)
        {
            // Wall -> Coin 인지 판별 
            if (info.bGuage == true)
            {
                // Coin 이면                                      
                info.goWall.GetComponent<TweenPosition>().ResetToBeginning();
                info.goWall.GetComponent<TweenPosition>().PlayForward();
                info.goTargetSpr.SetActive(false);
                info.goWall.GetComponent<tk2dSprite>().SortingOrder = 700;
                StartCoroutine(IE_CoinHide(info.goWall.GetComponent<tk2dSprite>(), 0.5f));
                // A coin wall counts as open ground, so the walk goes on onto the coin's bridge
                // after the coin is collected.
                bResult = false;

                if (Singleton<SkillManager>.Instance.bBooster == false)
                {
                    if (!Singleton<GameData>.Instance.bFeverMode)
                    {
                        // 오리 획득
                        Singleton<GameData>.Instance.nCoin += 5f;             // 코인 추가
                        Singleton<UserData>.Instance.g_UserDataInfo.nCoinCount += 5;
                    }
                    else
                    {
                        Singleton<GameData>.Instance.nCoin += 0.2f;          // 코인 추가
                        Singleton<UserData>.Instance.g_UserDataInfo.nCoinCount += 0.2f;
                    }
                }
                Singleton<MyUIManager>.Instance.SetInGameCoinCount(Singleton<UserData>.Instance.g_UserDataInfo.nCoinCount);

                if (!Singleton<GameData>.Instance.bSoundOff && Singleton<SkillManager>.Instance.bBooster == false)
                {
                    GetComponent<AudioSource>().PlayOneShot(CoinSound);
                }

            }
            else
            {
                // A right tap into a non-coin wall is a blocked move. The index steps back one so
                // the player walks onto the current bridge again, and true is passed to
                // PlayerWalk.
                // Coin이 아니라면 Wall 이 다리일때
                nBridgeIndexPos--;
                info = BridgeSystemScript.GetBridgePos(nBridgeIndexPos);
                info.ative = bResult;

                if (!Singleton<GameData>.Instance.bSoundOff)
                {
                    GetComponent<AudioSource>().PlayOneShot(Singleton<SoundData>.Instance.OopsSound);
                }
            }
        }

        // 행동 가능 체크
        if (PlayerScript.PlayerWalk(info.vPos, bResult))
        {
            // Score rises only after a successful walk, unlike LeftButton, which raises it before
            // the dash result.
            Singleton<GameData>.Instance.nScore++; // 거리 증가
            if (Singleton<SkillManager>.Instance.bBooster == false)            
            {
                Singleton<GameData>.Instance.nCoin += 0.2f; // 코인 추가
                Singleton<UserData>.Instance.g_UserDataInfo.nCoinCount += 0.2f;
                Singleton<MyUIManager>.Instance.SetInGameCoinCount(Singleton<UserData>.Instance.g_UserDataInfo.nCoinCount);
            }


            // Here RelayModeProc runs only outside fever, while LeftButton runs it in both modes.
            if (!Singleton<GameData>.Instance.bFeverMode)
            {
                if (Singleton<SkillManager>.Instance.bBooster == false)
                {
                    Singleton<GameData>.Instance.nFeverCount++;
                    fFeverGuage += GameDefines.fFeverGuageAdd;
                }

                // 릴레이 모드
                RelayModeProc();

                // 피버 카운팅
                if (Singleton<GameData>.Instance.nScore % GameDefines.nMaxFeverConut == 0 && Singleton<GameData>.Instance.nScore != 0 && Singleton<SkillManager>.Instance.bBooster == false)
                {
                    fFeverGuage = 1f;
                    fFeverFull = true;
                }

                // fever100M 스킬
                if (Singleton<SkillManager>.Instance.mSkill == SkillManager.SKILL.Fever100M)
                {
                    if (Singleton<GameData>.Instance.nScore == 100 && Singleton<SkillManager>.Instance.bBooster == false)
                    {
                        fFeverGuage = 1f;
                        fFeverFull = true;
                        Singleton<SkillManager>.Instance.bFever100M = true;
                    }
                }
            }
            else // 피버 모드일때
            {
                nTempFeverCount++;
                fTempFeverGuage += GameDefines.fFeverGuageAdd;
            }

            // 거리에 따른 스크롤 체크
            BackgroundScript.MapScrollingUpdate(info.vPos, ScrollSpeed);

            if (!Singleton<GameData>.Instance.bSoundOff && Singleton<SkillManager>.Instance.bBooster == false)
            {
                GetComponent<AudioSource>().PlayOneShot(FootSound);
            }

            Singleton<MyUIManager>.Instance.InGameUI.GuageBar.fillAmount += GameDefines.fAddMoveGuage;                       

            nBridgeIndexCount++;
            // The step counter here grows only on success, so UpdateBridge follows every 30th
            // successful walk.
            if (nBridgeIndexCount % 30 == 0)
                BridgeSystemScript.UpdateBridge();
        }
        else
        {
            // A failed walk ends the run unless a shield is active. nScore and nBridgeIndexPos
            // have not moved in that case.
            if (Singleton<SkillManager>.Instance.bShield == false)
            {
                Singleton<GameData>.Instance.bGameFiled = true;
            }
        }

        

        // Arrows are updated only when the next bridge has a wall. When it is empty they stay as
        // they were.
        if (nBridgeIndexPos <= 65 && Singleton<UserData>.Instance.nGameCount < 3)
        {
            var bInfo = BridgeSystemScript.GetBridgePos(nBridgeIndexPos + 1);
            if (bInfo.ative)
            {
                if (!Singleton<GameData>.Instance.bSwitchBtn)
                {
                    Singleton<MyUIManager>.Instance.InGameUI.ArrowRight.SetActive(false);
                    Singleton<MyUIManager>.Instance.InGameUI.ArrowLeft.SetActive(true);
                }
                else
                {
                    Singleton<MyUIManager>.Instance.InGameUI.ArrowRight.SetActive(true);
                    Singleton<MyUIManager>.Instance.InGameUI.ArrowLeft.SetActive(false);
                }
            }
        }
        else
        {
            Singleton<MyUIManager>.Instance.InGameUI.ArrowRight.SetActive(false);
            Singleton<MyUIManager>.Instance.InGameUI.ArrowLeft.SetActive(false);
        }      

        Singleton<MyUIManager>.Instance.GuageSpeedCheack();
    }

    void RelayModeProc()
    {        
        // Does nothing outside relay mode. Otherwise it either completes the handoff at a relay
        // point or prepares the next relay point ahead of time.
        if (!Singleton<GameData>.Instance.bRelayMode)
            return;
        
        // At a relay point the time gauge refills, the minimap hides, the relay skill runs and the
        // relay sound plays.
        if (RelaySystemScript.CheckRelayPos())
        {
            Singleton<MyUIManager>.Instance.InGameUI.GuageBar.fillAmount = 1f;
            mEventModeObj.MiniMapMaskTrs.localPosition = vMiniMapHide;
            // 게이지 스피드 하향
            Singleton<MyUIManager>.Instance.nGuageSpeedLV = (int)(Singleton<MyUIManager>.Instance.nGuageSpeedLV / 1.4f);
            // The level was just divided by 1.4 and truncated. For example, 10 becomes 7 and 3
            // becomes 2.
            Singleton<MyUIManager>.Instance.SetGuageSpeed(Singleton<MyUIManager>.Instance.nGuageSpeedLV);
            Singleton<MyUIManager>.Instance.LvGuageBar();
            Singleton<SkillManager>.Instance.RelayCharacterSkill();
            if (!Singleton<GameData>.Instance.bSoundOff)
            {
                GetComponent<AudioSource>().PlayOneShot(Singleton<SoundData>.Instance.RelaySound);
            }
        }
        else
        {
            // Runs only while a relay entry remains at nSelectRelayInfo, so indexing
            // mRelayCharacterInfo stays in range.
            if (RelaySystem.mRelayCharacterID.Count > RelaySystem.nSelectRelayInfo)
            {
                // Fires 10 bridges before the relay bridge. For example, a relay bridge index of
                // 125 with a start index of 15 fires at score 100.
                if (Singleton<GameData>.Instance.nScore == RelaySystem.mRelayCharacterInfo[RelaySystem.nSelectRelayInfo].mRelayBrigeIndex - 10 - GameDefines.nStartBridgeIndex)
                {
                    // Places relay start objects near the player and points the minimap camera 3
                    // units before the relay object, then shows the minimap.
                    BridgeSystemScript.RelayStartObject(nBridgeIndexPos, 10, 15);
                    mEventModeObj.MiniMapCam.transform.position = new Vector3(RelaySystemScript.GetRelayObjctPos().x - 3f, 4.3f, -10f);
                    mEventModeObj.MiniMapMaskTrs.localPosition = vMiniMapShow;
                }
            }
        }
    }

    /// <summary>
    /// 다른 클래스에서 캐릭터 애니메이션 변경시 사용
    /// </summary>
    /// <param name="aniName"></param>
    public void SetCharacterAnimation(string aniName)
    {
        // Lets other classes change the player's animation without holding a reference to the
        // controller.
        PlayerScript.SetCharacter(aniName);
    }

    /// <summary>
    /// 다른 클래스에서 캐릭터 이미지 변경시 사용
    /// </summary>    
    /// <param name="id"></param>
    public void SetCharacterLock(GameData.CHAR_ID id)
    {
        // Shows the lock animation of the given character from the character info map.
        PlayerScript.SetCharacter(Singleton<GameData>.Instance.g_mapCharacterInfo[id].aniLock);
    }

    /// <summary>
    /// 게임 시간 및 피버 진입 체크
    /// </summary>    
    public void GameTime()
    {
        // Does nothing after a failure or during fever. It handles fever entry and the empty time
        // gauge.
        if (Singleton<GameData>.Instance.bGameFiled || Singleton<GameData>.Instance.bFeverMode)
            return;

        // The booster postpones fever: fFeverFull stays set and fever starts on the first frame
        // after the booster ends.
        if (!Singleton<SkillManager>.Instance.bBooster && fFeverFull == true)
        {
            Singleton<GameData>.Instance.bTouchStop = true;
            Singleton<GameData>.Instance.bEventModeLoading = true;
            fFeverTime = GameDefines.fMaxFeverTime + Singleton<SkillManager>.Instance.fAddFeverTime;            
            // Stored so that FeverTime drains the gauge over this exact duration.
            fMaxFeverTime = fFeverTime;
            Debug.Log("fFeverTime : " + fFeverTime);
            Singleton<MyUIManager>.Instance.InGameUI.ArrowLeft.SetActive(false);
            Singleton<MyUIManager>.Instance.InGameUI.ArrowRight.SetActive(false);
                        
            // Fades the music and plays the fever sound while the banner slides in. Touch stays
            // blocked until the fever flow releases it.
            StartCoroutine( IE_FeadBGM(2f) );                        
            FeverStartBG.SetActive(true);
            FeverStartObj.SetActive(true);
            FeverStartObj.GetComponent<TweenPosition>().PlayForward();
            FeverStartBG.GetComponent<TweenPosition>().PlayForward();
            fFeverFull = false;         
        }

        // An empty gauge fails the run. Because bGameFiled then stops this method early, the shark
        // is sent only once.
        if (Singleton<MyUIManager>.Instance.InGameUI.GuageBar.fillAmount <= 0f)
        {
            // 게이지 텅 비면
            Singleton<MyUIManager>.Instance.InGameUI.GuageBar.fillAmount = 0f;

            // 게임 종료
            PlayerScript.SetCharacter(Singleton<GameData>.Instance.g_mapCharacterInfo[Singleton<GameData>.Instance.SelectCharacter].aniPhew);
            Singleton<GameData>.Instance.bGameFiled = true;
            objShark.SetActive(true);
            // The shark starts 1 unit to the left of the player's x and plays its attack clip,
            // whose frame events drive SharkEventTrigger.
            objShark.transform.localPosition = new Vector3(PlayerObject.transform.position.x - 1f, objShark.transform.localPosition.y);
            objShark.GetComponent<tk2dSpriteAnimator>().Play("Obj_Shark_Attack");
        }
    }

    /// <summary>
    ///  상어 애니메이션 이벤트 트리거
    /// </summary>
    /// <param name="animator"></param>
    /// <param name="clip"></param>
    /// <param name="frame"></param>
    void SharkEventTrigger(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frame)
    {
        // The event strings must match the event info set on frames of the shark clips. Shark_Die
        // drops the player, Shark_End returns to idle and Shark_Hide_End hides the shark.
        if (clip.frames[frame].eventInfo == "Shark_Die")
        {
            PlayerScript.CharacterDrop(1f);
        }
        else if (clip.frames[frame].eventInfo == "Shark_End")
        {
            objShark.GetComponent<tk2dSpriteAnimator>().Play("Obj_Shark_Idle");
        }
        else if (clip.frames[frame].eventInfo == "Shark_Hide_End")
        {
            objShark.SetActive(false);
        }
    }    

    /// <summary>
    /// 게임 종료시 유저 정보 체크
    /// </summary>
    void UserDataCheck()
    {
        // 게임 처리
        Singleton<GameData>.Instance.bGameStart = false;
        // Runs once per finished run. Clearing bGameStart above stops play-time counting and ends
        // the IE_ColorPingPong and IE_AutoMove loops.
        GameData.CHAR_ID EventSelectCharacter = Singleton<GameData>.Instance.SelectCharacter;

        // 유저 데이타 처리 추가 체크
        Singleton<GameData>.Instance.nTotal += Singleton<GameData>.Instance.nScore;        
        // The lifetime total grows by this run's score, and the stored total is copied from it.
        Singleton<UserData>.Instance.g_UserDataInfo.nUserTotalScore = Singleton<GameData>.Instance.nTotal;
        Debug.Log("Total !!!  : " + Singleton<GameData>.Instance.nTotal);

        // Only a strictly higher score sets a new best, so a tie is not posted and does not show
        // the share arrow. nBest ends as the best of the current mode.
        if (Singleton<GameData>.Instance.bRelayMode)
        {
            Singleton<GameData>.Instance.nBest = Singleton<UserData>.Instance.g_UserDataInfo.nUserBestRelayScore;
            if (Singleton<GameData>.Instance.nScore > Singleton<UserData>.Instance.g_UserDataInfo.nUserBestRelayScore)
            {
                Singleton<GameData>.Instance.nBest = Singleton<GameData>.Instance.nScore;
                Singleton<UserData>.Instance.g_UserDataInfo.nUserBestRelayScore = Singleton<GameData>.Instance.nBest;
                ShareArrow.SetActive(true);
                Debug.Log("Best Relay!!!  : " + Singleton<UserData>.Instance.g_UserDataInfo.nUserBestRelayScore);
                GPGS.PostRelay(Singleton<UserData>.Instance.g_UserDataInfo.nUserBestRelayScore);
            }
        }
        else
        {
            Singleton<GameData>.Instance.nBest = Singleton<UserData>.Instance.g_UserDataInfo.nUserBestScore;
            if (Singleton<GameData>.Instance.nScore > Singleton<UserData>.Instance.g_UserDataInfo.nUserBestScore)
            {
                Singleton<GameData>.Instance.nBest = Singleton<GameData>.Instance.nScore;
                Singleton<UserData>.Instance.g_UserDataInfo.nUserBestScore = Singleton<GameData>.Instance.nBest;
                ShareArrow.SetActive(true);
                Debug.Log("Best Score !!!  : " + Singleton<UserData>.Instance.g_UserDataInfo.nUserBestScore);
                // Posted only on a new normal best, when nScore is equal to the stored best.
                GPGS.PostScore(Singleton<GameData>.Instance.nScore);
            }
        }

        // Unlocking the MAN character is offered once the current mode's best reaches 100.
        if (!Singleton<UserData>.Instance.g_UserCharacterInfo[GameData.CHAR_ID.MAN].bAcquire && Singleton<GameData>.Instance.nBest >= 100)
        {
            Singleton<MyUIManager>.Instance.ShowTakeCharacterPopup(GameData.CHAR_ID.MAN);
        }        

        // Records are saved here and saved again below once the coin bonus is added.
        ES2.Save<UserDataInfo>(Singleton<UserData>.Instance.g_UserDataInfo, "UserDataInfo");

        // 코인 처리
        float fSkillAddCoin = Mathf.Round(Singleton<GameData>.Instance.nCoin * Singleton<SkillManager>.Instance.fAddCoinPercent);
        Debug.Log("fSkillAddCoin : " + fSkillAddCoin + " / " + Singleton<SkillManager>.Instance.fAddCoinPercent);         
        Debug.Log("fGameCoin : " + Singleton<GameData>.Instance.nCoin);
        // The bonus is nCoin times fAddCoinPercent, rounded. For example, 37.4 coins at 0.1 give
        // round(3.74) = 4, so nCoin becomes 41.4.
        Singleton<GameData>.Instance.nCoin = fSkillAddCoin + Singleton<GameData>.Instance.nCoin;
        // The stored coin total gets the same bonus and is floored, so fractions gathered from
        // 0.2-coin steps are dropped.
        Singleton<UserData>.Instance.g_UserDataInfo.nCoinCount = Mathf.Floor(Singleton<UserData>.Instance.g_UserDataInfo.nCoinCount + fSkillAddCoin);
        
        ES2.Save<UserDataInfo>(Singleton<UserData>.Instance.g_UserDataInfo, "UserDataInfo");


        // 캐릭터 성장치 갱신
        GameData.CHAR_ID ChoiseCharacterId = Singleton<MyUIManager>.Instance.ChoiceCharacter;

        // The chosen character's growth total adds this run's monster kills, and the user record
        // copies that total.
        Singleton<GameData>.Instance.g_mapCharacterInfo[ChoiseCharacterId].nAcquireTotalCont += Singleton<GameData>.Instance.nMonScore;
        Singleton<UserData>.Instance.g_UserCharacterInfo[ChoiseCharacterId].nGrow = Singleton<GameData>.Instance.g_mapCharacterInfo[ChoiseCharacterId].nAcquireTotalCont;


        // Passes score and play time to ShadowManager to keep a record of the run.
        Singleton<ShadowManager>.Instance.ShadowRecordProc(Singleton<GameData>.Instance.nScore, Singleton<GameData>.Instance.fInGamePlayTime);

        // 리뷰 팝업 체크
        if (!Singleton<UserData>.Instance.bReviewWrite)
        {
            // The review popup shows on the 4th game and on every 40th game until a review is
            // marked as written.
            if (Singleton<UserData>.Instance.nGameCount == 4 || (Singleton<UserData>.Instance.nGameCount % 40 == 0 && Singleton<UserData>.Instance.nGameCount != 0))
            {                
                Singleton<MyUIManager>.Instance.GameOverButtons.ReviewInfo.text = LanguageData.ConstLocalization.text[(int)LanguageData.LOCALIZATION.WriteReview, (int)LanguageData.mLanguageType];
                Singleton<MyUIManager>.Instance.GameOverButtons.ReviewPopup.SetActive(true);
            }
        }

        // 캐릭터 성장치 체크
        if (Singleton<MyUIManager>.Instance.CharacterLvupProc() && !Singleton<GameData>.Instance.bSoundOff)     // 캐릭터 Lv 증가 빛 Popup
        {
            GetComponent<AudioSource>().PlayOneShot(Singleton<SoundData>.Instance.PopupSound);
        }
        // The character map is saved after the level-up check, so any growth change is included.
        ES2.Save<GameData.CHAR_ID, UserCharacterInfo>(Singleton<UserData>.Instance.g_UserCharacterInfo, "UserCharacterInfo");
    }

    // Fever Mode 종료 직전 Color Change
    IEnumerator IE_ColorPingPong(tk2dSprite spr)
    {
        // COLOR PingPong Effect
        float fTime = 0f;
        // Flashes the sprite red and white every 0.15 s until fever time runs out, then sets it to
        // white and clears bFeverWaming for the next fever.
        bool bChage = false;

        // 알파 색상 변환
        float color = 1f;
        int sign = 0; 

        while (true)
        {
            // When the run stops, fever time is forced to 0 so this loop ends on the same pass.
            if(!Singleton<GameData>.Instance.bGameStart)
            {
                fFeverTime = 0f;
            }
            if (fFeverTime <= 0f)
            {
                spr.color = new Color(1f, 1f, 1f);
                bFeverWaming = false;
                break;
            }

            // Color PingPong Effect duration Cash
            fTime += Time.deltaTime;

            if (fTime >= 0.15f)
            {
                fTime = 0f;

                if (!bChage)
                {
                    spr.color = new Color(1f, 0f, 0f);
                    bChage = true;

                }
                else
                {
                    spr.color = new Color(1f, 1f, 1f);
                    bChage = false;

                }
            }
            yield return new WaitForFixedUpdate();
        }
    }

    IEnumerator IE_CoinHide(tk2dSprite spr, float fPlayTime)
    {
        // Fades the sprite's alpha from 1 to 0 over fPlayTime seconds, then sets it back to full
        // alpha. Color.Lerp clamps, so a value past 1 still gives alpha 0.
        float fTotalTime = fPlayTime;
        float value = 0f;

        while (true)
        {
            if (fTotalTime <= 0f)
            {
                spr.color = new Color(1f, 1f, 1f, 1f);
                break;
            }
            fTotalTime -= Time.deltaTime;
            value += Time.deltaTime / fPlayTime;

            spr.color = Color.Lerp(new Color(1f, 1f, 1f, 1f), new Color(1f, 1f, 1f, 0f), value);            
            yield return new WaitForFixedUpdate();
        }        
    }    

    public void FinishedFeverPosAni_1()
    {                
        // Stage 1 of the banner chain: the banner waits 0.8 s and slides left to -1075 over 0.4 s.
        // The finished callback then switches to stage 2.
        FeverStartObj.GetComponent<TweenPosition>().from = new Vector3(0f, 35f, 1f);
        FeverStartObj.GetComponent<TweenPosition>().to = new Vector3(-1075f, 35f, 1f);
        FeverStartObj.GetComponent<TweenPosition>().duration = 0.4f;
        FeverStartObj.GetComponent<TweenPosition>().delay = 0.8f;
        FeverStartObj.GetComponent<TweenPosition>().ResetToBeginning();
        FeverStartObj.GetComponent<TweenPosition>().PlayForward();
        FeverStartObj.GetComponent<TweenPosition>().RemoveOnFinished(new EventDelegate(this, "FinishedFeverPosAni_1"));
        FeverStartObj.GetComponent<TweenPosition>().AddOnFinished(new EventDelegate(this, "FinishedFeverPosAni_2"));        
    }

    public void FinishedFeverPosAni_2(UITweener tweener)
    {
        // Stage 2 restores the entry slide from 1110 to 0 and points the callback back at stage 1.
        // It does not play, so the next fever start replays it.
        FeverStartObj.GetComponent<TweenPosition>().from = new Vector3(1110f, 35f, 1f);
        FeverStartObj.GetComponent<TweenPosition>().to = new Vector3(0f, 35f, 1f);
        FeverStartObj.GetComponent<TweenPosition>().duration = 0.3f;
        FeverStartObj.GetComponent<TweenPosition>().delay = 0.1f;
        FeverStartObj.GetComponent<TweenPosition>().ResetToBeginning();        
        FeverStartObj.GetComponent<TweenPosition>().RemoveOnFinished(new EventDelegate(this, "FinishedFeverPosAni_2"));
        FeverStartObj.GetComponent<TweenPosition>().AddOnFinished(new EventDelegate(this, "FinishedFeverPosAni_1"));       

        // The banner and its background are hidden, and the background tween is rewound to its
        // entry slide before fever visuals start.
        FeverStartBG.SetActive(false);
        FeverStartObj.SetActive(false);
        FeverStartBG.GetComponent<TweenPosition>().from = new Vector3(-1450f, 0f, 0f);
        FeverStartBG.GetComponent<TweenPosition>().to = new Vector3(0f, 0f, 0f);
        FeverStartBG.GetComponent<TweenPosition>().ResetToBeginning();

        onFeverTweenEnd();
    }
    
    void onFeverTweenEnd()
    {
        // Places fever objects at the player's bridge and swaps the time gauge for a full fever
        // gauge.
        BridgeSystemScript.FeverStartObject(nBridgeIndexPos);
        Singleton<MyUIManager>.Instance.InGameUI.FeverTap.SetActive(true); // FEVER 표시 버튼 on
        Singleton<MyUIManager>.Instance.InGameUI.FeverBG.SetActive(true); // FEVER 전용 게임배경 on

        // Set Gauge On/off
        Singleton<MyUIManager>.Instance.InGameUI.TimeGuageObj.SetActive(false);
        Singleton<MyUIManager>.Instance.InGameUI.FeverGuageObj.SetActive(true);
        Singleton<MyUIManager>.Instance.InGameUI.FeverGuageBar.fillAmount = 1f;
    }

    IEnumerator IE_FeverDelayStop(float WaitTime)
    {
        // After WaitTime seconds it clears bEventModeLoading and bTouchStop, so taps work again
        // after fever.
        float fTime = 0f;

        while (true)
        {
            if (fTime >= WaitTime)
            {                
                fTime = 0f;
                Singleton<GameData>.Instance.bEventModeLoading = false;
                Singleton<GameData>.Instance.bTouchStop = false;
                break;
            }
            fTime += Time.deltaTime;
            yield return new WaitForFixedUpdate();
        }
    }

    IEnumerator IE_FeadBGM(float WaitTime)
    {        
        // Plays the fever sound once on the first pass, then lowers music volume by 0.002 each
        // pass for WaitTime seconds. At 50 passes a second, 2 s take 0.2 off.
        float fTime = 0f;
        bool bFever = true;

        while (true)
        {
            if (bFever)
            {
                if (!Singleton<GameData>.Instance.bSoundOff)
                {
                    GetComponent<AudioSource>().PlayOneShot(Singleton<SoundData>.Instance.FeverModeSound);
                }                
                bFever = false;                
            }

            if (fTime >= WaitTime)
            {                
                fTime = 0f;
                break;
            }
            Singleton<MyUIManager>.Instance.AudioBGM.volume -= 0.002f;
            fTime += Time.deltaTime;
            yield return new WaitForFixedUpdate();
        }
    }

    // 캐릭터 자동 이동 모드
    public IEnumerator IE_AutoMove(int count, float speed)
    {
        // 부스터 모드
        BoosterCharacter.SetActive(true);
        // Booster auto-run: the booster character takes the player's place and the touch colliders
        // are off, so only this coroutine sends taps.
        PlayerScript.Hide();

        Singleton<MyUIManager>.Instance.InGameUI.LeftTouch.GetComponent<BoxCollider>().enabled = false;
        Singleton<MyUIManager>.Instance.InGameUI.RightTouch.GetComponent<BoxCollider>().enabled = false;

        // Waits out any touch block while the run is live, because the tap handlers ignore input
        // while bTouchStop is set.
        while (Singleton<GameData>.Instance.bTouchStop == true && Singleton<GameData>.Instance.bGameStart == true)
        {
            yield return new WaitForFixedUpdate();
        }

        // Sends count - 1 taps. For example, count 10 sends 9 taps, one every speed seconds.
        for (int i = 0; i < count - 1; i++)
        {
            CamMove.SetCamPosToPlayer();
            BackgroundScript.SetMapPos();


            // Stops early once the run has ended.
            if (!Singleton<GameData>.Instance.bGameStart)
            {
                break;
            }

            // An empty next bridge gets a right tap and a wall gets a left tap, the same rule the
            // hint arrows use.
            var info = BridgeSystemScript.GetBridgePos(nBridgeIndexPos + 1);

            if (!info.ative)
            {
                Singleton<MyUIManager>.Instance.onRightButton();
            }
            else
            {
                Singleton<MyUIManager>.Instance.onLeftButton();
            }
            
            yield return new WaitForSeconds(speed);
        }

        Singleton<MyUIManager>.Instance.InGameUI.LeftTouch.GetComponent<BoxCollider>().enabled = true;
        Singleton<MyUIManager>.Instance.InGameUI.RightTouch.GetComponent<BoxCollider>().enabled = true;

        // Restores the player and the touch colliders and clears bBooster, so normal scoring
        // resumes.
        PlayerScript.Show();
        BoosterCharacter.SetActive(false);
        Singleton<SkillManager>.Instance.bBooster = false;

         Singleton<SkillManager>.Instance.HideSkillItem();
        


        // Booster steps added no fever count, so the remainder of score modulo nMaxFeverConut is
        // credited now. With a divisor of 50, score 137 adds 37 steps.
        int remainderScore = Singleton<GameData>.Instance.nScore % GameDefines.nMaxFeverConut;
        for(int i = 0; i < remainderScore; i++)
        {
            fFeverGuage += GameDefines.fFeverGuageAdd;
            Singleton<GameData>.Instance.nFeverCount++;
        }

        // In relay mode the relay skill is applied again once the booster ends.
        if (Singleton<GameData>.Instance.bRelayMode)
        {
            Singleton<SkillManager>.Instance.RelayCharacterSkill();
        }
    }

    /// <summary>    
    /// 회생 모드 출력
    /// </summary>    
    public void ShowRevivalModePopup()
    {
        // Slides in the revival banner. FinishedRevivalPosAni_1 and _2 then run the same two-stage
        // chain as the fever banner.
        mEventModeObj.RevivalStartBG.SetActive(true);
        mEventModeObj.RevivalStartObj.SetActive(true);
        mEventModeObj.RevivalStartObj.GetComponent<TweenPosition>().PlayForward();
        mEventModeObj.RevivalStartBG.GetComponent<TweenPosition>().PlayForward();
    }

    public void FinishedRevivalPosAni_1()
    {
        // Stage 1: the banner waits 0.8 s and slides left to -1075 over 0.4 s, and the callback
        // moves to stage 2.
        mEventModeObj.RevivalStartObj.GetComponent<TweenPosition>().from = new Vector3(0f, 35f, 1f);
        mEventModeObj.RevivalStartObj.GetComponent<TweenPosition>().to = new Vector3(-1075f, 35f, 1f);
        mEventModeObj.RevivalStartObj.GetComponent<TweenPosition>().duration = 0.4f;
        mEventModeObj.RevivalStartObj.GetComponent<TweenPosition>().delay = 0.8f;
        mEventModeObj.RevivalStartObj.GetComponent<TweenPosition>().ResetToBeginning();
        mEventModeObj.RevivalStartObj.GetComponent<TweenPosition>().PlayForward();
        mEventModeObj.RevivalStartObj.GetComponent<TweenPosition>().RemoveOnFinished(new EventDelegate(this, "FinishedRevivalPosAni_1"));
        mEventModeObj.RevivalStartObj.GetComponent<TweenPosition>().AddOnFinished(new EventDelegate(this, "FinishedRevivalPosAni_2"));
    }

    public void FinishedRevivalPosAni_2(UITweener tweener)
    {
        // Stage 2 rearms the entry slide and the stage 1 callback, hides the banner and starts the
        // revival.
        mEventModeObj.RevivalStartObj.GetComponent<TweenPosition>().from = new Vector3(1110f, 35f, 1f);
        mEventModeObj.RevivalStartObj.GetComponent<TweenPosition>().to = new Vector3(0f, 35f, 1f);
        mEventModeObj.RevivalStartObj.GetComponent<TweenPosition>().duration = 0.3f;
        mEventModeObj.RevivalStartObj.GetComponent<TweenPosition>().delay = 0.1f;
        mEventModeObj.RevivalStartObj.GetComponent<TweenPosition>().ResetToBeginning();
        mEventModeObj.RevivalStartObj.GetComponent<TweenPosition>().RemoveOnFinished(new EventDelegate(this, "FinishedRevivalPosAni_2"));
        mEventModeObj.RevivalStartObj.GetComponent<TweenPosition>().AddOnFinished(new EventDelegate(this, "FinishedRevivalPosAni_1"));

        mEventModeObj.RevivalStartBG.SetActive(false);
        mEventModeObj.RevivalStartObj.SetActive(false);
        mEventModeObj.RevivalStartBG.GetComponent<TweenPosition>().from = new Vector3(-1450f, 0f, 0f);
        mEventModeObj.RevivalStartBG.GetComponent<TweenPosition>().to = new Vector3(0f, 0f, 0f);
        mEventModeObj.RevivalStartBG.GetComponent<TweenPosition>().ResetToBeginning();
        RevivalStart();
    }

    void RevivalStart()
    {
        // Revival refills the time gauge, clears the failure and bRvivalMode, and puts the player
        // back on the current bridge.
        Singleton<MyUIManager>.Instance.InGameUI.GuageBar.fillAmount = 1f;
        Singleton<GameData>.Instance.bGameFiled = false;
        Singleton<GameData>.Instance.bRvivalMode = false;
        var info = BridgeSystemScript.GetBridgePos(nBridgeIndexPos);
        PlayerObject.transform.position = info.vPos;
        PlayerScript.SetCharacter(Singleton<GameData>.Instance.g_mapCharacterInfo[Singleton<GameData>.Instance.SelectCharacter].aniPhew);
        // An active shark plays its hide clip, whose Shark_Hide_End event hides the object.
        if (objShark.activeSelf)
        {
            objShark.GetComponent<tk2dSpriteAnimator>().Play("Obj_Shark_Hide");
        }
        // A ready revival skill is used before an item. Item use clears the whole item count, and
        // that count is saved either way.
        if (Singleton<SkillManager>.Instance.bRvival)
        {
            Singleton<SkillManager>.Instance.bRvival = false;            
            if (Singleton<SkillManager>.Instance.mSkill == SkillManager.SKILL.OnceMoreItem)
            {
                Singleton<SkillManager>.Instance.HideSkillItem();
            }
        }
        else
        {
            Singleton<UserData>.Instance.nRevivalItem = 0;
        }
        Singleton<MyUIManager>.Instance.RevivalItemDisplay();
        ES2.Save(Singleton<UserData>.Instance.nRevivalItem, "RevivalItem");
    }

    /// <summary>
    /// 릴레이 모드 출력 (Monster 벽으로 가고 있을때)
    /// </summary>
    public void ShowRelayModePopup()
    {
        // Slides in the relay banner. The FinishedRelayPosAni pair chains its exit and rearm like
        // the fever banner, with its own offsets.
        mEventModeObj.RelayStartBG.SetActive(true);
        mEventModeObj.RelayStartObj.SetActive(true);
        mEventModeObj.RelayStartObj.GetComponent<TweenPosition>().PlayForward();
        mEventModeObj.RelayStartBG.GetComponent<TweenPosition>().PlayForward();        
    }

    public void FinishedRelayPosAni_1()
    {
        // Stage 1: the banner waits 0.8 s and slides left to -1507 over 0.4 s, and the callback
        // moves to stage 2.
        mEventModeObj.RelayStartObj.GetComponent<TweenPosition>().from = new Vector3(0f, 10f, 1f);
        mEventModeObj.RelayStartObj.GetComponent<TweenPosition>().to = new Vector3(-1507f, 10f, 1f);
        mEventModeObj.RelayStartObj.GetComponent<TweenPosition>().duration = 0.4f;
        mEventModeObj.RelayStartObj.GetComponent<TweenPosition>().delay = 0.8f;
        mEventModeObj.RelayStartObj.GetComponent<TweenPosition>().ResetToBeginning();
        mEventModeObj.RelayStartObj.GetComponent<TweenPosition>().PlayForward();
        mEventModeObj.RelayStartObj.GetComponent<TweenPosition>().RemoveOnFinished(new EventDelegate(this, "FinishedRelayPosAni_1"));
        mEventModeObj.RelayStartObj.GetComponent<TweenPosition>().AddOnFinished(new EventDelegate(this, "FinishedRelayPosAni_2"));
    }

    public void FinishedRelayPosAni_2(UITweener tweener)
    {
        // Stage 2 rearms the entry slide from 1541, hides the banner and starts relay play.
        mEventModeObj.RelayStartObj.GetComponent<TweenPosition>().from = new Vector3(1541f, 10f, 1f);
        mEventModeObj.RelayStartObj.GetComponent<TweenPosition>().to = new Vector3(0f, 10f, 1f);
        mEventModeObj.RelayStartObj.GetComponent<TweenPosition>().duration = 0.3f;
        mEventModeObj.RelayStartObj.GetComponent<TweenPosition>().delay = 0.1f;
        mEventModeObj.RelayStartObj.GetComponent<TweenPosition>().ResetToBeginning();
        mEventModeObj.RelayStartObj.GetComponent<TweenPosition>().RemoveOnFinished(new EventDelegate(this, "FinishedRelayPosAni_2"));
        mEventModeObj.RelayStartObj.GetComponent<TweenPosition>().AddOnFinished(new EventDelegate(this, "FinishedRelayPosAni_1"));

        mEventModeObj.RelayStartBG.SetActive(false);
        mEventModeObj.RelayStartObj.SetActive(false);
        mEventModeObj.RelayStartBG.GetComponent<TweenPosition>().from = new Vector3(-1450f, 0f, 0f);
        mEventModeObj.RelayStartBG.GetComponent<TweenPosition>().to = new Vector3(0f, 0f, 0f);
        mEventModeObj.RelayStartBG.GetComponent<TweenPosition>().ResetToBeginning();
        RelayStart();
        // With the FrinedsItem skill, the skill item is hidden once relay play starts.
        if(Singleton<SkillManager>.Instance.mSkill == SkillManager.SKILL.FrinedsItem)
        {
            Singleton<SkillManager>.Instance.HideSkillItem();
        }
    }

    void RelayStart()
    {
        // Releases the touch block and loading flag and refills the time gauge.
        Singleton<GameData>.Instance.bTouchStop = false;
        Singleton<GameData>.Instance.bEventModeLoading = false;
        Singleton<MyUIManager>.Instance.InGameUI.GuageBar.fillAmount = 1f;
    }


    /// <summary>
    /// 업데이트 시에 처리할 특수 상황들
    /// </summary>
    void GameProc()
    {                       
        // Called at the start of each tap, before the score changes.
        BachgroundCheck();                        
    }

    /// <summary>
    /// 배경 변경 시점
    /// </summary>
    void BachgroundCheck()
    {
        // Each listed score swaps all three background layers to one set, going 1, 2, 0 in turn.
        // The tests use exact equality, so a score is applied again only when a blocked walk
        // leaves it unchanged.
        if (Singleton<GameData>.Instance.nScore == 500)
        {
            BackgroundScript.SetUpperBG(1);
            BackgroundScript.SetMiddleBG(1);
            BackgroundScript.SetLowerBG(1);
        }
        else if (Singleton<GameData>.Instance.nScore == 1000)
        {
            BackgroundScript.SetUpperBG(2);
            BackgroundScript.SetMiddleBG(2);
            BackgroundScript.SetLowerBG(2);
        }
        else if (Singleton<GameData>.Instance.nScore == 1400)
        {
            BackgroundScript.SetUpperBG(0);
            BackgroundScript.SetMiddleBG(0);
            BackgroundScript.SetLowerBG(0);
        }
        else if (Singleton<GameData>.Instance.nScore == 1900)
        {
            BackgroundScript.SetUpperBG(1);
            BackgroundScript.SetMiddleBG(1);
            BackgroundScript.SetLowerBG(1);
        }
        else if (Singleton<GameData>.Instance.nScore == 2500)
        {
            BackgroundScript.SetUpperBG(2);
            BackgroundScript.SetMiddleBG(2);
            BackgroundScript.SetLowerBG(2);
        }
        else if (Singleton<GameData>.Instance.nScore == 2800)
        {
            BackgroundScript.SetUpperBG(0);
            BackgroundScript.SetMiddleBG(0);
            BackgroundScript.SetLowerBG(0);
        }
        else if (Singleton<GameData>.Instance.nScore == 3500)
        {
            BackgroundScript.SetUpperBG(1);
            BackgroundScript.SetMiddleBG(1);
            BackgroundScript.SetLowerBG(1);
        }
        else if (Singleton<GameData>.Instance.nScore == 4100)
        {
            BackgroundScript.SetUpperBG(2);
            BackgroundScript.SetMiddleBG(2);
            BackgroundScript.SetLowerBG(2);
        }
        else if (Singleton<GameData>.Instance.nScore == 4500)
        {
            BackgroundScript.SetUpperBG(0);
            BackgroundScript.SetMiddleBG(0);
            BackgroundScript.SetLowerBG(0);
        }
    }
}
