/*
 * Localizes the game's fixed UI labels once at startup, then supplies localized character names
 * and button captions on request. Awake first initializes LanguageData, then Setup caches each
 * character's name in the current language, and only then picks a branch. For any language other
 * than English or Korean, each element's Obj is hidden and its paired UILabel is shown and filled
 * from the table; English and Korean only get the remove-ads captions written. Every string comes
 * from GetLocalString, a two-dimensional lookup by key and language. The character-name setters
 * depend on Awake having run, because they read the dictionary Setup fills.
 */
using UnityEngine;
using System.Collections.Generic;

public class LanguageManager : MonoSingleton<LanguageManager> {

    /// <summary>
    /// Fields come in pairs. For English and Korean, Awake leaves the ...Obj object as it is. For
    /// any other language it hides the ...Obj and shows the matching ...Text label in its place.
    /// </summary>
    [Header("[Main MenuUI]")]
    public GameObject MainMenu_CharNameObj;
    public UILabel MainMenu_CharNameText;

    [Header("[Character Menu UI]")]
    public GameObject CharMenu_BestObj;
    public UILabel CharMenu_BestText;

    public GameObject CharMenu_TotalObj;
    public UILabel CharMenu_TotalText;

    public GameObject CharMenu_LockedObj;
    public UILabel CharMenu_LockedText;

    public GameObject CharMenu_WatchingObj;
    public UILabel CharMenu_WatchingText;

    public GameObject CharMenu_LvObj;
    public UILabel CharMenu_LvText;

    public GameObject CharMenu_ExpObj;
    public UILabel CharMenu_ExpText;

    public GameObject CharMenu_ExitObj;
    public UILabel CharMenu_ExitText;


    [Header("[InGame UI]")]
    public GameObject InGame_AttackTutoObj;
    public UILabel InGame_AttackTutoText;

    public GameObject InGame_MoveTutoObj;
    public UILabel InGame_MoveTutoText;

    public GameObject InGame_ExpObj;
    public UILabel InGame_ExpText;

    public GameObject InGame_AttackBtnObj;
    public UILabel InGame_AttackBtnText;

    public GameObject InGame_MoveBtnObj;
    public UILabel InGame_MoveBtnText;

    public GameObject InGame_RevivelItemObj;
    public UILabel InGame_RevivelItemText;

    public GameObject InGame_RevivelPoupObj;
    public UILabel InGame_RevivelPoupText;

    public GameObject InGame_UnLockedPoupObj;
    public UILabel InGame_UnLockedPoupText;

    public GameObject InGame_CharNameUnlockPoupObj;
    public UILabel InGame_CharNameUnlockPoupText;

    public GameObject InGame_LvUpPoupObj;
    public UILabel InGame_LvUpPoupText;

    public GameObject InGame_CharNameLvUpPoupObj;
    public UILabel InGame_CharNameLvUpPoupText;

    public GameObject InGame_RevivalEventTitleObj;
    public UILabel InGame_RevivalEventTitleText;


    [Header("[Game Over UI]")]
    public GameObject GameOver_TitleObj;
    public UILabel GameOver_TitleText;

    public GameObject GameOver_ScoreObj;
    public UILabel GameOver_ScoreText;

    public GameObject GameOver_BestObj;
    public UILabel GameOver_BestText;

    public GameObject GameOver_ExpObj;
    public UILabel GameOver_ExpText;

    public GameObject GameOver_BounusExpObj;
    public UILabel GameOver_BounusExpText;

    //Remove Ads UI
    public GameObject RemoveAds_LowObj;
    public UILabel RemoveAds_LowText;

    public GameObject RemoveAds_HighObj;
    public UILabel RemoveAds_HighText;

    /// <summary>
    /// Localized display name for each character, filled by Setup for the nine CHAR_IDs it lists.
    /// Looking up any other CHAR_ID throws KeyNotFoundException.
    /// </summary>
    Dictionary<GameData.CHAR_ID, string> dicLocalName = new Dictionary<GameData.CHAR_ID, string>();

