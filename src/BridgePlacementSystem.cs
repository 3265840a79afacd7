/*
 * Builds a pool of bridge objects once, then lays them left to right along a track and recycles
 * them in groups as play moves on. Each placed bridge takes the next x slot (count × 1.28) and is
 * shown plain or with its first two children active. Patterns are picked at random from a weighted
 * list, and every given number of bridges a coin is forced in. Callers address bridges by a
 * running index, which is mapped onto the three groups of 30 (index % 90). The Fever and Relay
 * methods then rewrite the children of bridges near a given index.
 */
using UnityEngine;
using System.Collections.Generic;

// 다리 배치

public class BridgePlacementSystem : MonoBehaviour
{
    /// <summary>
    /// One pool group. Awake clones Prefab Count times into Bridge, so Bridge is empty until Awake
    /// runs. Every method reads child 0 as carrying TweenPosition, tk2dSprite and
    /// tk2dSpriteAnimator, and reads child 1 as well; GetBridgePos also reads child 2.
    /// </summary>
    [System.Serializable]
    public class BunchBridgesObject
    {
        public GameObject Prefab;
        [SerializeField]
        public int Count;
        [HideInInspector]
        public GameObject[] Bridge;
    }

    /// <summary>
    /// Sorting order given to the next placed bridge's child-0 sprite. It runs from 15 up to 299
    /// and then wraps back to 15.
    /// </summary>
    int SortingOrder = 15;
    /// <summary>
    /// Running count of every bridge placed since the last Reset. It sets each bridge's x position
    /// and is what the coin check in SetBridge compares against.
    /// </summary>
    int BridgeCountTotalIndex;
    /// <summary>
    /// Group currently being filled. Write it through _EntriesIndex so that it wraps.
    /// </summary>
    int EntriesIndex;
    /// <summary>
    /// Next free slot in the current group. UpdateBridge sets it back to 0 once the group is full.
    /// </summary>
    int nCount;
    /// <summary>
    /// Value of BridgeCountTotalIndex at which the next coin bridge goes in. It starts at 15 and
    /// moves ahead by GameDefines.nDistanceCoin after each coin.
    /// </summary>
    int GuageCountTemp = 15;
    /// <summary>
    /// Horizontal spacing between bridges; bridge k sits at x = k × 1.28.
    /// </summary>
    float BridgeSize = 1.28f;

    /// <summary>
    /// Pattern pairs read by RanddomBrigeType as {shown count, plain count}. The plain bridges are
    /// placed first, then the shown ones. For example, {3, 1} gives one plain bridge followed by
    /// three with children active.
    /// </summary>
    int[] nBridgeType1 = { 1, 1 };
    int[] nBridgeType2 = { 2, 1 };
    int[] nBridgeType3 = { 3, 1 };
    int[] nBridgeType4 = { 4, 1 };
    int[] nBridgeType5 = { 5, 1 };
    int[] nBridgeType6 = { 6, 6 };
    int[] nBridgeType7 = { 7, 6 };
    int[] nBridgeType8 = { 8, 8 };

    /// <summary>
    /// This set puts exactly one shown bridge after 1 to 8 plain ones. nBridgeType9 holds the same
    /// values as nBridgeType1.
    /// </summary>
    int[] nBridgeType9  = { 1, 1 };
    int[] nBridgeType10 = { 1, 2 };
    int[] nBridgeType11 = { 1, 3 };
    int[] nBridgeType12 = { 1, 4 };
    int[] nBridgeType13 = { 1, 5 };
    int[] nBridgeType14 = { 1, 6 };
    int[] nBridgeType15 = { 1, 7 };
    int[] nBridgeType16 = { 1, 8 };

    /// <summary>
    /// Every index lookup below divides by 30 and takes the remainder of 90. That matches placement
    /// order only when there are three groups of 30 bridges each.
    /// </summary>
    public BunchBridgesObject[] BunchObjects;
    /// <summary>
    /// Filled in Awake. A pattern that appears more times in this list is proportionally more
    /// likely to be chosen.
    /// </summary>
    List<int[]> listBirgeType;

    /// <summary>
    /// How many bridges ahead of the index FeverStartObject fills. It is also the offset that
    /// FeverObjectAdd and FeverEndObject use.
    /// </summary>
    int nFeverStartObjectMax = 8;
    int nFeverEndObjectMax = 10;
    /// <summary>
    /// In the Fever methods, false plays "CoinRot" and true plays a random Mon_ animation.
    /// FeverEndObject flips it on each call.
    /// </summary>
    bool bSwitchObject = false;

