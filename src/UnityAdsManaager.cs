/*
 * Wraps Unity Ads for one rewarded zone. Awake initializes the Advertisement service. IsShowVideo
 * reports whether the zone is ready, and ShowMovie plays it with HandleShowResult as the callback.
 * Only a Finished result reaches ShowFinishedMovie, which raises the shared nMoive count, copies
 * it into UserData, may offer the HERO character and grants a reward item. ApplyQuestionReward
 * applies coin, experience or revival rewards to the shared singletons, chosen by reward set.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;


public class UnityAdsManaager : Singleton<UnityAdsManaager> {

	private string strAccountID = "YOUR_UNITY_ADS_GAME_ID";

	private string strZoneID = "rewardedVideo";


	void Awake(){

		Debug.Log ("UnityAdsManaager Awake");
		// The guard stops Initialize from being called again once the service reports it is
		// initialized.
		if (Advertisement.isInitialized == false) {
			Advertisement.Initialize (strAccountID);
		}
	}

	public bool IsShowVideo(){
		return Advertisement.IsReady (strZoneID);
	}

	public void ShowMovie(){
		// When the zone is not ready, nothing is shown and no callback fires, so the caller gets
		// no result at all.
		if(Advertisement.IsReady(strZoneID)){
		

			var options = new ShowOptions ();
			options.resultCallback = HandleShowResult;
			Advertisement.Show (strZoneID, options);

		}
	}


	/// <summary>
	/// Skipped and Failed only log, so neither gives any reward.
	/// </summary>
	private void HandleShowResult( ShowResult result) {

		switch (result) {
		case ShowResult.Finished:
			Debug.Log ("Finished!!");
			ShowFinishedMovie();
			break;
		case ShowResult.Skipped:
			Debug.Log ("Skipped!!");
			break;
		case ShowResult.Failed:
			Debug.Log ("Failed!!");
			break;
		}
	}


	void ShowFinishedMovie(){

		Singleton<GameData>.Instance.nMoive++;
		Singleton<UserData>.Instance.g_UserDataInfo.nMovieCount =Singleton<GameData>.Instance.nMoive;


		// 영웅 잠금 해제
		if (!Singleton<UserData> .Instance.g_UserCharacterInfo [GameData.CHAR_ID.HERO].bAcquire) {
			// For example, if nHeroMoiveCount were 3, the third finished view would show the
			// popup. The popup is skipped once HERO is already acquired.
			if ( Singleton<GameData>.Instance.nMoive >= GameDefines.nHeroMoiveCount) {

				// 팝업
				Singleton<MyUIManager> .Instance.ShowTakeCharacterPopup (GameData.CHAR_ID.HERO);

			}
		}

		Singleton<RewardManager>.Instance.GetRewardItem ();
		Singleton<MyUIManager>.Instance.UsingStoreDisplay ();

	}






	/// <summary>
	/// SET_A grants coins and experience to the selected character and may play a sound. SET_B
	/// grants coins only. SET_C sets revival items.
	/// </summary>
	void ApplyQuestionReward(RewardManager.REWARD_QUESTION_TYPE type){


		switch (type) {
		case RewardManager.REWARD_QUESTION_TYPE.SET_A:

			Singleton<MyUIManager> .Instance.AdsMovieUI.BonusCoinNumber.transform.parent.gameObject.SetActive(true);
			Singleton<MyUIManager>.Instance.SetBounusExpUI (true);


			Singleton<MyUIManager>.Instance.AdsMovieUI.BonusCoinNumber.text ="+"+Singleton<RewardManager>.Instance.GetRewardCoin().ToString();
			Singleton<MyUIManager>.Instance.AdsMovieUI.BonusExpNumber.text = "+"+Singleton<RewardManager>.Instance.GetRewardExp().ToString();


			// Experience goes to the character selected in GameData, and its running total is
			// mirrored into UserData's nGrow.
			GameData.CHAR_ID cID = Singleton<GameData> .Instance.SelectCharacter ;

			// 포인트 합계 증가
			Singleton<GameData>.Instance.g_mapCharacterInfo [cID].nAcquireTotalCont += 				Singleton<RewardManager>.Instance.GetRewardExp();
			// 유저 데이터에 저장
			Singleton<UserData>.Instance.g_UserCharacterInfo [cID].nGrow  = Singleton<GameData>.Instance.g_mapCharacterInfo [cID].nAcquireTotalCont;


			Singleton<UserData> .Instance.g_UserDataInfo.nCoinCount += Singleton<RewardManager>.Instance.GetRewardCoin();

			// The && order means CharacterLvupProc always runs, and the sound plays only when it
			// returns true and sound is not off.
			if (Singleton<MyUIManager>.Instance.CharacterLvupProc () && Singleton<GameData>.Instance.bSoundOff == false) {
				
				GetComponent<AudioSource>().PlayOneShot (Singleton<SoundData>.Instance.PopupSound);
			}

			break;
		case RewardManager.REWARD_QUESTION_TYPE.SET_B:

			Singleton<MyUIManager> .Instance.AdsMovieUI.BonusCoinNumber.transform.parent.gameObject.SetActive(true);


			Singleton<MyUIManager>.Instance.AdsMovieUI.BonusCoinNumber.text ="+"+ Singleton<RewardManager>.Instance.GetRewardCoin().ToString();
			Singleton<UserData> .Instance.g_UserDataInfo.nCoinCount += Singleton<RewardManager>.Instance.GetRewardCoin();

			break;

		case RewardManager.REWARD_QUESTION_TYPE.SET_C:

			// This assigns rather than adds, so the current revival count is replaced by the
			// reward value.
			Singleton<UserData> .Instance.nRevivalItem = Singleton<RewardManager>.Instance.GetRewardReival();

			Singleton<MyUIManager> .Instance.AdsMovieUI.BonusRevivalSpr.gameObject.SetActive (true);

			break;

		}


	}
}
