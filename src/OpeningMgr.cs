using UnityEngine;

/// <summary>
/// Opening screen of a run: one object per character, indexed by CHAR_ID. Only the running
/// character's object is shown.
/// </summary>
public class OpeningMgr : MonoBehaviour
{
    public GameObject[] OpeningObjects;

    public void SetOpeningObject(GameData.CHAR_ID charID)
    {
        for (int i = 0; i < OpeningObjects.Length; i++)
        {
            OpeningObjects[i].SetActive(i == (int)charID);
        }
    }
}