    void Awake()
    {
        // InitLanguage runs before Setup and the branch test below, since both read
        // LanguageData.mLanguageType.
        LanguageData.InitLanguage();
        Setup();

        // Any language other than English and Korean takes the label path. For example, with a
        // third language, CharMenu_BestObj is hidden and CharMenu_BestText is shown with the BEST
        // entry from that language's column.
        if (LanguageData.mLanguageType != LanguageData.LANGUAGE.ENGLISH && LanguageData.mLanguageType != LanguageData.LANGUAGE.KOREA)
        {
            

            // The character-name label is only switched on here; SetLocalCharacterNameSelect
            // writes its text later.
            MainMenu_CharNameObj.SetActive(false);
            MainMenu_CharNameText.gameObject.SetActive(true);

            CharMenu_BestObj.SetActive(false);
            CharMenu_BestText.gameObject.SetActive(true);
            CharMenu_BestText.text = GetLocalString(LanguageData.LOCALIZATION.BEST, LanguageData.mLanguageType);

            CharMenu_TotalObj.SetActive(false);
            CharMenu_TotalText.gameObject.SetActive(true);
            CharMenu_TotalText.text = GetLocalString(LanguageData.LOCALIZATION.TOTAL, LanguageData.mLanguageType);

            CharMenu_LockedObj.SetActive(false);
            CharMenu_LockedText.gameObject.SetActive(true);
            CharMenu_LockedText.text = GetLocalString(LanguageData.LOCALIZATION.LOCKED, LanguageData.mLanguageType);

            CharMenu_WatchingObj.SetActive(false);
            CharMenu_WatchingText.gameObject.SetActive(true);
            CharMenu_WatchingText.text = GetLocalString(LanguageData.LOCALIZATION.WATCHINGADS, LanguageData.mLanguageType);

            CharMenu_LvObj.SetActive(false);
            CharMenu_LvText.gameObject.SetActive(true);
            CharMenu_LvText.text = GetLocalString(LanguageData.LOCALIZATION.LV, LanguageData.mLanguageType);

            CharMenu_ExpObj.SetActive(false);
            CharMenu_ExpText.gameObject.SetActive(true);
            CharMenu_ExpText.text = GetLocalString(LanguageData.LOCALIZATION.EXP, LanguageData.mLanguageType);

            CharMenu_ExitObj.SetActive(false);
            CharMenu_ExitText.gameObject.SetActive(true);
            CharMenu_ExitText.text = GetLocalString(LanguageData.LOCALIZATION.GameExit, LanguageData.mLanguageType);

            InGame_AttackTutoObj.SetActive(false);
            InGame_AttackTutoText.gameObject.SetActive(true);
            InGame_AttackTutoText.text = GetLocalString(LanguageData.LOCALIZATION.ATTACK, LanguageData.mLanguageType);

            InGame_MoveTutoObj.SetActive(false);
            InGame_MoveTutoText.gameObject.SetActive(true);
            InGame_MoveTutoText.text = GetLocalString(LanguageData.LOCALIZATION.MOVE, LanguageData.mLanguageType);

            InGame_ExpObj.SetActive(false);
            InGame_ExpText.gameObject.SetActive(true);
            // Several labels share one key: EXP feeds four labels here and in the game-over block,
            // ONCEMORE three and BEST two, so they all show the same word.
            InGame_ExpText.text = GetLocalString(LanguageData.LOCALIZATION.EXP, LanguageData.mLanguageType);

            InGame_AttackBtnObj.SetActive(false);
            InGame_AttackBtnText.gameObject.SetActive(true);
            InGame_AttackBtnText.text = GetLocalString(LanguageData.LOCALIZATION.ATTACK, LanguageData.mLanguageType);

            InGame_MoveBtnObj.SetActive(false);
            InGame_MoveBtnText.gameObject.SetActive(true);
            InGame_MoveBtnText.text = GetLocalString(LanguageData.LOCALIZATION.MOVE, LanguageData.mLanguageType);

            InGame_RevivelItemObj.SetActive(false);
            InGame_RevivelItemText.gameObject.SetActive(true);
            InGame_RevivelItemText.text = GetLocalString(LanguageData.LOCALIZATION.ONCEMORE, LanguageData.mLanguageType);

            InGame_RevivelPoupObj.SetActive(false);
            InGame_RevivelPoupText.gameObject.SetActive(true);
            InGame_RevivelPoupText.text = GetLocalString(LanguageData.LOCALIZATION.ONCEMORE, LanguageData.mLanguageType);

            InGame_UnLockedPoupObj.SetActive(false);
            InGame_UnLockedPoupText.gameObject.SetActive(true);
            InGame_UnLockedPoupText.text = GetLocalString(LanguageData.LOCALIZATION.UNLOCKED, LanguageData.mLanguageType);

            InGame_CharNameUnlockPoupObj.SetActive(false);
            // The unlock and level-up popup names get their text from
            // SetLocalCharacterNameUnlocked and SetLocalCharacterNameLevelUp, not from this block.
            InGame_CharNameUnlockPoupText.gameObject.SetActive(true);

            InGame_LvUpPoupObj.SetActive(false);
            InGame_LvUpPoupText.gameObject.SetActive(true);
            InGame_LvUpPoupText.text = GetLocalString(LanguageData.LOCALIZATION.LEVELUP, LanguageData.mLanguageType);

            InGame_CharNameLvUpPoupObj.SetActive(false);
            InGame_CharNameLvUpPoupText.gameObject.SetActive(true);

            InGame_RevivalEventTitleObj.SetActive(false);
            InGame_RevivalEventTitleText.gameObject.SetActive(true);
            InGame_RevivalEventTitleText.text = GetLocalString(LanguageData.LOCALIZATION.ONCEMORE, LanguageData.mLanguageType);

            GameOver_TitleObj.SetActive(false);
            GameOver_TitleText.gameObject.SetActive(true);
            GameOver_TitleText.text = GetLocalString(LanguageData.LOCALIZATION.GAMEOVER, LanguageData.mLanguageType);

            GameOver_ScoreObj.SetActive(false);
            GameOver_ScoreText.gameObject.SetActive(true);
            GameOver_ScoreText.text = GetLocalString(LanguageData.LOCALIZATION.SCORE, LanguageData.mLanguageType);

            GameOver_BestObj.SetActive(false);
            GameOver_BestText.gameObject.SetActive(true);
            GameOver_BestText.text = GetLocalString(LanguageData.LOCALIZATION.BEST, LanguageData.mLanguageType);

            GameOver_ExpObj.SetActive(false);
            GameOver_ExpText.gameObject.SetActive(true);
            GameOver_ExpText.text = GetLocalString(LanguageData.LOCALIZATION.EXP, LanguageData.mLanguageType);

            GameOver_BounusExpObj.SetActive(false);
            GameOver_BounusExpText.gameObject.SetActive(true);
            GameOver_BounusExpText.text = GetLocalString(LanguageData.LOCALIZATION.EXP, LanguageData.mLanguageType);

            RemoveAds_LowObj.SetActive(false);
            RemoveAds_LowText.gameObject.SetActive(true);
            RemoveAds_LowText.text = GetLocalString(LanguageData.LOCALIZATION.RemoveAdsLow, LanguageData.mLanguageType);

            RemoveAds_HighObj.SetActive(false);
            RemoveAds_HighText.gameObject.SetActive(true);
            RemoveAds_HighText.text = GetLocalString(LanguageData.LOCALIZATION.RemoveAdsHigh, LanguageData.mLanguageType);
        }
        else if(LanguageData.mLanguageType == LanguageData.LANGUAGE.KOREA)
        {
            // For Korean the remove-ads text goes onto a UILabel fetched from the ...Obj itself,
            // not onto the ...Text field. These Obj objects therefore need a UILabel component, or
            // GetComponent returns null and the assignment throws.
            RemoveAds_LowObj.GetComponent<UILabel>().text = GetLocalString(LanguageData.LOCALIZATION.RemoveAdsLow, LanguageData.LANGUAGE.KOREA);
            RemoveAds_HighObj.GetComponent<UILabel>().text = GetLocalString(LanguageData.LOCALIZATION.RemoveAdsHigh, LanguageData.LANGUAGE.KOREA);
        }
        else
        {
            // By the first test, only English can reach this branch, and it reads the ENGLISH
            // column explicitly.
            RemoveAds_LowObj.GetComponent<UILabel>().text = GetLocalString(LanguageData.LOCALIZATION.RemoveAdsLow, LanguageData.LANGUAGE.ENGLISH);
            RemoveAds_HighObj.GetComponent<UILabel>().text = GetLocalString(LanguageData.LOCALIZATION.RemoveAdsHigh, LanguageData.LANGUAGE.ENGLISH);
        }
    }

