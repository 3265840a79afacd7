/*
 * Applies the selected character's one skill for a run. InitCharacterSkill maps the character ID
 * to a Skill_ method, which records mSkill, sets the matching flag or level-scaled bonus and
 * writes the skill label, and then CheckPos places the skill icon. ResetSkill returns every bonus,
 * flag, counter and the skill gauge to the SKILL.Non state. RelayCharacterSkill chains ResetSkill
 * and InitCharacterSkill unless a booster is active. IE_TimeStop is a coroutine that holds
 * bTimeStop true for a given time and shows the stop UI meanwhile.
 */
using UnityEngine;
using System.Collections;

public class SkillManager : Singleton<SkillManager>
{
    public enum SKILL
    {
        Non,
        Fever100M,
        FeverTimeUp,
        CoinUp,
        FrinedsItem,
        OnceMoreItem,
        Bosster200,
        Bosster400,
        Shield,
        TimeStop,
        Invincible
    }

    /// <summary>
    /// Distance budget written by the two booster skills, zero for every other skill.
    /// </summary>
    public int nBoosterCount = 0;
    /// <summary>
    /// Level-scaled bonuses; each stays zero unless its own skill sets it.
    /// </summary>
    public float fAddFeverTime = 0;
    public float fAddTimeStop = 0;
    public float fAddCoinPercent = 0;

    public bool bBooster = false;
    public bool bTimeStop = false;
    public bool bRvival = false;
    public bool bShield = false;//쉴드
    public bool bFever100M = false;

    public SKILL mSkill = SKILL.Non;

    public int nMonsterCount;

    public SkillIcon mSkllUI;

    public GameObject uiSkillItem = null;
    public UILabel uiSkillText = null;
    /// <summary>
    /// Needs uiSkillItem and uiSkillText assigned; an ID with no case leaves mSkill and all bonuses
    /// unchanged, so a relay must reset first.
    /// </summary>
    public void InitCharacterSkill(GameData.CHAR_ID charID)
    {
        uiSkillItem.SetActive(true);
        switch (charID)
        {
            case GameData.CHAR_ID.GIRL:
                Skill_Fever100M();//피버모드 100M비율 상승
                break;
            case GameData.CHAR_ID.MAN:
                Skill_FeverTimeUp(GameData.CHAR_ID.MAN);//피버모드 지속시간 증가
                break;
            case GameData.CHAR_ID.NAVY:
                Skill_TimeStop(GameData.CHAR_ID.NAVY);//시간정지
                break;
            case GameData.CHAR_ID.FACE:
                Skill_CoinUp(GameData.CHAR_ID.FACE);//획득코인 상승
                break;
            case GameData.CHAR_ID.PANDA:
                Skill_FrinedsModeItem();//2명 같이 플레이
                break;
            case GameData.CHAR_ID.BIKINI:
                Skill_Booster200(GameData.CHAR_ID.BIKINI);//서핑 (200m)
                break;
            case GameData.CHAR_ID.HERO:
                Skill_Shield();//쉴드생성 
                break;
            case GameData.CHAR_ID.KUNGFU:
                Skill_OnceMoreItem();//부활
                break;
            case GameData.CHAR_ID.BRUCE:
                Skill_Booster400(GameData.CHAR_ID.BRUCE);//서핑 (400m)
                break;
        }

        CheckPos();
    }
    public void RelayCharacterSkill()
    {
        // Skipped while a booster runs, since ResetSkill would clear bBooster and nBoosterCount
        // mid-boost.
        if (!SkillManager.Instance.bBooster)
        {
            ResetSkill();
            InitCharacterSkill(GameData.Instance.SelectCharacter);
        }
    }
    public void ResetSkill()
    {
        // The relay item granted by the friends skill is taken back on reset unless RewardManager
        // reports the reward complete.
        if (mSkill == SKILL.FrinedsItem && !RewardManager.Instance.bRewardComplite)
            UserData.Instance.nRelayItem = 0;

        nBoosterCount = 0;
        fAddFeverTime = 0f;
        fAddTimeStop = 0f;
        fAddCoinPercent = 0f;

        bBooster = false;
        bTimeStop = false;
        bRvival = false;
        bShield = false;
        bFever100M = false;

        nMonsterCount = 0;
        // Empties the skill gauge so a new skill starts from zero fill.
        MyUIManager.Instance.InGameUI.SkillGugae.fillAmount = 0;
        mSkill = SKILL.Non;
    }

    /// <summary>
    /// 스킬 없음
    /// </summary>
    private void Skill_Non()
    {
        Debug.Log("스킬 없음");
        mSkill = SKILL.Non;
    }

    /// <summary>
    /// 스킬_피버모드 100M 비율 상승
    /// </summary>
    //-----------완료-------------
    private void Skill_Fever100M()
    {
        mSkill = SKILL.Fever100M;
        uiSkillText.text = "Fever 100M";
    }

    /// <summary>
    /// 스킬_피버시간 증가
    /// </summary>
    //-------------완료--------------
    private void Skill_FeverTimeUp(GameData.CHAR_ID charID)
    {
        Debug.Log("스킬_피버시간 증가");
        mSkill = SKILL.FeverTimeUp;

        int currentLv = GameData.Instance.g_mapCharacterInfo[charID].nDeshLv;
        // Grows 0.2 per level, so level 3 gives 0.6.
        fAddFeverTime = 0.2f * currentLv;
        uiSkillText.text = "Fever\nTime UP";
    }

