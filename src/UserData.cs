/*
 * Holds the player's persistent data and loads it through ES2 keys. UserDataInfo carries scores,
 * coins, the movie count, settings and the selected character. UserCharacterInfo carries
 * per-character acquisition, level and growth, and SavePlayerData pairs the two. UserData.Init
 * loads each key that exists and otherwise saves the current default under it. It then fills the
 * character dictionary for every id from GIRL to END and marks HERO acquired when the ad-removal
 * flag or the movie count allows it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

[System.Serializable]
public class UserDataInfo{




	public int nUserBestScore = 0;
	public int nUserBestRelayScore = 0;


	public int nUserTotalScore  = 0;

	public int nMovieCount  = 0;


	public float nCoinCount =0;

	public bool bUserSoundOff;
	public bool bUserMusicOff;
	public bool bUserSwitchBtn = false;
	public bool bLowRemovAds;
	public bool bHighRemoveAds;


	public GameData.CHAR_ID	SelectCharacter;


	/// <summary>
	/// Init saves this default state when no "UserDataInfo" key exists.
	/// </summary>
	public UserDataInfo(){

		nCoinCount = 0;
		nUserBestScore = 0;
		nUserTotalScore = 0;

		nMovieCount = 0;
		bUserSoundOff = false;
		bUserMusicOff = false;
		bUserSwitchBtn = false;
		bLowRemovAds = false;
		bHighRemoveAds = false;


		SelectCharacter = GameData.CHAR_ID.GIRL;
	}
}

[System.Serializable]
public class UserCharacterInfo{

	public bool bAcquire;

	public int nCharacterLV;


	public int nGrow;


	/// <summary>
	/// A new character starts unacquired, at level 1, with no growth.
	/// </summary>
	public UserCharacterInfo(){


		bAcquire = false;
		nCharacterLV = 1;

		nGrow = 0;
	}
}

[Serializable]
public struct SavePlayerData
{
	public UserDataInfo userDataInfo;
	public Dictionary<GameData.CHAR_ID, UserCharacterInfo> userCharacterInfo;

	/// <summary>
	/// Both references are stored as given, so the struct shares them with the caller.
	/// </summary>
	public SavePlayerData(UserDataInfo userData, Dictionary<GameData.CHAR_ID, UserCharacterInfo> charInfo)
	{
		userDataInfo = userData;
		userCharacterInfo = charInfo;
	}
}


[System.Serializable]
public class UserData: Singleton<UserData> {
	
	public int nGameCount;

	public int nRevivalItem;
	public int nRelayItem;

	public bool bReviewWrite;

	public Dictionary<GameData.CHAR_ID,UserCharacterInfo> g_UserCharacterInfo;
	public UserDataInfo  g_UserDataInfo;

	/// <summary>
	/// Each of the first four blocks loads its value when the key exists. Otherwise it saves the
	/// field's current value, which for a fresh component is 0 or false, so the key exists on the
	/// next run.
	/// </summary>
	public void Init(){

		Debug.Log ("UserData !!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");

		/// 리뷰 요청
		if(ES2.Exists("ReviewWrite")){
			bReviewWrite = ES2.Load<bool>("ReviewWrite" );
		}else{
			ES2.Save(bReviewWrite , "ReviewWrite" );	
		}



		/// ContinueItem
		if(ES2.Exists("RevivalItem")){
			nRevivalItem = ES2.Load<int>("RevivalItem" );
		}else{
			ES2.Save(nRevivalItem , "RevivalItem" );	
		}


		if(ES2.Exists("RelayItem")){
			nRelayItem = ES2.Load<int>("RelayItem" );
		}else{
			ES2.Save(nRelayItem , "RelayItem" );	
		}



		// 게임 플레이 횟수 
		if(ES2.Exists("nGameCount")){
			nGameCount = ES2.Load<int>("nGameCount" );
		}else{
			ES2.Save(nGameCount , "nGameCount" );	
		}



		// Fresh containers are created first, so the defaults are kept and saved when nothing is
		// stored.
		g_UserCharacterInfo = new Dictionary<GameData.CHAR_ID, UserCharacterInfo>();
		g_UserDataInfo = new UserDataInfo ();



		if( ES2.Exists("UserDataInfo")){
			g_UserDataInfo = ES2.Load<UserDataInfo>("UserDataInfo" );


			Debug.Log ("---------- 유저 데이터 있으므로 로드" );
		}else{
			ES2.Save(g_UserDataInfo ,"UserDataInfo");
			Debug.Log ("---------- 유저 데이터 없으므로 세이브" );
		}

		Debug.Log ("---------- 유저데이터  Bset : " + g_UserDataInfo.nUserBestScore.ToString( )  );



		// A loaded dictionary may still lack some ids; the loop after this branch adds them.
		if(ES2.Exists("UserCharacterInfo")){

			g_UserCharacterInfo = ES2.LoadDictionary<GameData.CHAR_ID,UserCharacterInfo>("UserCharacterInfo");

		}
		else{
		
			// This fills every id from GIRL up to but not including END, which relies on
			// the ids being contiguous.
			for (GameData.CHAR_ID i = GameData.CHAR_ID.GIRL; i< GameData.CHAR_ID.END; ++i) 
			{
				if (!g_UserCharacterInfo.ContainsKey (i)) {

					g_UserCharacterInfo [i] = new UserCharacterInfo ();
				}
			}

			// Only GIRL starts acquired, which matches the default SelectCharacter.
			g_UserCharacterInfo [GameData.CHAR_ID.GIRL].bAcquire = true;

			ES2.Save (g_UserCharacterInfo, "UserCharacterInfo");
		}




		// This runs after both branches, so any id missing from a saved dictionary gets a default
		// entry. These entries are not saved here.
		for (GameData.CHAR_ID i = GameData.CHAR_ID.GIRL; i< GameData.CHAR_ID.END; ++i) 
		{
			if (!g_UserCharacterInfo.ContainsKey (i)) {

				g_UserCharacterInfo[i] = new UserCharacterInfo();

				Debug.Log (i.ToString());
			}
		}


		// The HERO unlock is recomputed in memory on each Init and not saved here. For example, if
		// nMovieCount were 5 and nHeroMoiveCount were 3, the second check would set it.
		if (g_UserDataInfo.bHighRemoveAds) {
			g_UserCharacterInfo [GameData.CHAR_ID.HERO].bAcquire = true;
		}


		if (g_UserDataInfo.nMovieCount >= GameDefines.nHeroMoiveCount) {
			g_UserCharacterInfo [GameData.CHAR_ID.HERO].bAcquire = true;
		}

	}


	/// <summary>
	/// Logs the ad-removal flags as held in g_UserDataInfo when Start runs.
	/// </summary>
	void Start(){

		Debug.Log (" LowRemovAds: "+g_UserDataInfo.bLowRemovAds);
		Debug.Log (" HighRemoveAds: "+g_UserDataInfo.bHighRemoveAds);
	}
}
