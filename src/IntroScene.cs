/*
 * Runs the startup splash: keeps the screen awake, initializes UserData and the GPGS object's
 * GPGSMgr and InAppManager, then starts IE_Start. The coroutine logs in, fades the splash sprite
 * in and back out on a white background, fades the dummy sprite out over black, shows the
 * background sprite and loads Scene_Game.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class IntroScene : MonoBehaviour {
	public UISprite sprSplash;
	public UISprite sprDumy;
	public UISprite sprBG;

	private float fSplashTime = 0.5f;
	private float fStartTime = 0.01f;

	/// <summary>
	/// Alpha starts at 0; the splash changes it by 1.5 per second, so each splash fade takes about
	/// 0.67 s.
	/// </summary>
	private Color clrTemp = new Color (255,255,255,0);
	void Start () {
		Time.timeScale = 1.0f;//배속

		Screen.sleepTimeout = SleepTimeout.NeverSleep;


		// The GPGS object survives the scene load, so its managers carry on into Scene_Game.
		DontDestroyOnLoad (GameObject.Find ("GPGS"));
		Singleton<UserData>.Instance.Init ();
		GameObject.Find ("GPGS").GetComponent<GPGSMgr> ().Init ();
		GameObject.Find ("GPGS").GetComponent<InAppManager> ().Init ();

		StartCoroutine (IE_Start ());
	}

	IEnumerator IE_Start()
	{
		bool bFadeOut = true;
		bool bOnce = true;
		yield return null;
		// Login is delayed one frame, until after Start has run every Init.
		GameObject.Find ("GPGS").GetComponent<GPGSMgr>().Login();

		while(true)
		{
			yield return null;

			if (bOnce) {
				Camera.main.backgroundColor = new Color (255, 255, 255, 1.0f);

				yield return new WaitForSeconds (0.1f);
				sprSplash.enabled = true;
				bOnce = false;
			}

			if (bFadeOut) {
				clrTemp.a += Time.deltaTime * 1.5f;
				sprSplash.color = clrTemp;
				if (clrTemp.a >= 1.0f) {
					bFadeOut = false;
					yield return new WaitForSeconds (0.3f);
				}
			} else {
				clrTemp.a -= Time.deltaTime * 1.5f;
				sprSplash.color = clrTemp;
				if (clrTemp.a <= 0) {
					break;
				}
			}
		}


		sprDumy.enabled = true;
		yield return null;

		Camera.main.backgroundColor = new Color(0, 0, 0, 1.0f);
		clrTemp.a = 1.0f;

		// At 2.0 per second this fade from alpha 1 takes about 0.5 s.
		while (true) {
			clrTemp.a -= Time.deltaTime * 2.0f;
			sprDumy.color = clrTemp;
			if (clrTemp.a <= 0) {
				break;
			}
			yield return null;
		}

		yield return new WaitForSeconds (0.5f);

		sprBG.enabled = true;

		yield return null;

		SceneManager.LoadScene ("Scene_Game");
	}
}
