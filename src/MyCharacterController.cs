/*
 * Moves the player character between positions, plays its walk, dash, idle, lock and failure
 * clips, and triggers level-based trail effects from a pool of six. PlayerWalk and PlayerDash are
 * the per-step entry points: each moves the character, and its bool argument picks between the
 * success path and the failure path. On failure, frame events in the failure clips reach
 * FaillEventTrigger, which either starts a downward tween or releases the touch lock. When that
 * drop tween completes, a bump sound plays and the game-over delay starts. Most of the behaviour
 * is driven by shared flags in the GameData and SkillManager singletons.
 */
using UnityEngine;

/// <summary>
/// 캐릭터 이동 처리 , 캐릭터 낙하[감속, 가속], 캐릭터 애니메이션
/// </summary>
public class MyCharacterController : MonoBehaviour {

    private tk2dSpriteAnimator sprAnimator;

    /// <summary>
    /// true 이며 우측으로 왔고, false 이면 좌측으로 왔다.
    /// </summary>
    private bool bLeftRight;

    /// <summary>
    /// Six effect instances are created once in Awake and reused in turn rather than spawned per
    /// step.
    /// </summary>
    private GameObject[] arrLvEffectObject;

    /// <summary>
    /// 캐릭터 이펙트 Object
    /// </summary>
    public GameObject LvEffectPrefab;
    /// <summary>
    /// Next pool slot to use; it wraps from 5 back to 0 and is reset to 0 by Reset.
    /// </summary>
    private int LvEffectIndex;

    /// <summary>
    /// 상어 Object
    /// </summary>
    public GameObject SharkObject;


    /// <summary>
    /// 캐릭터 원위치 시킬 BeginPosition
    /// </summary>
    private Vector3 localPos;

    /// <summary>
    /// 피버모드 UI Object
    /// </summary>
    public GameObject FeverText;

    /// <summary>
    /// GameManager 스크립트
    /// </summary>
    public GameManager GameMangerScript;

    /// <summary>
    /// 캐릭터 이펙트 스크립트
    /// </summary>
    private LvEffect[] lvEffect;

	private Transform trsThis;

    void Awake()
    {
		trsThis = transform;
        // Taken before anything moves the character, so Reset can return it to this starting
        // point.
        localPos = trsThis.localPosition;
        sprAnimator = GetComponent<tk2dSpriteAnimator>();
        bLeftRight = true;
        // Routes every frame event of every clip to FaillEventTrigger, so the failure clips can
        // drive the drop and the end of a failure.
        sprAnimator.AnimationEventTriggered = FaillEventTrigger;

        int nArrLvEffectObjectLength = 6;
        arrLvEffectObject = new GameObject[nArrLvEffectObjectLength];
        lvEffect = new LvEffect[nArrLvEffectObjectLength];
        for (int i = 0; i < arrLvEffectObject.Length; i++)
        {
            // LvEffectPrefab must be assigned and carry an LvEffect component; otherwise the
            // matching lvEffect slot is null.
            arrLvEffectObject[i] = Instantiate(LvEffectPrefab) as GameObject;
            lvEffect[i] = arrLvEffectObject[i].GetComponent<LvEffect>();
        }
    }

    public void Reset()
    {
        trsThis.position = localPos;
        sprAnimator.gameObject.transform.localScale = new Vector3(1f, 1f, 1f);

        // A character that has not been acquired shows its lock clip instead of idle.
        if (!Singleton<GameData>.Instance.g_mapCharacterInfo[Singleton<GameData>.Instance.SelectCharacter].bAcquire)
        {
            sprAnimator.Play(Singleton<GameData>.Instance.g_mapCharacterInfo[Singleton<GameData>.Instance.SelectCharacter].aniLock);
        }
        else
        {
            sprAnimator.Play(Singleton<GameData>.Instance.g_mapCharacterInfo[Singleton<GameData>.Instance.SelectCharacter].aniIdle);
        }
        Singleton<GameData>.Instance.bFeverMode = false;

        LvEffectIndex = 0;
    }

    // Use this for initialization
    void Start()
    {
        // Plays idle even for a character that is not acquired; the lock clip appears only after
        // Reset.
        sprAnimator.Play(Singleton<GameData>.Instance.g_mapCharacterInfo[Singleton<GameData>.Instance.SelectCharacter].aniIdle);
    }

