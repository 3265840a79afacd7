using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Relay (friends) mode. The player's other owned characters wait on the route, one every
/// nRelaySpacing bridges, and take over the run when the player reaches them.
/// </summary>
public class RelaySystem : MonoBehaviour
{
    public class RelayCharacterInfo
    {
        public GameData.CHAR_ID mCharacterID;
        public int mRelayBrigeIndex;
        public GameObject mWaitObject;
    }

    // The start bridge is index 15, so a relay at bridge 100 is reached at score 85.
    const int nRelaySpacing = 100;

    public static List<GameData.CHAR_ID> mRelayCharacterID = new List<GameData.CHAR_ID>();
    public static List<RelayCharacterInfo> mRelayCharacterInfo = new List<RelayCharacterInfo>();
    public static int nSelectRelayInfo;

    // Waiting character: CharacterAcquirement and tk2dSpriteAnimator. One copy per relay.
    public GameObject RelayCharacterPrefab;

    void Start()
    {
        UserTakeCharacter();
    }

    /// <summary>
    /// Owned characters other than the chosen one can take over.
    /// </summary>
    public void UserTakeCharacter()
    {
        mRelayCharacterID.Clear();
        for (GameData.CHAR_ID i = GameData.CHAR_ID.GIRL; i < GameData.CHAR_ID.EMPTY; ++i)
        {
            if (Singleton<UserData>.Instance.g_UserCharacterInfo[i].bAcquire && i != Singleton<UserData>.Instance.g_UserDataInfo.SelectCharacter)
            {
                mRelayCharacterID.Add(i);
            }
        }
    }

    public void InitStartObject()
    {
        Reset();
        if (!Singleton<GameData>.Instance.bRelayMode)
            return;

        UserTakeCharacter();
        for (int i = 0; i < mRelayCharacterID.Count; i++)
        {
            RelayCharacterInfo info = new RelayCharacterInfo();
            info.mCharacterID = mRelayCharacterID[i];
            info.mRelayBrigeIndex = nRelaySpacing * (i + 1);

            info.mWaitObject = Instantiate(RelayCharacterPrefab) as GameObject;
            info.mWaitObject.transform.parent = transform;
            info.mWaitObject.GetComponent<CharacterAcquirement>().nPosIndex = info.mRelayBrigeIndex - GameDefines.nStartBridgeIndex;
            info.mWaitObject.GetComponent<tk2dSpriteAnimator>().Play(Singleton<GameData>.Instance.g_mapCharacterInfo[info.mCharacterID].aniIdle);
            info.mWaitObject.SetActive(true);
            mRelayCharacterInfo.Add(info);
        }
    }

    public void Reset()
    {
        for (int i = 0; i < mRelayCharacterInfo.Count; i++)
        {
            Destroy(mRelayCharacterInfo[i].mWaitObject);
        }
        mRelayCharacterInfo.Clear();
        nSelectRelayInfo = 0;
    }

    public bool IsRelayPos(int score)
    {
        return nSelectRelayInfo < mRelayCharacterInfo.Count && score == mRelayCharacterInfo[nSelectRelayInfo].mRelayBrigeIndex - GameDefines.nStartBridgeIndex;
    }

    /// <summary>
    /// At the current relay the waiting character takes over the run.
    /// </summary>
    public bool CheckRelayPos()
    {
        if (!IsRelayPos(Singleton<GameData>.Instance.nScore))
            return false;

        RelayCharacterInfo info = mRelayCharacterInfo[nSelectRelayInfo];
        Singleton<GameData>.Instance.SelectCharacter = info.mCharacterID;
        Singleton<GameData>.Instance.nSelectCharacterLV = Singleton<GameData>.Instance.g_mapCharacterInfo[info.mCharacterID].nDeshLv;
        GetComponent<GameManager>().SetCharacterAnimation(Singleton<GameData>.Instance.g_mapCharacterInfo[info.mCharacterID].aniRight);
        info.mWaitObject.SetActive(false);
        nSelectRelayInfo++;
        return true;
    }

    public Vector3 GetRelayObjctPos()
    {
        return mRelayCharacterInfo[nSelectRelayInfo].mWaitObject.transform.position;
    }
}