    public int _EntriesIndex
    {
        get { return EntriesIndex; }

        set
        {
            // Any value of 3 or more wraps to 0, so UpdateBridge's ++ cycles through 0, 1, 2.
            // Negative values are stored as they are.
            EntriesIndex = value;
            if (EntriesIndex >= 3) EntriesIndex = 0;
        }
    }

    public void Reset()
    {
        // Puts the counters back to their initial values before placement runs again. The coin
        // gauge restarts at 15 and GameData's gauge index at 0.
        GuageCountTemp = 15;
        Singleton<GameData>.Instance.GuageIndex = 0;
        _EntriesIndex = 0;
        BridgeCountTotalIndex = 0;
        nCount = 0;
        SortingOrder = 15;

        // Stops and rewinds each bridge's tween and clears its offset and tint. Without this, a
        // bridge caught in the middle of a tween would be reused displaced or faded.
        for (int i = 0; i < BunchObjects.Length; i++)
        {
            for (int j = 0; j < BunchObjects[i].Bridge.Length; j++)
            {
                BunchObjects[i].Bridge[j].transform.GetChild(0).GetComponent<TweenPosition>().enabled = false;
                BunchObjects[i].Bridge[j].transform.GetChild(0).GetComponent<TweenPosition>().ResetToBeginning();
                BunchObjects[i].Bridge[j].transform.GetChild(0).transform.localPosition = Vector3.zero;
                BunchObjects[i].Bridge[j].transform.GetChild(0).GetComponent<tk2dSprite>().color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
            }
        }

        // Repeats the startup sequence from Start; see the trace there.
        StartBridgePlacement();
        UpdateBridge(); UpdateBridge(); UpdateBridge(); 
        BunchObjects[0].Bridge[GameDefines.nStartBridgeIndex].transform.GetChild(0).gameObject.SetActive(false);
        BunchObjects[0].Bridge[GameDefines.nStartBridgeIndex].transform.GetChild(1).gameObject.SetActive(false);
    }

