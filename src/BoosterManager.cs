/*
 * Sets the booster character's position, sprite and animation clip for the selected character,
 * using a costume variant at level 4 or higher. Characters other than the two handled in Init
 * leave the object unchanged.
 */
using UnityEngine;

public class BoosterManager : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    public void Init()
    {
        switch (Singleton<GameData>.Instance.SelectCharacter)
        {
            case GameData.CHAR_ID.BIKINI:
                InitBikni();
                break;
            case GameData.CHAR_ID.BRUCE:
                InitBruce();
                break;
        }
    }

	public GameObject boosterChar;
	public GameObject boosterSufer;

    void InitBikni()
    {
        boosterChar.transform.localPosition = new Vector3(6.096937f, 2.448058f, 10);
        // Level 4 and above get the costume sprite and clip; both characters share the same
        // position.
        if (Singleton<GameData>.Instance.nSelectCharacterLV >= 4)
        {
            boosterChar.GetComponent<tk2dSprite>().SetSprite("Char_Bikini_Costume_Sufer_1");
            boosterChar.GetComponent<tk2dSpriteAnimator>().Play("Bikini_Costume_Sufer");
        }
        else
        {
            boosterChar.GetComponent<tk2dSprite>().SetSprite("Char_Bikini_Sufer_1");
            boosterChar.GetComponent<tk2dSpriteAnimator>().Play("Bikini_Sufer");
        }
    }

    void InitBruce()
    {
        boosterChar.transform.localPosition = new Vector3(6.096937f, 2.448058f, 10);
        if (Singleton<GameData>.Instance.nSelectCharacterLV >= 4)
        {
            boosterChar.GetComponent<tk2dSprite>().SetSprite("Char_Bruce_Costume_Sufer_1");
            boosterChar.GetComponent<tk2dSpriteAnimator>().Play("Bruce_Costume_Sufer");
        }
        else
        {
            boosterChar.GetComponent<tk2dSprite>().SetSprite("Char_Bruce_Sufer_1");
            boosterChar.GetComponent<tk2dSpriteAnimator>().Play("Bruce_Sufer");
        }
    }
}