    void Setup()
    {
        // Names are resolved with the language current at Awake. Setup runs only from Awake, so
        // the cached strings do not follow a later change of mLanguageType.
        dicLocalName[GameData.CHAR_ID.GIRL] = GetLocalString(LanguageData.LOCALIZATION.Lifeguard, LanguageData.mLanguageType);
        dicLocalName[GameData.CHAR_ID.MAN] = GetLocalString(LanguageData.LOCALIZATION.Tourist, LanguageData.mLanguageType);
        dicLocalName[GameData.CHAR_ID.NAVY] = GetLocalString(LanguageData.LOCALIZATION.Navy, LanguageData.mLanguageType);
        dicLocalName[GameData.CHAR_ID.PANDA] = GetLocalString(LanguageData.LOCALIZATION.LesserPanda, LanguageData.mLanguageType);
        dicLocalName[GameData.CHAR_ID.FACE] = GetLocalString(LanguageData.LOCALIZATION.CEO, LanguageData.mLanguageType);
        dicLocalName[GameData.CHAR_ID.BIKINI] = GetLocalString(LanguageData.LOCALIZATION.Model, LanguageData.mLanguageType);
        dicLocalName[GameData.CHAR_ID.HERO] = GetLocalString(LanguageData.LOCALIZATION.Hero, LanguageData.mLanguageType);
        dicLocalName[GameData.CHAR_ID.KUNGFU] = GetLocalString(LanguageData.LOCALIZATION.KungfuGirl, LanguageData.mLanguageType);
        dicLocalName[GameData.CHAR_ID.BRUCE] = GetLocalString(LanguageData.LOCALIZATION.BruceLee, LanguageData.mLanguageType);
        
    }

