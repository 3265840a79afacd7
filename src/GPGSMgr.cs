using UnityEngine;
using System;
using System.Text;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using Newtonsoft.Json;

/// <summary>
/// Google Play Games: sign-in, the score and relay leaderboards, achievements and the cloud save.
/// It sits on the "GPGS" object, which the intro keeps across scene loads.
/// </summary>
public class GPGSMgr : MonoBehaviour {

	const string strLeaderboardScore = "CgkI0000000000EAIQAQ";
	const string strLeaderboardRelay = "CgkI0000000000EAIQAg";
	const string strAchievementCharacters = "CgkI0000000000EAIQAw";
	const string strAchievementLevel = "CgkI0000000000EAIQBA";
	const string strAchievementGames = "CgkI0000000000EAIQBQ";
	const string strSaveName = "PlayerData";

	// 모든 캐릭터(GIRL ~ BRUCE), 최고 레벨 4, 100 게임
	const int nMaxLevel = 4;
	const int nGoalGames = 100;

	public void Init(){
		PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().EnableSavedGames().Build();
		PlayGamesPlatform.InitializeInstance(config);
		PlayGamesPlatform.Activate();
	}

	public void Login(){
		Social.localUser.Authenticate((bool success) => {
			Debug.Log("GPGS Login : " + success);
		});
	}

	public void PostScore(int score){
		Social.ReportScore(score, strLeaderboardScore, (bool success) => { Debug.Log("PostScore : " + success); });
	}

	public void PostRelay(int score){
		Social.ReportScore(score, strLeaderboardRelay, (bool success) => { Debug.Log("PostRelay : " + success); });
	}

	public void ShowLeaderboard(){
		Social.ShowLeaderboardUI();
	}

	public void ShowAchievement(){
		Social.ShowAchievementsUI();
	}

	/// <summary>
	/// Reports, in percent, the characters owned, the highest character level and the games played.
	/// </summary>
	public void ProgessiveAchievement(){
		int nOwned = 0;
		int nTotal = 0;
		int nMaxLv = 1;
		for (GameData.CHAR_ID i = GameData.CHAR_ID.GIRL; i < GameData.CHAR_ID.EMPTY; ++i) {
			UserCharacterInfo info = Singleton<UserData>.Instance.g_UserCharacterInfo[i];
			nTotal++;
			if (info.bAcquire) {
				nOwned++;
				nMaxLv = Math.Max(nMaxLv, info.nCharacterLV);
			}
		}
		Social.ReportProgress(strAchievementCharacters, 100.0 * nOwned / nTotal, (bool success) => { });
		Social.ReportProgress(strAchievementLevel, 100.0 * nMaxLv / nMaxLevel, (bool success) => { });
		Social.ReportProgress(strAchievementGames, Math.Min(100.0, 100.0 * Singleton<UserData>.Instance.nGameCount / nGoalGames), (bool success) => { });
	}

	/// <summary>
	/// Writes data as the saved game, or reads it back when bLoad. done gets -1 when the player is
	/// not signed in, 0 when the service fails and 1 on success.
	/// </summary>
	public void saveRestore(SavePlayerData data, bool bLoad, Action<SavePlayerData, int> done){
		ISavedGameClient client = PlayGamesPlatform.Instance.SavedGame;
		client.OpenWithAutomaticConflictResolution(strSaveName, DataSource.ReadCacheOrNetwork, ConflictResolutionStrategy.UseLongestPlaytime,
			(SavedGameRequestStatus status, ISavedGameMetadata game) => {
				if (status != SavedGameRequestStatus.Success) {
					done(data, status == SavedGameRequestStatus.AuthenticationError ? -1 : 0);
					return;
				}

				if (bLoad) {
					client.ReadBinaryData(game, (SavedGameRequestStatus readStatus, byte[] bytes) => {
						if (readStatus != SavedGameRequestStatus.Success) {
							done(data, 0);
							return;
						}
						done(JsonConvert.DeserializeObject<SavePlayerData>(Encoding.UTF8.GetString(bytes)), 1);
					});
				} else {
					byte[] bytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(data));
					SavedGameMetadataUpdate update = new SavedGameMetadataUpdate.Builder().WithUpdatedDescription("Saved at " + DateTime.Now).Build();
					client.CommitUpdate(game, update, bytes, (SavedGameRequestStatus writeStatus, ISavedGameMetadata written) => {
						done(data, writeStatus == SavedGameRequestStatus.Success ? 1 : 0);
					});
				}
			});
	}
}
