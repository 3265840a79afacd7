/*
 * Draws a random post-game bonus, stores its type, amounts and whether it is given free or behind
 * a video ad, and later grants and saves it. SettingRewardProcs clears the last result, picks one
 * of two draw tables depending on whether a video can play or the high ad-removal is owned, and
 * lets WhichItem draw a type, which also sets the give type through HowToGive. A helper then fills
 * in the multiplier or item count. Other code reads the result through the getters, and
 * GetRewardItem writes it into the user data and saves it with ES2. The remove-ads methods set
 * ownership flags, hide the banner and save.
 */
using UnityEngine;
using System.Collections.Generic;

public class RewardManager : Singleton<RewardManager>
{
    /// <summary>
    /// Bounds for the coin multiplier: MultiplyProcs draws from MIN to MAX_LV_2, which is 2 to 4,
    /// or uses MIN alone when it is not drawing at random.
    /// </summary>
    enum MULTIPLE_COUNT
    {
        MULTIPLE_COUNT_MIN  = 2,
        MULTIPLE_COUNT_MAX_LV_1 = 3,
        MULTIPLE_COUNT_MAX_LV_2 = 4,
    };

    /// <summary>
    /// QuestionProcs casts these to int. STANDARD_COUNT is the best-score cutoff, and the other
    /// values are the exp and coin amounts passed to QuestionReward on each side of it.
    /// </summary>
    enum QUESTION_COUNT
    {
        QUESTION_STANDARD_COUNT = 400,
        QUESTION_REWARD_MIN_COIN_SET_1 = 100,
        QUESTION_REWARD_MIN_EXP_SET_1 = 200,
        QUESTION_REWARD_MIN_COIN_SET_2 = 300,
        QUESTION_REWARD_MAX_COIN_SET_1 = 400,
        QUESTION_REWARD_MAX_EXP_SET_1 = 300,
        QUESTION_REWARD_MAX_COIN_SET_2 = 600,
    };

    /// <summary>
    /// ResetReward restores NON before each draw. SetProbability stores these values as ints and
    /// GetRandomRewardType casts them back, so their numeric order matters.
    /// </summary>
    public enum REWARD_TYPE
    {
        NON = 0,
        MULTIPLY,
        EMPTY,
        REVIVAL,
        RELAY,
    };

    public enum REWARD_QUESTION_TYPE
    {
        NON = 0,
        SET_A,
        SET_B,
        SET_C,
    };

    /// <summary>
    /// Tells whether the bonus is handed out directly or after a video ad. Only HowToGive sets it.
    /// </summary>
    public enum REWARD_BOUNS_GIVE_TYPE
    {
        FREE = 0,
        ADS,
    };

    /// <summary>
    /// Best score passed to SettingRewardProcs. QuestionProcs compares it with
    /// QUESTION_STANDARD_COUNT.
    /// </summary>
    int nBestScroe;


    //초기 설정 값
    int mRewardExp;
    int mRewardCoin;
    int mRewardReival;
    int mRewardRelay;


    //곱하기 보상 설정 값
    int mMultiply = 1;


    //보상 결과
    public bool bRewardComplite = false;
    /// <summary>
    /// Drawn type of the current bonus. GetRewardItem switches on it to decide what to grant.
    /// </summary>
    REWARD_TYPE mRewardType = REWARD_TYPE.NON;
    REWARD_QUESTION_TYPE mQuestionType = REWARD_QUESTION_TYPE.NON;
    /// <summary>
    /// ResetReward does not clear this. When HowToGive leaves it alone, as for an EMPTY draw, it
    /// keeps the previous round's value.
    /// </summary>
    REWARD_BOUNS_GIVE_TYPE mBounsGiveType = REWARD_BOUNS_GIVE_TYPE.FREE;

    //확률 배열
    List<int> arrPercent = new List<int>();

