/*
 * Holds the running game's state and per-character tables in one singleton, seeded from the
 * UserData singleton when Awake runs. Awake calls InitCharacterAcquireInfo, which fills a fixed
 * table of unlock prices, score requirements and growth thresholds, copies saved scores and
 * settings, then calls InitMapCharacterInfo to build one CharacterAniInfo per character. Each
 * CharacterAniInfo derives its animation clip names from the character name, adding a "_Costume"
 * suffix at level 4 and up. SetCostume rebuilds those names on an existing entry. UserData must
 * already be loaded before Awake, since every step indexes its dictionaries by CHAR_ID.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[Serializable]
public class GameData : Singleton<GameData>
{

    public float nCoin;
    public int nScore;
    public int nBest;
    public int nTotal;
    public int nMoive;
    public int nMonScore;
    public int nFeverCount;
    public float fInGamePlayTime;
    public float fFailGuage;
    public bool bGameFiled;
    public bool bGameStart;
    public bool bFeverMode;
    public bool bRelayMode;
    public bool bTouchStop;
    public bool bSettingMenu;
    public SCENE eScene;
    public float nPlayAdCount;
    public int nFeverModeDistance;
    public int nSelectCharacterLV;
    public int GuageIndex;
    private int ShowAdIndex;
    public bool bSoundOff;
    public bool bMusicOff;
    public bool bSwitchBtn;
    public bool bShowAdlib;
    public bool bEventModeLoading;
    public bool bRvivalMode;
    public int nGameModeTest;


    
    public bool bCopture = true;
    public bool bWachingAds = true;
    public bool bPostWall = true;


    private int[] AddGuageContList = { 0, 20 };
    /// <summary>
    /// Entries are read in order by GetShowAdTimeList, wrapping back to the first after the fifth.
    /// </summary>
    private int[] nShowAdTimeList = { 80, 120, 80, 60, 120 };

    //캐릭 정보
    public Dictionary<CHAR_ID, CharacterAniInfo> g_mapCharacterInfo;
    /// <summary>
    /// Fixed unlock data per character, filled only in InitCharacterAcquireInfo and read by
    /// GameDataSetup when building g_mapCharacterInfo.
    /// </summary>
    public Dictionary<CHAR_ID, CharacterAcquireInfo> g_CharacterAcquireInfo;
    /// <summary>
    /// Backing field for SelectCharacter; writing it directly skips the range clamp in the setter.
    /// </summary>
    public CHAR_ID g_SelectCharacter;

    /// <summary>
    /// Unlock requirements for one character: purchase price, best and total score thresholds,
    /// three growth thresholds and the kind of condition that applies.
    /// </summary>
    public struct CharacterAcquireInfo{
        public int nBest;
        public int nTotal;
        public int[] nGrow;
        public CHAR_TERMS eTemrs;
        public int nMoney;

        /// <summary>
        /// Arguments run money, best, total, then the three growth values; for MAN that is price
        /// 5000, best 300, total 5000 and growth thresholds 3000, 6000 and 10000.
        /// </summary>
        public CharacterAcquireInfo(int money,int best, int total, int grow1, int grow2, int grow3, CHAR_TERMS temrs = CHAR_TERMS.BEST_TOTAL){
            this.nGrow = new int[3];
            this.nBest = best;
            this.nTotal = total;
            this.nMoney = money;
            this.nGrow[0] = grow1;
            this.nGrow[1] = grow2;
            this.nGrow[2] = grow3;
            this.eTemrs = temrs;
        }
    }

    /// <summary>
    /// Per-character animation clip names plus the player's level, acquired flag and score
    /// thresholds copied from the unlock table.
    /// </summary>
    public class CharacterAniInfo
    {
        public int nAcquireTotalCont;
        public string strName;
        public string[] aniDashList;

        public string aniLeft;
        public string aniRight;
        public string aniIdle;
        public string aniFildA;
        public string aniFildB;
        public string aniPhew;
        public string aniGet;
        public string aniLock;
        public string aniOpening;

        public int nDeshLv;
        public bool bAcquire;
        public int nDeshIndex;

        public int nBestScore;
        public int nTotalScore;

        public int nBuyMoney;

        public int[] nAcquireLvScore;

        /// <summary>
        /// Picks the clip set by level: with deshLv 4, "Man" gives "Man_Costume_Idle", while deshLv
        /// 3 gives "Man_Idle". nDeshIndex starts at -1 so the first GetDashAni read returns the
        /// first dash clip.
        /// </summary>
        public CharacterAniInfo(string name,bool acquire,int deshLv,int nAcquireCont,CharacterAcquireInfo info)
        {
            string strCostume = string.Empty;
            nDeshIndex = -1;

            if (deshLv >= 4)
                strCostume = "_Costume";

            strName = name;
            aniLeft = name+strCostume+"_Walk_Left";
            aniRight = name + strCostume + "_Walk_Right";
            aniIdle = name + strCostume + "_Idle";
            aniPhew = name + strCostume + "_Phew";
            aniFildA = name + strCostume + "_Fail_C";
            aniFildB = name + strCostume +"_Fail_D";

            aniGet = name + strCostume +"_Get";
            aniLock = name + strCostume + "_Lock";
            aniOpening = name + strCostume + "_Opening";

            aniDashList = new string[3];
            aniDashList[0] = name + strCostume + "_Dash_A";
            aniDashList[1] = name + strCostume + "_Dash_B";
            aniDashList[2] = name + strCostume + "_Dash_C";

            bAcquire = acquire;
            nDeshLv = deshLv;
            nAcquireTotalCont = nAcquireCont;

            nBestScore = info.nBest;
            nTotalScore = info.nTotal;

            nBuyMoney = info.nMoney;

            nAcquireLvScore = new int[3];
            nAcquireLvScore[0] = info.nGrow[0];
            nAcquireLvScore[1] = info.nGrow[1];
            nAcquireLvScore[2] = info.nGrow[2];
        }

        /// <summary>
        /// Builds names with no costume suffix, uses a "1_Dash_" stem for the dash clips and fixed
        /// level thresholds of 100, 200 and 300 instead of values from the unlock table.
        /// </summary>
        public CharacterAniInfo(string name, bool acquire, int deshLv,int best,bool test)
        {
            nDeshIndex = -1;

            aniLeft = name + "_Walk_Left";
            aniRight = name + "_Walk_Right";
            aniIdle = name + "_Idle";
            aniPhew = name + "_Phew";
            aniFildA = name + "_Fail_C";
            aniFildB = name + "_Fail_D";

            aniGet = name + "_Get";

            aniDashList = new string[3];
            aniDashList[0] = name + "1_Dash_A";
            aniDashList[1] = name + "1_Dash_B";
            aniDashList[2] = name + "1_Dash_C";

            bAcquire = acquire;
            nDeshLv = deshLv;

            nBestScore = best;

            nAcquireLvScore = new int[3];
            nAcquireLvScore[0] = 100;
            nAcquireLvScore[1] = 200;
            nAcquireLvScore[2] = 300;
        }

        public int _nAcquireLvScore
        {
            // Levels 1 to 3 read entries 0 to 2, and every level from 4 up reuses entry 2, so a
            // level-5 character returns nAcquireLvScore[2].
            get { return (nDeshLv >= 4) ? nAcquireLvScore[2] : nAcquireLvScore[nDeshLv - 1]; }
        }

        /// <summary>
        /// Each read advances the stored index, so reading changes state; with nDeshLv 2,
        /// successive reads return Dash_A, Dash_B, Dash_A, Dash_B.
        /// </summary>
        public string GetDashAni
        {
            get
            {
                nDeshIndex++;

                // Cycles only through the first nDeshLv entries, never past the three stored
                // names; the index starts at -1 in both constructors so the first read gives A.
                if (nDeshIndex >= nDeshLv || nDeshIndex >= 3)
                    nDeshIndex = 0;

                return aniDashList[nDeshIndex];

            }
            set
            {

            }
        }
    }

    /// <summary>
    /// The getter returns the current entry; assigning any value ignores it and only advances the
    /// index, so reads give 80 at first, 120 after one set, and 80 again after five sets.
    /// </summary>
    public int GetShowAdTimeList {
        get
        {
            return nShowAdTimeList[ShowAdIndex];
        }
        set
        {
            ShowAdIndex++;

            if (ShowAdIndex >= nShowAdTimeList.Length)
                ShowAdIndex = 0;
        }
    }

    //캐릭터 타입
    public enum CHAR_ID
    {
        /// <summary>
        /// START and END only bound the range and get no table entries, while EMPTY does get
        /// entries in both tables.
        /// </summary>
        START,
        GIRL,
        MAN,
        NAVY,
        FACE,
        PANDA,
        BIKINI,
        HERO,
        KUNGFU,
        BRUCE,
        EMPTY,
        END
    };

    public enum CHAR_TERMS
    {
        BEST_TOTAL,
        ONLY_TOTAL,
        ONLY_FACEBOOK,
        ONLY_MOVIE,
        ONLY_MONEY,
        EMPTY
    }

    public CHAR_ID SelectCharacter
    {
        get
        {
            return g_SelectCharacter;

        }
        set
        {
            g_SelectCharacter = value;

            // Values at or below GIRL, including START, become GIRL and values at END or beyond
            // become EMPTY, so the result is always a key that InitMapCharacterInfo fills.
            if (g_SelectCharacter <= CHAR_ID.GIRL)
                g_SelectCharacter = CHAR_ID.GIRL;

            if (g_SelectCharacter >= CHAR_ID.END)
                g_SelectCharacter = CHAR_ID.EMPTY;
        }
    }



    /// <summary>
    /// Rebuilds every clip name of an existing entry from its strName and current nDeshLv, so the
    /// names switch to the costume clips once the level reaches 4; the dictionary indexer throws
    /// KeyNotFoundException if id has no entry.
    /// </summary>
    public void SetCostume(ref Dictionary<CHAR_ID, CharacterAniInfo> character, CHAR_ID id)
    {
        string strCostume = string.Empty;

        if (character[id].nDeshLv >= 4)
            strCostume = "_Costume";

        character[id].aniLeft = character[id].strName + strCostume + "_Walk_Left";
        character[id].aniRight = character[id].strName + strCostume + "_Walk_Right";
        character[id].aniIdle = character[id].strName + strCostume + "_Idle";
        character[id].aniPhew = character[id].strName + strCostume + "_Phew";
        character[id].aniFildA = character[id].strName + strCostume + "_Fail_C";
        character[id].aniFildB = character[id].strName + strCostume + "_Fail_D";
        character[id].aniGet = character[id].strName + strCostume + "_Get";
        character[id].aniLock = character[id].strName + strCostume + "_Lock";
        character[id].aniOpening = character[id].strName + strCostume + "_Opening";
        character[id].aniDashList[0] = character[id].strName + strCostume + "_Dash_A";
        character[id].aniDashList[1] = character[id].strName + strCostume + "_Dash_B";
        character[id].aniDashList[2] = character[id].strName + strCostume + "_Dash_C";

        Debug.Log("_Costume : " + character[id].aniOpening);
    }


    // 화면의 모드
    public enum SCENE
    {
        MAINMENU,
        GAMEOVER,
        PLAYGAME
    };

    void Awake()
    {
        Debug.Log("GameData Awake");

        // Runs the whole setup chain, so UserData must already hold saved data when this object
        // wakes.
        InitCharacterAcquireInfo();
    }

    /// <summary>
    /// Takes level, growth count and acquired flag for one id from UserData and pairs them with
    /// that id's unlock-table entry, so g_CharacterAcquireInfo must be filled first.
    /// </summary>
    private void GameDataSetup(CHAR_ID id,string name)
    {
        int nDeshLV = Singleton<UserData>.Instance.g_UserCharacterInfo[id].nCharacterLV;
        int MaxCont = Singleton<UserData>.Instance.g_UserCharacterInfo[id].nGrow;
        bool acquire = Singleton<UserData>.Instance.g_UserCharacterInfo[id].bAcquire;
        
        g_mapCharacterInfo[id] = new CharacterAniInfo(name, acquire, nDeshLV,MaxCont,g_CharacterAcquireInfo[id]);
    }

    private void InitCharacterAcquireInfo()
    {
        g_CharacterAcquireInfo = new Dictionary<CHAR_ID, CharacterAcquireInfo>();

        // HERO is the one entry unlocked by ONLY_MOVIE, EMPTY uses CHAR_TERMS.EMPTY and the rest
        // use ONLY_MONEY; START gets no entry.
        g_CharacterAcquireInfo[CHAR_ID.GIRL] = new CharacterAcquireInfo(0, 0, 0, 1000, 2000, 5000, CHAR_TERMS.ONLY_MONEY);
        g_CharacterAcquireInfo[CHAR_ID.MAN] = new CharacterAcquireInfo(5000, 300, 5000, 3000, 6000, 10000, CHAR_TERMS.ONLY_MONEY);
        g_CharacterAcquireInfo[CHAR_ID.NAVY] = new CharacterAcquireInfo(10000, 400, 10000, 4000, 8000, 15000, CHAR_TERMS.ONLY_MONEY);
        g_CharacterAcquireInfo[CHAR_ID.FACE] = new CharacterAcquireInfo(15000,400, 10000, 4000, 8000, 15000, CHAR_TERMS.ONLY_MONEY);
        g_CharacterAcquireInfo[CHAR_ID.PANDA] = new CharacterAcquireInfo(22000, 0, 22000, 5000, 10000, 20000, CHAR_TERMS.ONLY_MONEY);
        g_CharacterAcquireInfo[CHAR_ID.BIKINI] = new CharacterAcquireInfo(25000, 500, 20000, 5000, 10000, 20000, CHAR_TERMS.ONLY_MONEY);
        g_CharacterAcquireInfo[CHAR_ID.HERO] = new CharacterAcquireInfo(0, 0, 0, 7000, 12000, 25000, CHAR_TERMS.ONLY_MOVIE);
        g_CharacterAcquireInfo[CHAR_ID.BRUCE] = new CharacterAcquireInfo(50000, 600, 40000, 10000, 20000, 30000, CHAR_TERMS.ONLY_MONEY);
        g_CharacterAcquireInfo[CHAR_ID.KUNGFU] = new CharacterAcquireInfo(40000, 0, 50000, 10000, 20000, 30000, CHAR_TERMS.ONLY_MONEY);
        g_CharacterAcquireInfo[CHAR_ID.EMPTY] = new CharacterAcquireInfo(40000, 0, 50000, 10000, 20000, 30000, CHAR_TERMS.EMPTY);

        // Mirrors saved best and total scores, movie count, and sound, music and button settings
        // into the runtime fields.
        nBest = Singleton<UserData>.Instance.g_UserDataInfo.nUserBestScore;
        nTotal = Singleton<UserData>.Instance.g_UserDataInfo.nUserTotalScore;
        nMoive = Singleton<UserData>.Instance.g_UserDataInfo.nMovieCount;
        bSoundOff = Singleton<UserData>.Instance.g_UserDataInfo.bUserSoundOff;
        bMusicOff = Singleton<UserData>.Instance.g_UserDataInfo.bUserMusicOff;
        bSwitchBtn = Singleton<UserData>.Instance.g_UserDataInfo.bUserSwitchBtn;

        // Created after the unlock table is filled, because InitMapCharacterInfo reads that table
        // through GameDataSetup.
        g_mapCharacterInfo = new Dictionary<CHAR_ID, CharacterAniInfo>();

        InitMapCharacterInfo();
    }

    public void InitMapCharacterInfo()
    {
        GameDataSetup(CHAR_ID.GIRL, "Girl");
        GameDataSetup(CHAR_ID.MAN, "Man");
        GameDataSetup(CHAR_ID.NAVY, "Navy");
        GameDataSetup(CHAR_ID.PANDA, "Panda");
        GameDataSetup(CHAR_ID.BIKINI, "Bikini");
        GameDataSetup(CHAR_ID.FACE, "Face");
        GameDataSetup(CHAR_ID.HERO, "Hero");
        GameDataSetup(CHAR_ID.KUNGFU, "Kungfu");
        GameDataSetup(CHAR_ID.BRUCE, "Bruce");
        GameDataSetup(CHAR_ID.EMPTY, "Empty");
       
        // Goes through the clamped setter, so the lookup on the next line always hits a filled
        // key.
        SelectCharacter = Singleton<UserData>.Instance.g_UserDataInfo.SelectCharacter;
        nSelectCharacterLV = g_mapCharacterInfo[SelectCharacter].nDeshLv;

        // Covers GIRL through EMPTY, exactly the keys filled above, and rewrites nAcquireTotalCont
        // with the same nGrow value GameDataSetup already passed in.
        for (CHAR_ID i = CHAR_ID.GIRL; i < CHAR_ID.END; i++)
        {
            g_mapCharacterInfo[i].nAcquireTotalCont = Singleton<UserData>.Instance.g_UserCharacterInfo[i].nGrow;
        }
    }
}