    private void LvEffectEventTrigger(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frame)
    {
        if (clip.frames[frame].eventInfo == "EffectTrigger")
        {
            arrLvEffectObject[LvEffectIndex].SetActive(true);
            LvEffectIndex++;
            if (LvEffectIndex >= arrLvEffectObject.Length)
                LvEffectIndex = 0;
        }
    }

    /// <summary>
    /// 캐릭터에 따른 캐릭터 이펙트 시작
    /// </summary>
    /// <param name="strAni">지정된 애니매이션 이름</param>
    private void CharacterLvEffect(string strAni)
    {
        Vector3 vPos = trsThis.localPosition;
        if (strAni == "Effect_Walk")
        {
            vPos.x = vPos.x - 2.0f;
        }
        else
        {
            vPos.x = vPos.x - 2.0f;
        }

        // The effect starts 2 units to the left of the character's current local position.
        lvEffect[LvEffectIndex].Beginning(strAni, vPos);

        LvEffectIndex++;
        // Round-robin reuse: after slot 5 the next effect takes slot 0 again, which restarts the
        // oldest instance.
        if (LvEffectIndex >= arrLvEffectObject.Length) { LvEffectIndex = 0; }
    }

    private void FaillEventTrigger(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frame)
    {
        // Both failure markers make the same drop call, with a 0.5 s wait passed on to the
        // game-over delay.
        if (clip.frames[frame].eventInfo == "Fail_Opss") { CharacterDrop(0.5f); }
        else if (clip.frames[frame].eventInfo == "Fail_Miss") { CharacterDrop(0.5f); }
        else if (clip.frames[frame].eventInfo == "Fail_End")
        {
            // Releases the touch lock that the shielded failure branches in PlayerWalk and
            // PlayerDash set.
            Singleton<GameData>.Instance.bTouchStop = false;
            Singleton<SkillManager>.Instance.bShield = false;
            Singleton<SkillManager>.Instance.HideSkillItem();
        }
    }

    public void iTweenFever()
    {
        // Slides the fever text to a fixed local position over 3 s, starting after a 2 s delay.
        iTween.MoveTo(FeverText, iTween.Hash("position", new Vector3(-1125.0f, 46.89026f, 400.0f), "easeType", iTween.EaseType.linear,
                                                "time", 3.0f, "delay", 2.0f, "islocal", true, "oncomplete", "onTweenEnd", "oncompletetarget", gameObject));
    }

    public void SetPos(Vector2 vPos)
    {
        trsThis.position = vPos;
    }

    /// <summary>
    /// 캐릭터 이동 유무 확인
    /// </summary>
    /// <param name="vPos">유니티 월드 좌표 위치</param>
    /// <param name="active">true이면 실패 처리, false이면 이동 후 이펙트 처리</param>
    /// <returns>true이며 게임 진행, false이면 게임 종료</returns>
    public bool PlayerWalk(Vector2 vPos, bool active)
    {
        if (bLeftRight)
        {
            sprAnimator.Play(Singleton<GameData>.Instance.g_mapCharacterInfo[Singleton<GameData>.Instance.SelectCharacter].aniLeft);
            trsThis.position = vPos;
            bLeftRight = false;
        }
        else
        {
            sprAnimator.Play(Singleton<GameData>.Instance.g_mapCharacterInfo[Singleton<GameData>.Instance.SelectCharacter].aniRight);
            trsThis.position = vPos;
            bLeftRight = true;
        }

        // Failure path: the call returns false even in fever mode, but no failure clip plays then.
        // Without a shield, the character's own aniFildA clip plays. With a shield, input is
        // locked and a level-4+ costume clip or the basic hero clip plays instead.
        if (active)
        {
            if (!Singleton<GameData>.Instance.bFeverMode)
            {
                if (!Singleton<SkillManager>.Instance.bShield)
                {
                    sprAnimator.Play(Singleton<GameData>.Instance.g_mapCharacterInfo[Singleton<GameData>.Instance.SelectCharacter].aniFildA);
                }
                else
                {
                    Singleton<GameData>.Instance.bTouchStop = true;
                    if (Singleton<GameData>.Instance.nSelectCharacterLV >= 4)
                    {
                        sprAnimator.Play("Hero_Costume_Fail_A");
                    }
                    else
                    {
                        sprAnimator.Play("Hero_Fail_A");
                    }
                }
            }

            return false;
        }
        else
        {
            // Success path: the walk trail appears only when no booster is active and the
            // character level is at least 3.
            if (!Singleton<SkillManager>.Instance.bBooster)
            {
                if (Singleton<GameData>.Instance.nSelectCharacterLV >= 3)
                {
                    CharacterLvEffect("Effect_Walk");
                }
            }
            return true;
        }
    }