    /// - 초기 다리 만들기
    void Awake()
    {
        // Pool creation: every clone starts inactive, carries the prefab's name and is parented
        // here. Any Rigidbody velocity is zeroed.
        for (int i = 0; i < BunchObjects.Length; i++)
        {
            BunchBridgesObject boneBunch = BunchObjects[i];
            boneBunch.Bridge = new GameObject[boneBunch.Count];

            for (int j = 0; j < boneBunch.Count; j++)
            {
                GameObject newBone = Instantiate(boneBunch.Prefab) as GameObject;
                newBone.name = boneBunch.Prefab.name;
                newBone.SetActive(false);
                newBone.transform.parent = transform;
                if (newBone.GetComponent<Rigidbody>() != null)
                    newBone.GetComponent<Rigidbody>().velocity = Vector3.zero;

                BunchObjects[i].Bridge[j] = newBone;
            }
        }


        // Builds the weighted list that RanddomBrigeType draws from uniformly. Repeated entries
        // are how the weighting works, so changing how often a pattern appears here changes its
        // odds.
        InitBrigeType
        (
            nBridgeType1,
            nBridgeType1,
            nBridgeType1,
            nBridgeType1,
            nBridgeType1,
            nBridgeType1,
            nBridgeType1,
            nBridgeType1,
            nBridgeType1,
            nBridgeType1,
            nBridgeType1,
            nBridgeType1,
            nBridgeType1,
            nBridgeType1,
            nBridgeType1,
            nBridgeType1,
            nBridgeType1,
            nBridgeType1,
            nBridgeType1,
            nBridgeType1,
            nBridgeType1,
            nBridgeType1,
            nBridgeType1,
            nBridgeType1,
            nBridgeType1,
            nBridgeType1,
            nBridgeType1,
            nBridgeType1,
            nBridgeType1,
            nBridgeType1,
            nBridgeType1,
            nBridgeType1,
            nBridgeType2,
            nBridgeType2,
            nBridgeType2,
            nBridgeType2,
            nBridgeType2,
            nBridgeType2,
            nBridgeType2,
            nBridgeType2,
            nBridgeType2,
            nBridgeType2,
            nBridgeType2,
            nBridgeType2,
            nBridgeType2,
            nBridgeType2,
            nBridgeType2,
            nBridgeType2,
            nBridgeType2,
            nBridgeType2,
            nBridgeType2,
            nBridgeType2,
            nBridgeType2,
            nBridgeType2,
            nBridgeType2,
            nBridgeType2,
            nBridgeType3, 
            nBridgeType3, 
            nBridgeType3, 
            nBridgeType3, 
            nBridgeType3, 
            nBridgeType3, 
            nBridgeType3, 
            nBridgeType3, 
            nBridgeType4,
            nBridgeType4,
            nBridgeType4,
            nBridgeType4,
            nBridgeType4,
            nBridgeType4,
            nBridgeType5,
            nBridgeType5,
            nBridgeType5,
            nBridgeType5,
            nBridgeType5,
            nBridgeType5,
            nBridgeType6, 
            nBridgeType6,
            nBridgeType6,
            nBridgeType6,
            nBridgeType6,
            nBridgeType6,
            nBridgeType7, 
            nBridgeType7, 
            nBridgeType7, 
            nBridgeType7, 
            nBridgeType8, 
            nBridgeType8, 
            nBridgeType8, 
            nBridgeType8,
            nBridgeType9,
            nBridgeType9,
            nBridgeType9,
            nBridgeType9,
            nBridgeType9,
            nBridgeType9,
            nBridgeType9,
            nBridgeType9,
            nBridgeType9,
            nBridgeType9,
            nBridgeType9,
            nBridgeType9,
            nBridgeType9,
            nBridgeType9,
            nBridgeType9,
            nBridgeType9,  
            nBridgeType10,
            nBridgeType10,
            nBridgeType10,
            nBridgeType10,
            nBridgeType10,
            nBridgeType10,
            nBridgeType10,
            nBridgeType10,
            nBridgeType10,
            nBridgeType10,
            nBridgeType10,
            nBridgeType10,
            nBridgeType10,
            nBridgeType10,
            nBridgeType10,
            nBridgeType10,
            nBridgeType10,
            nBridgeType10,
            nBridgeType10,
            nBridgeType10,
            nBridgeType10,
            nBridgeType10,
            nBridgeType10,
            nBridgeType10,
            nBridgeType11,
            nBridgeType11,
            nBridgeType11,
            nBridgeType11,
            nBridgeType11,
            nBridgeType11,
            nBridgeType11,
            nBridgeType11,
            nBridgeType12,
            nBridgeType12,
            nBridgeType12,
            nBridgeType12,
            nBridgeType12,
            nBridgeType12,
            nBridgeType13,
            nBridgeType13,
            nBridgeType13,
            nBridgeType13,
            nBridgeType13,
            nBridgeType13,
            nBridgeType14,
            nBridgeType14,
            nBridgeType14,
            nBridgeType14,
            nBridgeType15,
            nBridgeType15,
            nBridgeType15,
            nBridgeType15,
            nBridgeType16,
            nBridgeType16
        );
    }

    /// - 초기 다리 만들기
    void Start()
    {
        // Startup trace. The fixed opening fills slots 0–25 of group 0. The first UpdateBridge
        // fills slots 26–29 and moves to group 1, and the next two fill groups 1 and 2.
        // _EntriesIndex ends back at 0, with bridges 0–89 placed from x 0 to 89 × 1.28.
        StartBridgePlacement();

        UpdateBridge(); UpdateBridge(); UpdateBridge(); 
        // Hides both children of the starting bridge so the starting spot is always plain, even if
        // it drew a coin or Mon.
        BunchObjects[0].Bridge[GameDefines.nStartBridgeIndex].transform.GetChild(0).gameObject.SetActive(false);
        BunchObjects[0].Bridge[GameDefines.nStartBridgeIndex].transform.GetChild(1).gameObject.SetActive(false);
    }

    public Vector3 GetPos(int index)
    {
        // Maps a running bridge index to its pooled object. For example, 95 → 5 → group 0, slot 5,
        // and 47 → group 1, slot 17. A negative index gives a negative slot and fails.
        int _OrdinalIndex = index % 90;
        int _GroupIndex = _OrdinalIndex / 30;
        int _Count = _OrdinalIndex % 30;

        return BunchObjects[_GroupIndex].Bridge[_Count].transform.position;
    }