    // Use this for initialization
    void Start () {
    }

    public string GetLocalString(LanguageData.LOCALIZATION localization, LanguageData.LANGUAGE lanuage)
    {
        // Rows are LOCALIZATION keys and columns are LANGUAGE values, each cast to int;
        // GetLocalString(BEST, KOREA) reads text[(int)BEST, (int)KOREA]. An enum value outside the
        // array's bounds throws IndexOutOfRangeException.
        return LanguageData.ConstLocalization.text[(int)localization, (int)lanuage];
    }

    //캐릭터 바꾸기 pick
    public void SetLocalCharacterNameSelect(GameData.CHAR_ID charID)
    {
        // charID must be one of the nine keys Setup added, and Awake must already have run.
        MainMenu_CharNameText.text = dicLocalName[charID];
    }

    //캐릭터 언락시
    public void SetLocalCharacterNameUnlocked(GameData.CHAR_ID charID)
    {
        // Same lookup as the select case, written to the unlock popup's label.
        InGame_CharNameUnlockPoupText.text = dicLocalName[charID];
    }

    //Ownd Char Lv.UP시
    public void SetLocalCharacterNameLevelUp(GameData.CHAR_ID charID)
    {
        // Same lookup, written to the level-up popup's label.
        InGame_CharNameLvUpPoupText.text = dicLocalName[charID];
    }

    //캐릭터 메뉴창 광고
    public void SetLocalWatchingAdsUI(bool enable)
    {
        // Only the text label is switched, in every language; CharMenu_WatchingObj keeps whatever
        // state Awake left it in.
        CharMenu_WatchingText.gameObject.SetActive(enable);
    }

    //게임오버 창 GameOver   타이틀
    public void SetLocalGameOverTitleUI(bool enable)
    {
        // Toggles just the label object, not GameOver_TitleObj.
        GameOver_TitleText.gameObject.SetActive(enable);
    }


    public void SetLocalBounusExpUI(bool enable)
    {
        // Toggles just the bonus-experience label, not its Obj.
        GameOver_BounusExpText.gameObject.SetActive(enable);
    }

    //배틀 오른쪽 왼쪽 스왑버튼
    public void SetLocalSwitchButtonUI(bool bSwitch)
    {
        // With bSwitch true the captions trade places: the attack button's label shows the MOVE
        // string and the move button's label the ATTACK string. False writes the pairing Awake
        // uses. Only the text labels change, in whatever language is current; the Obj objects are
        // untouched.
        if (!bSwitch)
        {
            InGame_AttackBtnText.text = GetLocalString(LanguageData.LOCALIZATION.ATTACK, LanguageData.mLanguageType);
            InGame_MoveBtnText.text = GetLocalString(LanguageData.LOCALIZATION.MOVE, LanguageData.mLanguageType);
        }
        else
        {
            InGame_AttackBtnText.text = GetLocalString(LanguageData.LOCALIZATION.MOVE, LanguageData.mLanguageType);
            InGame_MoveBtnText.text = GetLocalString(LanguageData.LOCALIZATION.ATTACK, LanguageData.mLanguageType);
        }
    }

}