    //실제 보상 배열
    REWARD_TYPE[] mRewardItemType =
	{
        REWARD_TYPE.EMPTY,
        REWARD_TYPE.MULTIPLY,
        REWARD_TYPE.MULTIPLY,
        REWARD_TYPE.MULTIPLY,
        REWARD_TYPE.MULTIPLY,
        REWARD_TYPE.MULTIPLY,
        REWARD_TYPE.REVIVAL,
        REWARD_TYPE.REVIVAL,
        REWARD_TYPE.RELAY,
        REWARD_TYPE.RELAY
	};

    //실제 보상 배열
    REWARD_TYPE[] mRewardItemTypeNoVide =
	{
        REWARD_TYPE.EMPTY,
        REWARD_TYPE.EMPTY,
        REWARD_TYPE.MULTIPLY,
        REWARD_TYPE.REVIVAL,
        REWARD_TYPE.RELAY
	};

    /// <summary>
    /// Set by Init. LowRemoveAds and HighRemoveAds call it, so Init must run before either of them.
    /// </summary>
    AdmobManager AdMob;
    bool bSwitch = true;
	// Use this for initialization
	public void Init () 
    {
        // GameObject.Find returns null when no active object has this name, and the GetComponent
        // call on the next line would then throw.
        GameObject GPGSObj = GameObject.Find("GPGS");
        AdMob = GPGSObj.GetComponent<AdmobManager>();
	}

    public REWARD_TYPE GetRewardType()
    {
        return mRewardType;
    }

    public REWARD_QUESTION_TYPE GetRewardQuestionType()
    {
        return mQuestionType;
    }

    public REWARD_BOUNS_GIVE_TYPE GetRewardGiveType()
    {
        return mBounsGiveType;
    }

    public int GetRewardExp()
    {
        return mRewardExp;
    }

    public int GetRewardCoin()
    {
        return mRewardCoin;
    }

    public int GetRewardReival()
    {
        return mRewardReival;
    }

    public int GetRewardRelay()
    {
        return mRewardRelay;
    }

    public int GetRewardMultiply()
    {
        return mMultiply;
    }

    //여기서 랜덤보상 설정
    public void SettingRewardProcs(int nBest)
    {
        // Clears amounts, multiplier and types left from the previous draw. The give type and the
        // table contents stay as they are.
        ResetReward();
        nBestScroe = nBest;
        // The ten-entry table is used when a video can play or ads are removed; otherwise the
        // five-entry table is used. In the short table EMPTY fills two of five slots, against one
        // of ten in the long table.
        if (Singleton<UnityAdsManaager>.Instance.IsShowVideo() || Singleton<UserData>.Instance.g_UserDataInfo.bHighRemoveAds)
        {
            REWARD_TYPE tempType = WhichItem(mRewardItemType);
            Debug.Log("동영상 준비 랜덤 타입 !! : " + tempType);
            switch (tempType)
            {
                case REWARD_TYPE.MULTIPLY:
                    mRewardType = REWARD_TYPE.MULTIPLY;
                    // Only this branch gets a random multiplier of 2 to 4. The other branch passes
                    // false, which gives a fixed 2.
                    MultiplyProcs(true);
                    break;
                case REWARD_TYPE.EMPTY:
                    mRewardType = REWARD_TYPE.EMPTY;
                    EmptyProcs();
                    break;
                case REWARD_TYPE.REVIVAL:
                    mRewardType = REWARD_TYPE.REVIVAL;
                    Revival();
                    break;
                case REWARD_TYPE.RELAY:
                    mRewardType = REWARD_TYPE.RELAY;
                    Relay();
                    break;

            }
        }
        else
        {
            // Any redraw inside WhichItem uses the full ten-entry table, even though this branch
            // starts with the short one.
            REWARD_TYPE tempType = WhichItem(mRewardItemTypeNoVide);
            Debug.Log("동영상 안됨 랜덤 타입 !! : " + tempType);
            switch (tempType)
            {
                case REWARD_TYPE.MULTIPLY:
                    mRewardType = REWARD_TYPE.MULTIPLY;
                    MultiplyProcs(false);
                    break;
                case REWARD_TYPE.EMPTY:
                    mRewardType = REWARD_TYPE.EMPTY;
                    EmptyProcs();
                    break;
                case REWARD_TYPE.REVIVAL:
                    mRewardType = REWARD_TYPE.REVIVAL;
                    Revival();
                    break;
                case REWARD_TYPE.RELAY:
                    mRewardType = REWARD_TYPE.RELAY;
                    Relay();
                    break;
            }
        }
    }