    public BrigeInfo GetBridgePos(int index)
    {
        BrigeInfo tReturn;
        // Uses the same mapping as GetPos. It returns the position, whether child 0 is active, and
        // children 0, 1 and 2. It also prepares child 0's tween.
        int _OrdinalIndex = index % 90;
        int _GroupIndex = _OrdinalIndex / 30;
        int _Count = _OrdinalIndex % 30;

        tReturn.vPos = BunchObjects[_GroupIndex].Bridge[_Count].transform.position;

        // Integer Random.Range excludes its upper bound, so the tween's x target is 8 to 16.
        int nRotate = Random.Range(8, 17);
        tReturn.ative = BunchObjects[_GroupIndex].Bridge[_Count].transform.GetChild(0).gameObject.activeSelf;
        tReturn.goWall = BunchObjects[_GroupIndex].Bridge[_Count].transform.GetChild(0).gameObject;
        tReturn.goTargetSpr = BunchObjects[_GroupIndex].Bridge[_Count].transform.GetChild(1).gameObject;
        tReturn.goEffect = BunchObjects[_GroupIndex].Bridge[_Count].transform.GetChild(2).gameObject;


        // Only sets the tween's target and duration. The tween is not enabled here, so nothing
        // moves until the caller starts it.
        BunchObjects[_GroupIndex].Bridge[_Count].transform.GetChild(0).GetComponent<TweenPosition>().to = new Vector3(nRotate, 8.0f, 2.0f);
        BunchObjects[_GroupIndex].Bridge[_Count].transform.GetChild(0).GetComponent<TweenPosition>().duration = 0.5f;

        tReturn.bGuage = false;

        // A coin bridge gets a faster tween to a fixed target, and bGuage tells the caller it was
        // a coin.
        if (BunchObjects[_GroupIndex].Bridge[_Count].transform.GetChild(0).GetComponent<tk2dSpriteAnimator>().IsPlaying("CoinRot") == true)
        {
            BunchObjects[_GroupIndex].Bridge[_Count].transform.GetChild(0).GetComponent<TweenPosition>().to = new Vector3(6.8f, 6.0f, 0.0f);
            BunchObjects[_GroupIndex].Bridge[_Count].transform.GetChild(0).GetComponent<TweenPosition>().duration = 0.2f;
            tReturn.bGuage = true;
        }

        return tReturn;
    }

    void StartBridgePlacement()
    {
        // Places the fixed opening pattern (code 100) only when the current group still has free
        // slots.
        if (nCount < BunchObjects[_EntriesIndex].Count) BridgePlacementType(100);
    }

    public void BridgeAllFalse()
    {
        // Hides both children of every bridge and clears their offset and tint. The active state
        // of the bridge roots is left as it is.
        for (int i = 0; i < BunchObjects.Length; i++)
        {
            for (int j = 0; j < BunchObjects[i].Bridge.Length; j++)
            {
                BunchObjects[i].Bridge[j].transform.GetChild(0).GetComponent<tk2dSprite>().color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
                BunchObjects[i].Bridge[j].transform.GetChild(0).transform.localPosition = Vector3.zero;
                BunchObjects[i].Bridge[j].transform.GetChild(0).gameObject.SetActive(false);
                BunchObjects[i].Bridge[j].transform.GetChild(1).gameObject.SetActive(false);
            }
        }
    }

    public void FeverBridgePlacement(int index)
    {
        // Enables every bridge root and child 0, hides every child 1 and disables every tween.
        for (int i = 0; i < BunchObjects.Length; i++)
        {
            for (int j = 0; j < BunchObjects[i].Bridge.Length; j++)
            {
                BunchObjects[i].Bridge[j].transform.GetChild(1).gameObject.SetActive(false);
                // A bridge whose child 0 is playing "Time_Guage" is switched to "Mon_C".
                if (BunchObjects[i].Bridge[j].transform.GetChild(0).GetComponent<tk2dSpriteAnimator>().IsPlaying("Time_Guage"))
                {
                    BunchObjects[i].Bridge[j].transform.GetChild(0).GetComponent<tk2dSpriteAnimator>().Play("Mon_C");
                    BunchObjects[i].Bridge[j].SetActive(true);
                    BunchObjects[i].Bridge[j].transform.GetChild(0).gameObject.SetActive(true);
                }
                else
                {
                    BunchObjects[i].Bridge[j].SetActive(true);
                    BunchObjects[i].Bridge[j].transform.GetChild(0).gameObject.SetActive(true);
                }
                BunchObjects[i].Bridge[j].transform.GetChild(0).GetComponent<TweenPosition>().enabled = false;
            }
        }
        // Hides child 0 for index and the three bridges before it. C#'s % keeps the sign, so an
        // index below 3 yields a negative slot here.
        for (int i = 0; i < 4; i++)
        {
            int _OrdinalIndex = (index - i) % 90;
            int _GroupIndex = _OrdinalIndex / 30;
            int _Count = _OrdinalIndex % 30;
            BunchObjects[_GroupIndex].Bridge[_Count].transform.GetChild(0).gameObject.SetActive(false);
        }
    }