    /// <summary>
    /// 스킬_돈 획득 증가
    /// </summary>
    //------------완료----------------
    private void Skill_CoinUp(GameData.CHAR_ID charID)
    {
        Debug.Log("스킬_돈 획득 증가");
        mSkill = SKILL.CoinUp;
        int currentLv = GameData.Instance.g_mapCharacterInfo[charID].nDeshLv;
        // Base 5% plus 5% per level, so level 1 gives 0.10 and level 3 gives 0.20.
        fAddCoinPercent = 0.05f + (currentLv * 0.05f);
        uiSkillText.text = "Money\nUp";
    }

    /// <summary>
    /// 스킬_프렌즈 모드 아이템
    /// </summary>
    //----------완료----------------
    private void Skill_FrinedsModeItem()
    {
        Debug.Log("스킬_프렌즈 모드 아이템");
        UserData.Instance.nRelayItem = 1;
        mSkill = SKILL.FrinedsItem;
        uiSkillText.text = "Frineds Mode";
    }

    /// <summary>
    /// 스킬_부활 아이템
    /// </summary>
    //----------완료----------------
    private void Skill_OnceMoreItem()
    {
        Debug.Log("스킬_부활 아이템");
        bRvival = true;
        mSkill = SKILL.OnceMoreItem;
        uiSkillText.text = "Revival";
    }

    /// <summary>
    /// 스킬_부스터 200m
    /// </summary>
    //-----------완료--------------
    void Skill_Booster200(GameData.CHAR_ID charID)
    {
        Debug.Log("스킬_부스터200");
        // The boost flag is raised only while the score is still zero, so a relay mid-run sets the
        // count without starting a boost.
        if (GameData.Instance.nScore == 0)
            bBooster = true;

        int currentLv = GameData.Instance.g_mapCharacterInfo[charID].nDeshLv;
        
        // 160 plus 40 per level, so level 2 gives 240.
        nBoosterCount = 160 + (currentLv * 40);
        mSkill = SKILL.Bosster200;
        uiSkillText.text = "Surfing";
    }

    /// <summary>
    /// 스킬_부스터 400m
    /// </summary>
    //-----------완료--------------
    void Skill_Booster400(GameData.CHAR_ID charID)
    {
        Debug.Log("스킬_부스터400");
        if (GameData.Instance.nScore == 0)
            bBooster = true;

        int currentLv = GameData.Instance.g_mapCharacterInfo[charID].nDeshLv;
        
        // 360 plus 40 per level, so level 2 gives 440.
        nBoosterCount = 360 + (currentLv * 40);
        mSkill = SKILL.Bosster400;
        uiSkillText.text = "Surfing";
    }

    /// <summary>
    /// 스킬_보호막 
    /// </summary>
    //--------완료--------------
    void Skill_Shield()
    {
        Debug.Log("스킬_보호막");
        bShield = true;
        mSkill = SKILL.Shield;
        uiSkillText.text = "Defense";
    }

    /// <summary>
    /// 스킬_타임스탑
    /// </summary>
    //-------------완료-------------
    void Skill_TimeStop(GameData.CHAR_ID charID)
    {
        Debug.Log("스킬_타임스탑");
        mSkill = SKILL.TimeStop;
        int currentLv = GameData.Instance.g_mapCharacterInfo[charID].nDeshLv;
        // 0.7 plus 0.3 per level, so level 1 gives 1.0 and level 2 gives 1.3.
        fAddTimeStop = 0.7f + (currentLv * 0.3f);
        uiSkillText.text = "Time Stop";
    }

    /// <summary>
    /// 스킬_무적
    /// </summary>
    //------------완료--------------
    private void Skill_Invincible()
    {
        Debug.Log("스킬_무적");
        mSkill = SKILL.Invincible;
    }

    /// <summary>
    /// Must be run with StartCoroutine; time is compared against Time.deltaTime summed once per
    /// fixed-update step.
    /// </summary>
    public IEnumerator IE_TimeStop(float time)
    {
        float currentTime = 0;
        bTimeStop = true;
        MyUIManager.Instance.InGameUI.StopText.SetActive(true);
        // Magenta gauge tint marks the stop; the exit branch resets it to white.
        MyUIManager.Instance.InGameUI.GuageBar.color = new Color(1f, 0f, 1f);
        Debug.Log("타임 스탑 발동 : " + time);
        while (true)
        {
            // Also ends early when the game stops, so the stop UI and flag are never left on after
            // a run ends.
            if (currentTime >= time || !GameData.Instance.bGameStart)
            {
                bTimeStop = false;
                MyUIManager.Instance.InGameUI.GuageBar.color = new Color(1f, 1f, 1f);
                MyUIManager.Instance.InGameUI.StopText.SetActive(false);
                // Clears the skill gauge as the stop ends.
                MyUIManager.Instance.InGameUI.SkillGugae.fillAmount = 0;
                break;
            }
            currentTime += Time.deltaTime;
            yield return new WaitForFixedUpdate();
        }
    }

    public void HideSkillItem()
    {
        uiSkillItem.SetActive(false);
    }
    /// <summary>
    /// Shifts the skill icon from x 172 to x 300 when the user holds any revival item, keeping the
    /// same y.
    /// </summary>
    void CheckPos()
    {
        if(UserData.Instance.nRevivalItem == 0)
            uiSkillItem.transform.localPosition = new Vector3(172, -105, 0);
        else
            uiSkillItem.transform.localPosition = new Vector3(300, -105, 0);

    }
}