    /// <summary>
    /// Draws one entry at random from arrType, then redraws or downgrades it to something that can
    /// actually be granted. It also sets the give type for the final result.
    /// </summary>
    REWARD_TYPE WhichItem(REWARD_TYPE[] arrType)
    {
        // Fewer than 10 coins in this round returns EMPTY at once and skips HowToGive, so the give
        // type keeps its earlier value.
        if (Singleton<GameData>.Instance.nCoin < 10)
        {
            return REWARD_TYPE.EMPTY;
        }

        // The int overload of Random.Range excludes its upper bound, so every index from 0 to
        // Length-1 can come up. In the ten-entry table MULTIPLY therefore has 5 chances in 10.
        REWARD_TYPE RandomItem = arrType[Random.Range(0, arrType.Length)];
        if(RandomItem == REWARD_TYPE.RELAY)
        {
            // RELAY is redrawn from the full table when no relay character is listed. The nested
            // call has already run HowToGive for its own result.
            if(RelaySystem.mRelayCharacterID.Count <= 0)
            {
                RandomItem = WhichItem(mRewardItemType);
            }
        }

        if (RandomItem == REWARD_TYPE.REVIVAL)
        {
            // REVIVAL is redrawn while the user still holds a revival item, so this bonus is only
            // kept for users holding none.
            if (Singleton<UserData>.Instance.nRevivalItem > 0)
            {
                RandomItem = WhichItem(mRewardItemType);
            }
        }

        // Without network reach, MULTIPLY becomes EMPTY. This check runs after the redraws, so it
        // also applies to the result they return.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            if (RandomItem == REWARD_TYPE.MULTIPLY)
            {
                RandomItem = REWARD_TYPE.EMPTY;
                Debug.Log("인터넷 연결 안됨");
            }
        }