    public void FeverBridgePlacementEnd(int index)
    {
        int nBossCount = 0;

        // Rebuilds the whole track for the end of fever. Every root is enabled and each bridge's
        // children are shown or hidden at random.
        for (int i = 0; i < BunchObjects.Length; i++)
        {
            for (int j = 0; j < BunchObjects[i].Bridge.Length; j++)
            {
                BunchObjects[i].Bridge[j].transform.GetChild(1).gameObject.SetActive(false);
                BunchObjects[i].Bridge[j].transform.GetChild(0).transform.localPosition = Vector3.zero;
                BunchObjects[i].Bridge[j].transform.GetChild(0).GetComponent<tk2dSprite>().color = new Color(1.0f, 1.0f, 1.0f, 1.0f);

                // Random.Range(0, 3) returns 0, 1 or 2, so each bridge has a one-in-three chance
                // of its children being shown.
                nBossCount = Random.Range(0, 3);
                if (nBossCount == 0)
                {
                    BunchObjects[i].Bridge[j].transform.GetChild(1).gameObject.SetActive(true);
                    BunchObjects[i].Bridge[j].SetActive(true);
                    BunchObjects[i].Bridge[j].transform.GetChild(0).gameObject.SetActive(true);
                }
                else
                {
                    BunchObjects[i].Bridge[j].transform.GetChild(1).gameObject.SetActive(false);
                    BunchObjects[i].Bridge[j].SetActive(true);
                    BunchObjects[i].Bridge[j].transform.GetChild(0).gameObject.SetActive(false);
                }
            }
        }

        // Forces index through index + 7 to show both children, with offset and tint cleared.
        for (int i = 0; i < 8; i++)
        {
            int _OrdinalIndex = (index + i) % 90;
            int _GroupIndex = _OrdinalIndex / 30;
            int _Count = _OrdinalIndex % 30;
            BunchObjects[_GroupIndex].Bridge[_Count].transform.GetChild(1).gameObject.SetActive(true);
            BunchObjects[_GroupIndex].Bridge[_Count].SetActive(true);
            BunchObjects[_GroupIndex].Bridge[_Count].transform.GetChild(0).gameObject.SetActive(true);
            BunchObjects[_GroupIndex].Bridge[_Count].transform.GetChild(0).transform.localPosition = Vector3.zero;
            BunchObjects[_GroupIndex].Bridge[_Count].transform.GetChild(0).GetComponent<tk2dSprite>().color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
        }

        // Hides index − 3 through index. Because index itself was shown by the loop above, only
        // index + 1 to index + 7 stay guaranteed shown.
        for (int i = 0; i < 4; i++)
        {
            int _OrdinalIndex = (index - i) % 90;
            int _GroupIndex = _OrdinalIndex / 30;
            int _Count = _OrdinalIndex % 30;
            BunchObjects[_GroupIndex].Bridge[_Count].transform.GetChild(1).gameObject.SetActive(false);
            BunchObjects[_GroupIndex].Bridge[_Count].transform.GetChild(0).gameObject.SetActive(false);
        }
    }

    /// - 다리 위치에서 지나간 다리를 현재 다리의 뒤쪽에 배치
    public void UpdateBridge()
    {

        // Refills the current group from slot nCount onward, which recycles it to the end of the
        // track.
        for (int i = 0; i < BunchObjects[_EntriesIndex].Count; i++)
        {
            // Only the value 100 means the fixed pattern. This range never reaches 100, so every
            // iteration draws a random pattern.
            int randType = Random.Range(0, 35);
                                             
            // Each pattern places at least two bridges. With 30 slots, the group fills well within
            // 30 iterations, and the reset branch then runs.
            if (nCount < BunchObjects[_EntriesIndex].Count)
            {
                BridgePlacementType(randType);
            }
            else
            {
                // The group is full, so the next group starts at slot 0. Bridges that a pattern
                // still had left over were dropped by SetBridge; they do not carry over into the
                // next group.
                nCount = 0;
                break;
            }
        }

        // Moves on to the next group and wraps from 2 back to 0.
        _EntriesIndex++;
    }

