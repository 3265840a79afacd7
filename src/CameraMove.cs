/*
 * Keeps the camera following the player horizontally, 4 units behind and at fixed y and z. It can
 * also sway the camera's roll without end: each rotation tween, when it finishes, calls onTweenEnd
 * by name, which starts another at random. Start sets the home position that Reset returns to.
 */
using UnityEngine;
using System.Collections;

public class CameraMove : MonoBehaviour 
{
	public GameObject TargetPlayer;

    Transform trsPlayer;
    Transform trsThis;

	Vector3 localPos;

	string strRotation			= "rotation";
	string strTime 				= "time";
	string strEaseType			= "easeType";
	string strOncomplete			= "oncomplete";
	string strOnTweenEnd			= "onTweenEnd";

	public enum WAVE_TYPE
	{
		WAVE_UP		= 0,
		WAVE_DOWN	= 1,
		WAVE_HORIZ	= 2
	}

    /// - 초기화
	void Start () 
	{
		localPos = new Vector3(15.2f, 0.0f, -10.0f);
		trsThis = this.transform;
		trsThis.position = localPos;		
		trsThis.localRotation = Quaternion.identity;
		
		trsPlayer = TargetPlayer.transform;		
	}

	void Update() 
	{
		// Only follows while the game is running and no booster is active. Each frame it starts a
		// new half-second iTween move toward the player's x − 4.
		if (Singleton<GameData>.Instance.bGameStart && !Singleton<SkillManager>.Instance.bBooster)
		{
			iTween.MoveTo (gameObject, new Vector3 (trsPlayer.position.x - 4.0f, 0.0f, -10.0f), 0.5f);
		}
	}

	public void SetCamPosToPlayer()
	{
		gameObject.transform.position = new Vector3 (trsPlayer.position.x - 4.0f, 0.0f, -10.0f);
	}
	
	public void Reset()
	{
		iTween.Stop(gameObject);
		trsThis.position = localPos;		
		trsThis.localRotation = Quaternion.identity;
	}

	public void WaveTween(WAVE_TYPE type)
	{
		Hashtable _ht;
		switch (type) 
		{
			case WAVE_TYPE.WAVE_UP:	
											// "onTweenEnd" is passed as a string message name, so
											// renaming that method breaks the loop.
											_ht = iTween.Hash(strRotation, new Vector3(0f, 0f, -10f), strTime, 7.0f, strEaseType, iTween.EaseType.linear, strOncomplete, strOnTweenEnd);
											iTween.RotateTo (gameObject, _ht); 
											break;
			case WAVE_TYPE.WAVE_DOWN:	
											_ht = iTween.Hash(strRotation, new Vector3(0f, 0f, 10f), strTime, 7.0f, strEaseType, iTween.EaseType.linear, strOncomplete, strOnTweenEnd);
											iTween.RotateTo (gameObject, _ht);
											break;
			case WAVE_TYPE.WAVE_HORIZ:	
											_ht = iTween.Hash(strRotation, new Vector3(0f, 0f, 0f), strTime, 7.0f, strEaseType, iTween.EaseType.linear, strOncomplete, strOnTweenEnd);
											iTween.RotateTo (gameObject, _ht);
											break;
		}
	}

	void onTweenEnd()
	{
		// Casting 0 to 2 gives one of the three tilts. Each tilt takes 7 seconds and, when it
		// finishes, triggers the next one.
		WAVE_TYPE type = (WAVE_TYPE)UnityEngine.Random.Range(0, 3);
		WaveTween(type);
	}
}