    /// <summary>
    /// 캐릭터 이동 유무 확인
    /// </summary>
    /// <param name="vPos">유니티 월드 좌표 위치</param>
    /// <param name="active">true이면 플레이어의 제스쳐가 일치하고, false이면 플레이어의 제스쳐가 다르다.</param>
    /// <returns>true이며 게임 진행, false이면 게임 종료</returns>
    public bool PlayerDash(Vector2 vPos, bool active)
    {
        // Stopping first makes the dash clip replay from frame 0 even if the same clip is already
        // playing.
        sprAnimator.StopAndResetFrame();

        sprAnimator.Play(Singleton<GameData>.Instance.g_mapCharacterInfo[Singleton<GameData>.Instance.SelectCharacter].GetDashAni);
        trsThis.position = vPos;

        // Here false means the failure path, the reverse of PlayerWalk's flag.
        if (active == false)//아이템(방바기)로 인한 경우
        {
            if (!Singleton<GameData>.Instance.bFeverMode)
            {
                if (!Singleton<SkillManager>.Instance.bShield)
                {
                    sprAnimator.Play(Singleton<GameData>.Instance.g_mapCharacterInfo[Singleton<GameData>.Instance.SelectCharacter].aniFildB);
                }
                else
                {
                    Singleton<GameData>.Instance.bTouchStop = true;
                    if (Singleton<GameData>.Instance.nSelectCharacterLV >= 4)
                    {
                        sprAnimator.Play("Hero_Costume_Fail_B");
                    }
                    else
                    {
                        sprAnimator.Play("Hero_Fail_B");
                    }
                }
            }

            return false;
        }
        else
        {
            if (!Singleton<SkillManager>.Instance.bBooster)
            {
                // Dash trails need only level 2, one level lower than walk trails.
                if (Singleton<GameData>.Instance.nSelectCharacterLV >= 2)
                {
                    CharacterLvEffect("Effect_Dash");
                }
            }

            return true;
        }
    }


    /// <summary>
    /// 캐릭터 애니매이션 변환
    /// </summary>
    /// <param name="aniName">변경하고 싶은 애니매이션 이름</param>
    public void SetCharacter(string aniName)
    {
        sprAnimator.Play(aniName);
    }


    /// <summary>
    /// 캐릭터 낙하
    /// </summary>
    public void CharacterDrop(float waitTime)
    {
        // Moves the character 10 units down over 0.25 s with easeInBack, after a 0.5 s delay.
        // waitTime is carried through as the completion parameter.
        iTween.MoveBy(gameObject,
                iTween.Hash("y", -10.0f, "easeType", iTween.EaseType.easeInBack, "time", 0.25f, "oncomplete",
                "onTweenDropEnd", "oncompleteparams", waitTime, "delay", 0.5f));
    }

    /// <summary>
    /// iTween reaches this method by name on completion, so it must stay public and take an object
    /// that holds a boxed float.
    /// </summary>
    public void onTweenDropEnd(object waitTime)
    {
        float time = (float)waitTime;
        if (!Singleton<GameData>.Instance.bSoundOff) { GameMangerScript.GetComponent<AudioSource>().PlayOneShot(Singleton<SoundData>.Instance.BumpSound); }
        // The coroutine runs on this component, so it depends on this object staying active until
        // the delay ends.
        StartCoroutine(GameMangerScript.IE_DelayGameOverScene(time));
    }

    public void Hide()
    {
        // Hides the sprite through alpha 0 rather than deactivating the object, so its tweens,
        // animator and coroutines keep running.
        GetComponent<tk2dSprite>().color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
    }

    public void Show()
    {
        GetComponent<tk2dSprite>().color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
    }
}