    void SetBridge(bool active)
    {
        // A full group ignores the call, which cuts short any pattern that crosses the end of the
        // group.
        if (nCount >= BunchObjects[_EntriesIndex].Count)
        {
            return;
        }
        
        // Clears the leftover tween, offset and tint from this object's previous use before it is
        // placed again.
        BunchObjects[_EntriesIndex].Bridge[nCount].transform.GetChild(0).GetComponent<TweenPosition>().enabled = false;
        BunchObjects[_EntriesIndex].Bridge[nCount].transform.GetChild(0).transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
        BunchObjects[_EntriesIndex].Bridge[nCount].transform.GetChild(0).GetComponent<tk2dSprite>().color = new Color(1.0f, 1.0f, 1.0f, 1.0f);

        // false shows both children with a random Mon_ animation; true hides them. Either way,
        // active is true by the time the root is set.
        if (active == false)
        {
            active = true;
            BunchObjects[_EntriesIndex].Bridge[nCount].transform.GetChild(0).gameObject.SetActive(true);
            BunchObjects[_EntriesIndex].Bridge[nCount].transform.GetChild(1).gameObject.SetActive(true);
            // Random.Range(0, 10) yields 0 to 9, so each of the ten animations is equally likely.
            int nMonster = Random.Range(0, 10);
            switch (nMonster)
            {
                case 0: BunchObjects[_EntriesIndex].Bridge[nCount].transform.GetChild(0).GetComponent<tk2dSpriteAnimator>().Play("Mon_A"); break;
                case 1: BunchObjects[_EntriesIndex].Bridge[nCount].transform.GetChild(0).GetComponent<tk2dSpriteAnimator>().Play("Mon_B"); break;
                case 2: BunchObjects[_EntriesIndex].Bridge[nCount].transform.GetChild(0).GetComponent<tk2dSpriteAnimator>().Play("Mon_C"); break;
                case 3: BunchObjects[_EntriesIndex].Bridge[nCount].transform.GetChild(0).GetComponent<tk2dSpriteAnimator>().Play("Mon_D"); break;
                case 4: BunchObjects[_EntriesIndex].Bridge[nCount].transform.GetChild(0).GetComponent<tk2dSpriteAnimator>().Play("Mon_E"); break;
                case 5: BunchObjects[_EntriesIndex].Bridge[nCount].transform.GetChild(0).GetComponent<tk2dSpriteAnimator>().Play("Mon_F"); break;
                case 6: BunchObjects[_EntriesIndex].Bridge[nCount].transform.GetChild(0).GetComponent<tk2dSpriteAnimator>().Play("Mon_G"); break;
                case 7: BunchObjects[_EntriesIndex].Bridge[nCount].transform.GetChild(0).GetComponent<tk2dSpriteAnimator>().Play("Mon_H"); break;
                case 8: BunchObjects[_EntriesIndex].Bridge[nCount].transform.GetChild(0).GetComponent<tk2dSpriteAnimator>().Play("Mon_I"); break;
                case 9: BunchObjects[_EntriesIndex].Bridge[nCount].transform.GetChild(0).GetComponent<tk2dSpriteAnimator>().Play("Mon_J"); break;
            }
        }
        else
        {
            BunchObjects[_EntriesIndex].Bridge[nCount].transform.GetChild(0).gameObject.SetActive(false);
            BunchObjects[_EntriesIndex].Bridge[nCount].transform.GetChild(1).gameObject.SetActive(false);
        }

        // The coin check overrides the pattern. For example, with the gauge at 15, bridge 15 shows
        // "CoinRot" even if it was meant to be plain, and the next coin falls at 15 +
        // nDistanceCoin.
        if (BridgeCountTotalIndex == GuageCountTemp)
        {
            GuageCountTemp = BridgeCountTotalIndex + GameDefines.nDistanceCoin;
            active = true;
            BunchObjects[_EntriesIndex].Bridge[nCount].transform.GetChild(0).gameObject.SetActive(true);
            BunchObjects[_EntriesIndex].Bridge[nCount].transform.GetChild(1).gameObject.SetActive(true);
            BunchObjects[_EntriesIndex].Bridge[nCount].transform.GetChild(0).GetComponent<tk2dSpriteAnimator>().Play("CoinRot");
        }

        // active is always true here, so every placed bridge root ends up enabled.
        BunchObjects[_EntriesIndex].Bridge[nCount].SetActive(active);
        // Bridge k is placed at x = k × 1.28, at a fixed height of 1.9.
        BunchObjects[_EntriesIndex].Bridge[nCount].transform.position = new Vector2(BridgeCountTotalIndex * BridgeSize, 1.9f);
        BunchObjects[_EntriesIndex].Bridge[nCount].transform.GetChild(0).GetComponent<tk2dSprite>().SortingOrder = SortingOrder;
        // Each later bridge gets a higher sorting order, so newer bridges draw over older ones
        // until the wrap at 300.
        BridgeCountTotalIndex += 1;
        SortingOrder += 1;
        if(SortingOrder >= 300)
        {
            SortingOrder = 15;
        }
        nCount += 1;
    }


