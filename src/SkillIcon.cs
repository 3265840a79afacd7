/*
 * Fills a skill icon and its info popup for a given character with sprite names, an icon position
 * and a coloured description. SetIcon picks the values for each character ID and passes them to
 * three helpers, and the click handlers show or hide the popup. A character ID without a case
 * leaves the previous icon, position and text in place.
 */
using UnityEngine;

public class SkillIcon:MonoBehaviour
{
    public UISprite sprIcon;

    public GameObject objIcon;

    public GameObject objPopup;

    public UISprite sprPopupIcon;

    public UILabel txtPopupInfo;

    public void SetIcon( GameData.CHAR_ID charID )
    {
        switch (charID)
        {
            case GameData.CHAR_ID.GIRL :
                SetImage("fever_girl_1",  "fever_girl_2");
                SetPos(new Vector2(310.0f, 50.0f));
                SetText("Name : Lifeguard", "Skill : First fever 100M", "");
                break;

            case GameData.CHAR_ID.MAN :
                SetImage("fever_man_1", "fever_man_2");
                SetPos(new Vector2(258.0f, 50.0f));
                SetText("Name : Tourist", "Skill : FeverTime UP", "          +0.2 second Level");
                break;

            case GameData.CHAR_ID.NAVY :
                SetImage("fever_navy_1", "fever_navy_2");
                SetPos(new Vector2(192.0f, 50.0f));
                SetText("Name : Navy", "Skill : Time Stop", "          +0.3 second Level");
                break;

            case GameData.CHAR_ID.PANDA :
                SetImage("fever_panda_1", "fever_panda_2");
                SetPos(new Vector2(376.0f, 50.0f));
                SetText("Name : LesserPanda", "Skill : Friends Mode Start","");
                break;

            case GameData.CHAR_ID.BIKINI :
                SetImage("fever_bikini_1", "fever_bikini_2");
                SetPos(new Vector2(215.0f, 50.0f));
                SetText("Name : Model", "Skill : Sufing 200M", "          +40 Meter Level");
                break;

            case GameData.CHAR_ID.FACE :
                SetImage("fever_face_1", "fever_face_2");
                SetPos(new Vector2(180.0f, 50.0f));
                SetText("Name : CEO", "Skill : Money UP", "          +25% per Level");
                break;

            case GameData.CHAR_ID.HERO :
                SetImage("fever_hero_1", "fever_hero_2");
                SetPos(new Vector2(190.0f, 50.0f));
                SetText("Name : Hero", "Skill : Defense","");
                break;

            case GameData.CHAR_ID.KUNGFU :
                SetImage("fever_Kungfu_1", "fever_Kungfu_2");
                SetPos(new Vector2(355.0f, 50.0f));
                SetText("Name : KungFuGirl", "Skill : Revival Skill", "");
                break;

            case GameData.CHAR_ID.BRUCE:
                SetImage("fever_burce_1", "fever_burce_2");
                SetPos(new Vector2(307.0f, 50.0f));
                SetText("Name : BruceLee", "Skill : Sufing 400M", "          +40 Meter Level");
                break;
        }
    }

    void SetPos(Vector2 vPos)
    {
        // Korean is treated like English.
        if (LanguageData.mLanguageType == LanguageData.LANGUAGE.ENGLISH || LanguageData.mLanguageType == LanguageData.LANGUAGE.KOREA)
        {
            objIcon.transform.localPosition = vPos;
        }
        else
        {
            // In other languages the fixed offset is ignored. The icon is placed 70 units to the
            // right of the printed size of the main menu's character name label, and converting
            // that Vector2 to the position sets z to 0.
            objIcon.transform.localPosition = MonoSingleton<LanguageManager>.instance.MainMenu_CharNameText.printedSize+ new Vector2(70.0f, 0.0f);
        }
    }

    void SetImage( string enable, string unable )
    {
        // The sprite follows the acquired state of the currently selected character, not of
        // charID. The first name is shown when that character is owned and the second otherwise.
        if (Singleton<GameData>.Instance.g_mapCharacterInfo[Singleton<GameData>.Instance.SelectCharacter].bAcquire)  
        {
            sprIcon.spriteName = enable;
            sprPopupIcon.spriteName = enable;
        }
        else
        {
            sprIcon.spriteName = unable;
            sprPopupIcon.spriteName = unable;
        }
    }

    void SetText( string job, string skill, string info )
    {
        // Text between [62FF63] and [-] is drawn in that colour by the label's colour markup. The
        // skill and info lines are coloured, while the job line keeps the label's own colour.
        txtPopupInfo.text = job + "\n" + "[62FF63]" + skill + "\n" + info + "[-]";
    }

    /// <summary>
    /// Shows the popup; onSkillUICancelClick hides it again.
    /// </summary>
    void onSkillUIIconClick()
    {
        objPopup.SetActive( true );
    }

    void onSkillUICancelClick()
    {
        objPopup.SetActive( false );
    }
}
