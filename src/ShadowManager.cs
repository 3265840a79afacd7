/*
 * Moves a ghost runner along the bridge at a pace replayed from a target score and time, so the
 * player races against it. FrameExtraction turns a score and a time into evenly spaced step times.
 * While the game runs, Update moves the ghost one bridge tile each time the clock passes the next
 * step time and plays the end animation once the steps run out. ShadowRecordProc takes each run's
 * result and replaces the target when it is beaten, or after five runs that did not beat it, with
 * the best of those. ShaodwActionReset rewinds clock, index and position for a new run.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShadowManager : Singleton<ShadowManager> 
{
	// Use this for initialization
	void Start () 
    {
        isRunAnimation = true;
        sprAnimator = GetComponent<tk2dSpriteAnimator>();
        sprAnimator.Play(Singleton<GameData>.Instance.g_mapCharacterInfo[Singleton<GameData>.Instance.SelectCharacter].aniIdle);
        SetPos(BridgeSystemScript.GetPos(GameDefines.nStartBridgeIndex));
        // Initial target: 100 steps over 20 seconds, which is one step every 0.2 s.
        currentDestinationScore = 100;
        currentArrivalTime = 20.0f;
        FrameExtraction(currentDestinationScore, currentArrivalTime);
	}

    void Update()
    {
        if( Singleton<GameData>.Instance.bGameStart )
        {
            // The clock counts only while bGameStart is set, and ShaodwActionReset sets it back to
            // zero.
            fCurrentTime += Time.deltaTime;
            
            if( isRunAnimation )
            {
                if (mShaodwAction.Count > nActionIndex )
                {
                    // At most one step is taken per frame. If several step times pass in a single
                    // frame, the ghost falls behind and catches up over later frames.
                    if (fCurrentTime >= mShaodwAction[nActionIndex].fTime)
                    {
                        RunShadowCharacter();
                        nActionIndex++;
                    }
                }
                else
                {
                    // EndShadowCharacter clears isRunAnimation, so this runs only once per run.
                    EndShadowCharacter();
                }
            }
        }     
    }

    public void ShadowRecordProc(int destScore, float arrivalTime)
    {
        // Only a strictly higher score replaces the target. Doing so also discards the stored
        // runs, so the count toward five starts over.
        if( destScore > currentDestinationScore )
        {
            Debug.Log("쉐도우 캐릭터 이김 : " + destScore + " / " + arrivalTime);
            currentDestinationScore = destScore;
            currentArrivalTime = arrivalTime;
            FrameExtraction(currentDestinationScore, currentArrivalTime);

            UserScoreRecordReset();
        }
        else
        {
            // Stores the run only while fewer than recordMax (5) runs are kept.
            if( recordMax > mUserScoreRecord.Count )
            {
                addUserScoreRecord(destScore, arrivalTime);
                Debug.Log("기록 저장 : " + mUserScoreRecord.Count);
            }

            //기록이 내 기록보다 적을경우 
            if( mUserScoreRecord.Count >= recordMax )
            {
                //혹시 몰라서 조회만 하게 하였다.
                UserScoreRecord tempUserRecord = bestScoreRecoard();
                // The best stored run is never higher than the current target, so after five runs
                // that did not beat it the ghost keeps the same pace or slows down.
                currentDestinationScore = tempUserRecord.DestinationScore;
                currentArrivalTime = tempUserRecord.ArrivalTime;
                Debug.Log("저장된 기록중 최고기록 : " + currentDestinationScore + " /  " + currentArrivalTime);
                FrameExtraction(currentDestinationScore, currentArrivalTime);
                UserScoreRecordReset();
            }
            else
            {
                Debug.Log("현재 기록 그대로 진행 : " + currentDestinationScore + " /  " + currentArrivalTime);
            }
        }
    }
    
    /// <summary>
    /// Splits arrivalTime into destScore equal intervals and queues one step per point of score.
    /// The first step comes after two intervals: for 100 and 20 s the interval is 0.2 and the times
    /// run 0.4, 0.6 ... 20.2. A destScore of 0 leaves the list empty, so the ghost stops at once.
    /// </summary>
    void FrameExtraction(int destScore, float arrivalTime)
    {   
        mShaodwAction.Clear();

        float timeProgress = arrivalTime / destScore;
        float time = timeProgress;

        for (int i = 0; i < destScore; i++)
        {
            time += timeProgress;
            addActionNode(time);
        }
    }

    void addUserScoreRecord(int destScore, float arrivalTime)
    {
        mUserScoreRecord.Add(new UserScoreRecord(destScore, arrivalTime));
    }

    /// <summary>
    /// The strict comparison keeps the earliest of equal scores, and arrival time plays no part.
    /// The method needs at least one record, which holds because it is only called once five are
    /// stored.
    /// </summary>
    UserScoreRecord bestScoreRecoard()
    {
        int bestIndex = 0;
  
        for( int i = 1; i < mUserScoreRecord.Count; ++i )
        {
            if (mUserScoreRecord[i].DestinationScore > mUserScoreRecord[bestIndex].DestinationScore)
            {
                bestIndex = i;
            }
        }
        
        return mUserScoreRecord[bestIndex];
    }

    void UserScoreRecordReset()
    {
        mUserScoreRecord.Clear();
    }

    void addActionNode(float time)
    {
        mShaodwAction.Add(new ShadowTimeNode(time));
    }

    /// <summary>
    /// Rewinds clock, step index, animation and position but keeps the queued step times, so the
    /// next run replays the same target.
    /// </summary>
    public void ShaodwActionReset()
    {
        fCurrentTime = 0.0f;
        nActionIndex = 0;
        isRunAnimation = true;
        sprAnimator.Play(Singleton<GameData>.Instance.g_mapCharacterInfo[Singleton<GameData>.Instance.SelectCharacter].aniIdle);
        transform.position = localPos;
        SetPos(BridgeSystemScript.GetPos(GameDefines.nStartBridgeIndex));
    }

    void SetPos(Vector3 vPos)
    {
        transform.position = vPos;    
    }

    void RunShadowCharacter()
    { 
        // Each step places the ghost 1.28 units further along x from the start tile, with y fixed
        // at 1.9. nActionIndex is raised only after this call, so step 0 lands one tile past the
        // start.
        SetPos(new Vector2(1.28f * ( GameDefines.nStartBridgeIndex + nActionIndex + 1), 1.9f));

        // Alternates between the left and right animations on each step.
        if (bLeftRight)
        {
            sprAnimator.Play(Singleton<GameData>.Instance.g_mapCharacterInfo[Singleton<GameData>.Instance.SelectCharacter].aniLeft);
            bLeftRight = false;
        }
        else
        {
            sprAnimator.Play(Singleton<GameData>.Instance.g_mapCharacterInfo[Singleton<GameData>.Instance.SelectCharacter].aniRight);
            bLeftRight = true;
        }
    }

    void EndShadowCharacter()
    {
        sprAnimator.Play(Singleton<GameData>.Instance.g_mapCharacterInfo[Singleton<GameData>.Instance.SelectCharacter].aniPhew);
        isRunAnimation = false;
    }

    /// <summary>
    /// One finished run, holding the score reached and the time taken. It is kept until the target
    /// changes.
    /// </summary>
    public struct UserScoreRecord
    {
        public int DestinationScore;
        public float ArrivalTime;

        public UserScoreRecord(int destScore, float arrivalTime)
        {
            DestinationScore = destScore;
            ArrivalTime = arrivalTime;
        }
    }

    int currentDestinationScore;
    float currentArrivalTime;
    List<UserScoreRecord> mUserScoreRecord = new List<UserScoreRecord>();

    /// <summary>
    /// Elapsed time at which the ghost takes one step.
    /// </summary>
    public struct ShadowTimeNode
    {
        public float fTime;

        public ShadowTimeNode(float time)
        {
            fTime = time;
        }
    }

    int recordMax = 5;
    List<ShadowTimeNode> mShaodwAction = new List<ShadowTimeNode>();
    bool isRunAnimation;
    bool bSaveAction = false;

    float fCurrentTime = 0.0f;
    int nActionIndex = 0;

    Vector3 localPos;
    tk2dSpriteAnimator sprAnimator;
    bool bLeftRight = false;    

    public BridgePlacementSystem BridgeSystemScript;
}
