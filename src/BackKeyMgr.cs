/*
 * Handles the Android back button, which Unity reports as the Escape key, by closing or toggling
 * whichever UI layer is on top. The checks run in priority order: the settings menu first, then
 * the game-over and in-game states, then any exit panel, then main-menu popups. Only when nothing
 * else is open does it open an exit panel.
 */
using UnityEngine;

public class BackKeyMgr : MonoBehaviour {

	public GameObject TutorialObj;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		// 안드로이드의 경우 Esc 키가 Back 키와 매핑되어 있습니다.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			if (Singleton<GameData>.Instance.bSettingMenu)
			{
				Singleton<GameData>.Instance.bSettingMenu = false;
				
				Singleton<MyUIManager>.Instance.SettingPanel.SetActive(false);
				// Resets the time scale to 1 when settings close, then restarts the ads movie
				// parent animation.
				Time.timeScale = 1;
				
				Singleton<MyUIManager>.Instance.AdsMovieUI.ParentAnispr.Play();
			}
			else if (Singleton<GameData>.Instance.eScene == GameData.SCENE.GAMEOVER)
			{
				if (Singleton<MyUIManager>.Instance.AdsMovieUI.RemoveAdsPanel.activeSelf)
				{
					Singleton<MyUIManager>.Instance.AdsMovieUI.RemoveAdsPanel.SetActive(false);

				}
				else
				{
					Singleton<MyUIManager>.Instance.CharacterShotBtnClick();

				}
			}
			else if (Singleton<GameData>.Instance.eScene == GameData.SCENE.PLAYGAME)
			{
				if (Singleton<MyUIManager>.Instance.PausePanel.activeSelf)
				{
					Singleton<MyUIManager>.Instance.onPauseCancel();

				}
				else
				{
					Singleton<MyUIManager>.Instance.onPauseClick();

				}
			}
			else if (Singleton<MyUIManager>.Instance.ExitPanle.activeSelf ||
				Singleton<MyUIManager>.Instance.CrossExit.activeSelf)
			{
				Singleton<MyUIManager>.Instance.ExitPanle.SetActive(false);
				Singleton<MyUIManager>.Instance.CrossExit.SetActive(false);
			}
			else if (Singleton<GameData>.Instance.eScene == GameData.SCENE.MAINMENU)
			{
				if (TutorialObj.activeSelf)
				{
					TutorialObj.SetActive(false);

				}
				else if (Singleton<MyUIManager>.Instance.MainMenuInfo.BuyExpPanel.activeSelf)
				{
					Singleton<MyUIManager>.Instance.MainMenuInfo.BuyExpPanel.SetActive(false);
				}
				else
				{
					CheckCrossExit();
				}
			}
		}
	}


	void CheckCrossExit()
	{
		// Chooses the exit panel. A value of 0 or 1 shows the cross-exit panel and passes 1 or 2
		// to setCrossExit, and any other value shows the plain exit panel, so with 3 the plain
		// exit panel opens.
		int nCrossExit = 3;
		if (nCrossExit == 0)
		{
			Singleton<MyUIManager>.Instance.ExitPanle.SetActive(false);
			Singleton<MyUIManager>.Instance.CrossExit.SetActive(true);
			Singleton<MyUIManager>.Instance.setCrossExit(1);

		}
		else if (nCrossExit == 1)
		{
			Singleton<MyUIManager>.Instance.ExitPanle.SetActive(false);
			Singleton<MyUIManager>.Instance.CrossExit.SetActive(true);
			Singleton<MyUIManager>.Instance.setCrossExit(2);
		}
		else
		{
			Singleton<MyUIManager>.Instance.ExitPanle.SetActive(true);
			Singleton<MyUIManager>.Instance.CrossExit.SetActive(false);
		}
	}
}