    void BridgePlacementType(int randType)
    {
        // The opening pattern is 24 plain bridges, one shown bridge, then one more plain: 26 slots
        // in all.
        if (randType == 100)
        {
            SetBridge(true);
            SetBridge(true);
            SetBridge(true);
            SetBridge(true);
            SetBridge(true);
            SetBridge(true);
            SetBridge(true);
            SetBridge(true);
            SetBridge(true);
            SetBridge(true);
            SetBridge(true);
            SetBridge(true);
            SetBridge(true);
            SetBridge(true);
            SetBridge(true);
            SetBridge(true);
            SetBridge(true);
            SetBridge(true);
            SetBridge(true);
            SetBridge(true);
            SetBridge(true);
            SetBridge(true);
            SetBridge(true);
            SetBridge(true);
            SetBridge(false);
            SetBridge(true);
        }
        else
        {
            RanddomBrigeType();
        }

    }

    void InitBrigeType(params object[] bridgeType)
    {
        // Each argument is cast to int[]. Any argument of another type throws
        // InvalidCastException.
        listBirgeType = new List<int[]>();

        for (int i = 0; i < bridgeType.Length; i++)
        {
            listBirgeType.Add((int[])bridgeType[i]);
        }
    }

    void RanddomBrigeType()
    {
        // Draws uniformly over list entries, so a pattern's odds equal its share of the entries.
        int nRandIndex = Random.Range(0, listBirgeType.Count);
        int[] pIntArray = listBirgeType[nRandIndex];
   
        int nFalseCount = pIntArray[0];
        int nTrueCount = pIntArray[1];

        // Places the plain bridges first and then the shown ones, using index 1 and index 0 of the
        // pair.
        for (int i = 0; i < nTrueCount; i++) SetBridge(true);
        for (int i = 0; i < nFalseCount; i++) SetBridge(false);
    }

    string GetRandomMoster()
    {
        // The integer range is 0 to 9, so every value has its own case and the final return does
        // not run for it.
        switch (Random.Range(0, 10))
        {
            case 0: return "Mon_A";
            case 1: return "Mon_B";
            case 2: return "Mon_C";
            case 3: return "Mon_D";
            case 4: return "Mon_E";
            case 5: return "Mon_F";
            case 6: return "Mon_G";
            case 7: return "Mon_H";
            case 8: return "Mon_I";
            case 9: return "Mon_J";
        }
        return "Mon_A";
    }

    #region Fever

    public void FeverStartObject(int index)
    {
        // Fills the eight bridges after index, index + 1 through index + 8. Each gets a coin or a
        // random Mon_ animation as set by bSwitchObject, and is fully shown with its state reset.
        for (int i = 1; i < nFeverStartObjectMax + 1; i++)
        {
            int _OrdinalIndex = (index + i) % 90;
            int _GroupIndex = _OrdinalIndex / 30;
            int _Count = _OrdinalIndex % 30;
            if (bSwitchObject == false)
                BunchObjects[_GroupIndex].Bridge[_Count].transform.GetChild(0).GetComponent<tk2dSpriteAnimator>().Play("CoinRot");
            else
                BunchObjects[_GroupIndex].Bridge[_Count].transform.GetChild(0).GetComponent<tk2dSpriteAnimator>().Play(GetRandomMoster());
            BunchObjects[_GroupIndex].Bridge[_Count].transform.GetChild(1).gameObject.SetActive(true);
            BunchObjects[_GroupIndex].Bridge[_Count].SetActive(true);
            BunchObjects[_GroupIndex].Bridge[_Count].transform.GetChild(0).gameObject.SetActive(true);
            BunchObjects[_GroupIndex].Bridge[_Count].transform.GetChild(0).transform.localPosition = Vector3.zero;
            BunchObjects[_GroupIndex].Bridge[_Count].transform.GetChild(0).GetComponent<tk2dSprite>().color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
            BunchObjects[_GroupIndex].Bridge[_Count].transform.GetChild(0).GetComponent<TweenPosition>().enabled = false;
        }
    }