        // This runs after any nested call, so the last HowToGive call matches the value that is
        // finally returned.
        HowToGive(RandomItem);
        return RandomItem;
    }

    /// <summary>
    /// With the high ad-removal every bonus is free. Otherwise MULTIPLY needs an ad only when a
    /// video can be shown, and REVIVAL and RELAY are free. EMPTY and NON leave the field unchanged.
    /// </summary>
    void HowToGive(REWARD_TYPE type)
    {
        if (Singleton<UserData>.Instance.g_UserDataInfo.bHighRemoveAds)
        {
            mBounsGiveType = REWARD_BOUNS_GIVE_TYPE.FREE;
            return;
        }

        if (type == REWARD_TYPE.MULTIPLY)
        {
            if (Singleton<UnityAdsManaager>.Instance.IsShowVideo())
            {
                mBounsGiveType = REWARD_BOUNS_GIVE_TYPE.ADS;
            }
            else
            {
                mBounsGiveType = REWARD_BOUNS_GIVE_TYPE.FREE;
            }
        }
        else if (type == REWARD_TYPE.REVIVAL)
        {
            mBounsGiveType = REWARD_BOUNS_GIVE_TYPE.FREE;
        }
        else if (type == REWARD_TYPE.RELAY)
        {
            mBounsGiveType = REWARD_BOUNS_GIVE_TYPE.FREE;
        }
    }

    //곱하기, 부활 (배열의 개수를 정의)
    void SetProbability(int perMultiply, int perQuestion, int perRevival)
    {
        // Entries are REWARD_TYPE values, which GetRandomRewardType casts back. For example,
        // SetProbability(3, x, 1) builds three MULTIPLY and one REVIVAL, a 3/4 chance of multiply.
        // perQuestion adds no entries.
        arrPercent.Clear();

        for (int i = 0; i < perMultiply; i++)
        {
            arrPercent.Add((int)REWARD_TYPE.MULTIPLY);
        }

        for (int i = 0; i < perRevival; i++)
        {
            arrPercent.Add((int)REWARD_TYPE.REVIVAL);
        }
    }

    //확률 배열을 통해 랜덤으로 보상 타입을 호출하는 로그
    REWARD_TYPE GetRandomRewardType()
    {
        // On an empty list, Random.Range(0, 0) gives 0 and reading arrPercent[0] throws, so
        // SetProbability must fill the list first.
        int Index = Random.Range(0, arrPercent.Count);
        int number = arrPercent[Index];

        return (REWARD_TYPE)number;
    }

    //꽝일 경우
    void EmptyProcs()
    {
        Debug.Log("꽝!!!!! 꽝!!!!! 꽝!!!!!꽝!!!!!꽝!!!!!꽝!!!!!꽝!!!!! ");
    }

    //곱하기일 경우
    void MultiplyProcs(bool rendom)
    {
        if(rendom)
        {
            // MAX_LV_2 + 1 is passed because the int overload excludes its upper bound; this gives
            // 2, 3 or 4 with equal odds.
            mMultiply = Random.Range((int)MULTIPLE_COUNT.MULTIPLE_COUNT_MIN, (int)MULTIPLE_COUNT.MULTIPLE_COUNT_MAX_LV_2 + 1);
        }
        else
        {
            mMultiply = (int)MULTIPLE_COUNT.MULTIPLE_COUNT_MIN;
        }
        
        Debug.Log("곱하기 보상 : " + mMultiply);
    }

     //물음표일 경우
    void QuestionProcs()
    {
        // Best scores of 400 or less pass 200 exp with 100 or 300 coins. Higher scores pass 300
        // exp with 400 or 600 coins.
        if (nBestScroe <= (int)QUESTION_COUNT.QUESTION_STANDARD_COUNT)
        {
            // A user who already holds a revival item gets true, which removes the revival option
            // from QuestionReward's draw.
            if (Singleton<UserData>.Instance.nRevivalItem > 0)
            {
                QuestionReward(true, (int)QUESTION_COUNT.QUESTION_REWARD_MIN_EXP_SET_1, (int)QUESTION_COUNT.QUESTION_REWARD_MIN_COIN_SET_1, (int)QUESTION_COUNT.QUESTION_REWARD_MIN_COIN_SET_2);
                Debug.Log("물음표 보상(400미만, 쿠폰 O : " + mRewardExp + "(exp) / " + mRewardCoin + "(coin) / " + mRewardReival + "(revival)");
            }
            else
            {
                QuestionReward(false, (int)QUESTION_COUNT.QUESTION_REWARD_MIN_EXP_SET_1, (int)QUESTION_COUNT.QUESTION_REWARD_MIN_COIN_SET_1, (int)QUESTION_COUNT.QUESTION_REWARD_MIN_COIN_SET_2);
                Debug.Log("물음표 보상(400미만, 쿠폰 X : " + mRewardExp + "(exp) / " + mRewardCoin + "(coin) / " + mRewardReival + "(revival)");
            }
        }
        else
        {
            if (Singleton<UserData>.Instance.nRevivalItem > 0)
            {
                QuestionReward(true, (int)QUESTION_COUNT.QUESTION_REWARD_MIN_COIN_SET_2, (int)QUESTION_COUNT.QUESTION_REWARD_MAX_COIN_SET_1, (int)QUESTION_COUNT.QUESTION_REWARD_MAX_COIN_SET_2);
                Debug.Log("물음표 보상(400이상, 쿠폰 O : " + mRewardExp + "(exp) / " + mRewardCoin + "(coin) / " + mRewardReival + "(revival)");
            }
            else
            {
                QuestionReward(false, (int)QUESTION_COUNT.QUESTION_REWARD_MIN_COIN_SET_2, (int)QUESTION_COUNT.QUESTION_REWARD_MAX_COIN_SET_1, (int)QUESTION_COUNT.QUESTION_REWARD_MAX_COIN_SET_2);
                Debug.Log("물음표 보상(400이상, 쿠폰 X : " + mRewardExp + "(exp) / " + mRewardCoin + "(coin) / " + mRewardReival + "(revival)");
            }
        }
    }

    /// <summary>
    /// nSel 0 sets exp and minCoin (SET_A), 1 sets only maxCoin (SET_B), and 2 grants one revival
    /// (SET_C). With bRevival true, Random.Range(0, 2) yields only 0 or 1, so SET_C cannot come up.
    /// </summary>
    void QuestionReward(bool bRevival, int exp, int minCoin, int maxCoin)
    {
        int nSel = 0;
        if (bRevival)
        {
            nSel = Random.Range(0, 2);
        }
        else
        {
            nSel = Random.Range(0, 3);
        }

        switch (nSel)
        {
            case 0:
                Debug.Log("보상1");
                mRewardExp = exp;
                mRewardCoin = minCoin;
                mQuestionType = REWARD_QUESTION_TYPE.SET_A;
                break;
            case 1:
                Debug.Log("보상2");
                mRewardCoin = maxCoin;
                mQuestionType = REWARD_QUESTION_TYPE.SET_B;
                break;
            case 2:
                Debug.Log("보상3");
                mRewardReival = 1;
                mQuestionType = REWARD_QUESTION_TYPE.SET_C;
                break;
        }
    }


    /// <summary>
    /// Sets a count of one, which GetRewardItem later assigns to the user's revival items instead
    /// of adding to them.
    /// </summary>
    void Revival()
    {
        mRewardReival = 1;
        Debug.Log("부활 보상 : " + mRewardReival);
    }

    /// <summary>
    /// Like Revival, sets a count of one that GetRewardItem assigns to the user's relay items.
    /// </summary>
    void Relay()
    {
        mRewardRelay = 1;
        Debug.Log("계주 보상 !!!");
    }

    /// <summary>
    /// Leaves mBounsGiveType and nBestScroe as they are.
    /// </summary>
    void ResetReward()
    {
        mRewardExp = 0;
        mRewardCoin = 0;
        mRewardReival = 0;
        mRewardRelay = 0;
        mMultiply = 1;
        mRewardType = REWARD_TYPE.NON;
        mQuestionType = REWARD_QUESTION_TYPE.NON;
    }

    /// <summary>
    /// Plays the video only when the ads singleton reports one can be shown; otherwise it does
    /// nothing.
    /// </summary>
    public void ShowVideo()
    {
        if (Singleton<UnityAdsManaager>.Instance.IsShowVideo())
        {
            Singleton<UnityAdsManaager>.Instance.ShowMovie();
        }
    }

    /// <summary>
    /// Grants the drawn bonus, hides the bonus panel parts and saves item counts and user data.
    /// bRewardComplite is false while this runs and true once the grant is done.
    /// </summary>
    public void GetRewardItem()
    {
        bRewardComplite = false;
        
        if (!Singleton<GameData>.Instance.bSoundOff)
        {
            GameObject.Find("GameMgr").GetComponent<AudioSource>().PlayOneShot(Singleton<SoundData>.Instance.PopupSound);
        }
        Singleton<MyUIManager>.Instance.AdsMovieUI.AdsMoviePanle.SetActive(false);
        Singleton<MyUIManager>.Instance.AdsMovieUI.BonusCoinNumber.transform.parent.gameObject.SetActive(false);
        Singleton<MyUIManager>.Instance.SetBounusExpUI(false);
        Singleton<MyUIManager>.Instance.AdsMovieUI.BonusRevivalSpr.gameObject.SetActive(false);
        
        // EMPTY and NON have no case here, so for them the method only hides the panel and saves.
        switch (mRewardType)
        {
            case REWARD_TYPE.MULTIPLY:
                // Adds this round's coins times the multiplier, so 30 coins at x3 adds 90. The
                // label shows the new total truncated to an int.
                float coin = Singleton<GameData>.Instance.nCoin * Singleton<RewardManager>.Instance.GetRewardMultiply();
                Singleton<UserData>.Instance.g_UserDataInfo.nCoinCount += coin;
                Singleton<MyUIManager>.Instance.GameOverScoreBoards.UserTotalCoinNumber.text = ((int)Singleton<UserData>.Instance.g_UserDataInfo.nCoinCount).ToString();
                break;
            case REWARD_TYPE.REVIVAL:
                // Assigns the drawn count rather than adding to it, so the stored count becomes
                // exactly that value.
                Singleton<UserData>.Instance.nRevivalItem = Singleton<RewardManager>.Instance.GetRewardReival();
                break;
            case REWARD_TYPE.RELAY:
                Singleton<UserData>.Instance.nRelayItem = Singleton<RewardManager>.Instance.GetRewardRelay();

                break;
        }

        bRewardComplite = true;
        // ES2 saves under these keys on every call, including for EMPTY.
        ES2.Save<int>(Singleton<UserData>.Instance.nRevivalItem, "RevivalItem");
        ES2.Save<int>(Singleton<UserData>.Instance.nRelayItem, "RelayItem");
        ES2.Save<UserDataInfo>(Singleton<UserData>.Instance.g_UserDataInfo, "UserDataInfo");
        ES2.Save<GameData.CHAR_ID, UserCharacterInfo>(Singleton<UserData>.Instance.g_UserCharacterInfo, "UserCharacterInfo");


    }

    /// <summary>
    /// Sets the low ad-removal flag, hides the banner through AdMob, which Init must have set, and
    /// saves user data through BaseRemoveAds.
    /// </summary>
    public void LowRemoveAds()
    {
        Singleton<UserData>.Instance.g_UserDataInfo.bLowRemovAds = true;
        AdMob.HideBannerViewAD();
        Singleton<MyUIManager>.Instance.HideRemoveAdsLow();
        BaseRemoveAds();
    }

    /// <summary>
    /// Beyond the low path, this offers the HERO character if it is not yet acquired and swaps the
    /// video bonus button for the free one, since HowToGive now always gives FREE.
    /// </summary>
    public void HighRemoveAds()
    {
     
        Singleton<UserData>.Instance.g_UserDataInfo.bHighRemoveAds = true;
        AdMob.HideBannerViewAD();
        Singleton<MyUIManager>.Instance.HideRemoveHigh();
        BaseRemoveAds();
        if (Singleton<UserData>.Instance.g_UserCharacterInfo[GameData.CHAR_ID.HERO].bAcquire == false)
        {
            GameData.CHAR_ID tempID = GameData.CHAR_ID.HERO;
            Singleton<MyUIManager>.Instance.ShowTakeCharacterPopup(tempID);
        }

        Singleton<MyUIManager>.Instance.AdsMovieUI.VideBouns.SetActive(false);
        Singleton<MyUIManager>.Instance.AdsMovieUI.FreeBouns.SetActive(true);

        // Character info is saved here because BaseRemoveAds saves only UserDataInfo.
        ES2.Save<GameData.CHAR_ID, UserCharacterInfo>(Singleton<UserData>.Instance.g_UserCharacterInfo, "UserCharacterInfo");
    }

    /// <summary>
    /// Shared tail of both purchases: plays a sound unless muted, saves user data with the flag the
    /// caller set, and closes the remove-ads panel.
    /// </summary>
    void BaseRemoveAds()
    {
        if (!Singleton<GameData>.Instance.bSoundOff)
        {
            GameObject.Find("GameMgr").GetComponent<AudioSource>().PlayOneShot(Singleton<SoundData>.Instance.PopupSound);
        }
        ES2.Save<UserDataInfo>(Singleton<UserData>.Instance.g_UserDataInfo, "UserDataInfo");
        Singleton<MyUIManager>.Instance.AdsMovieUI.RemoveAdsPanel.SetActive(false);
    }
}