    public void FeverObjectAdd(int index)
    {
        // Adds one bridge at the far end of the fever run, index + 8, prepared the same way
        // FeverStartObject prepares its bridges.
        int _OrdinalIndex = (index + nFeverStartObjectMax) % 90;
        int _GroupIndex = _OrdinalIndex / 30;
        int _Count = _OrdinalIndex % 30;
        if (bSwitchObject == false)
            BunchObjects[_GroupIndex].Bridge[_Count].transform.GetChild(0).GetComponent<tk2dSpriteAnimator>().Play("CoinRot");
        else
            BunchObjects[_GroupIndex].Bridge[_Count].transform.GetChild(0).GetComponent<tk2dSpriteAnimator>().Play(GetRandomMoster());
        BunchObjects[_GroupIndex].Bridge[_Count].transform.GetChild(1).gameObject.SetActive(true);
        BunchObjects[_GroupIndex].Bridge[_Count].SetActive(true);
        BunchObjects[_GroupIndex].Bridge[_Count].transform.GetChild(0).gameObject.SetActive(true);
        BunchObjects[_GroupIndex].Bridge[_Count].transform.GetChild(0).transform.localPosition = Vector3.zero;
        BunchObjects[_GroupIndex].Bridge[_Count].transform.GetChild(0).GetComponent<tk2dSprite>().color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
        BunchObjects[_GroupIndex].Bridge[_Count].transform.GetChild(0).GetComponent<TweenPosition>().enabled = false;
    }

    public void FeverEndObject(int index)
    {
        // Flips between the coin and Mon_ modes for the next FeverStartObject or FeverObjectAdd
        // calls.
        if (bSwitchObject == false)
            bSwitchObject = true;
        else
            bSwitchObject = false;

        // Hides the bridge at index + 9, the slot just past where FeverObjectAdd places its
        // bridge.
        int _OrdinalIndex = (index + nFeverStartObjectMax + 1) % 90;
        int _GroupIndex = _OrdinalIndex / 30;
        int _Count = _OrdinalIndex % 30;
        BunchObjects[_GroupIndex].Bridge[_Count].transform.GetChild(0).gameObject.SetActive(false);
        BunchObjects[_GroupIndex].Bridge[_Count].transform.GetChild(1).gameObject.SetActive(false);
        BunchObjects[_GroupIndex].Bridge[_Count].transform.GetChild(0).GetComponent<TweenPosition>().enabled = false;
    }

    /// - Relay
    public void RelayStartObject(int bridgeIndexPos, int beforeCount, int deleteCount)
    {
        // Skips past beforeCount bridges and then hides the next deleteCount. For example, pos 40,
        // before 2 and delete 3 hide bridges 43, 44 and 45.
        bridgeIndexPos += beforeCount;
        for (int i = 1; i < deleteCount + 1; i++)
        {
            int _OrdinalIndex = (bridgeIndexPos + i) % 90;
            int _GroupIndex = _OrdinalIndex / 30;
            int _Count = _OrdinalIndex % 30;
            BunchObjects[_GroupIndex].Bridge[_Count].transform.GetChild(0).gameObject.SetActive(false);
            BunchObjects[_GroupIndex].Bridge[_Count].transform.GetChild(1).gameObject.SetActive(false);
        }

        // Takes the selected relay entry's bridge index, shifted by the start offset in the same
        // way bridge positions are.
        int nEnd = RelaySystem.mRelayCharacterInfo[RelaySystem.nSelectRelayInfo].mRelayBrigeIndex + GameDefines.nStartBridgeIndex;
		// Hides the five bridges after nEnd, nEnd + 1 through nEnd + 5.
		for (int i = 1; i < 6; i++)
        {
            int _OrdinalIndex = (nEnd + i) % 90;
            int _GroupIndex = _OrdinalIndex / 30;
            int _Count = _OrdinalIndex % 30;
            BunchObjects[_GroupIndex].Bridge[_Count].transform.GetChild(0).gameObject.SetActive(false);
            BunchObjects[_GroupIndex].Bridge[_Count].transform.GetChild(1).gameObject.SetActive(false);
        }
    }
    #endregion
}
