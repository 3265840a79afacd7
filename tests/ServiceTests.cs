/*
 * Reaches cloud save, boards, sharing, the store, ads and analytics only through on-screen buttons
 * and app pause. It checks their results in screen text, printed log lines, ES2 data and the
 * recorded Android calls.
 */
using System.Globalization;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

/// <summary>Cloud save, boards, share, store, ads and analytics, through the buttons that reach them.</summary>
public class ServiceTests
{
	/// <summary>
	/// Ends a short run so that the game-over board and its service buttons are up.
	/// </summary>
	static void GameOver(Play play)
	{
		play.StartRun();
		play.GameOver(3);
	}

	[Fact]
	public void CloudSaveThenLoadRestoresTheMenu()
	{
		using (var play = new Play())
		{
			Play.User.g_UserDataInfo.nCoinCount = 1234;
			// Saving 1234 coins, dropping to 5 and then loading must bring back 1234, both on the
			// menu and in local save data.
			play.Do("tap SettingBtn", "tap SaveBtn", "tap DataYesBtn", "wait 1");
			Assert.Contains("DatatextInfo: Save complete.", play.Screen());
			play.Do("tap DataOKBtn");
			Play.User.g_UserDataInfo.nCoinCount = 5;
			play.Do("tap SettingBtn", "tap LoadBtn", "tap DataYesBtn", "wait 1");
			string s = play.Screen();
			Assert.Contains("DatatextInfo: Load complete", s);
			Assert.Contains("lbCoinCount: 1234", s);
			Assert.Equal(1234, ES2.Load<UserDataInfo>("UserDataInfo").nCoinCount);
		}
	}

	[Fact]
	public void CloudLoadFailsWithoutASaveOrWithoutSignIn()
	{
		using (var play = new Play())
		{
			// A fresh launch has nothing in the cloud, so load fails.
			play.Do("tap SettingBtn", "tap LoadBtn", "tap DataYesBtn", "wait 1");
			Assert.Contains("DatatextInfo: Fail to load data.", play.Screen());
		}
		using (var play = new Play())
		{
			// Set up again, but nobody signs in.
			PlayGamesPlatform.ResetPlugin();
			GameObject.Find("GPGS").GetComponent<GPGSMgr>().Init();
			// Without sign-in, saving fails and the progress text stops changing.
			play.Do("tap SettingBtn", "tap SaveBtn", "tap DataYesBtn", "wait 1");
			Assert.Contains("DatatextInfo: Fail to save data.", play.Screen());
			string progress = Play.UI.SettingButtons.DatatextProgress.text;
			play.Do("wait 0.5");
			Assert.Equal(progress, Play.UI.SettingButtons.DatatextProgress.text);
		}
	}

	[Fact]
	public void BoardsShowWhatWasReported()
	{
		using (var play = new Play())
		{
			GameOver(play);
			string boards = play.Do("tap RankingBtn", "tap AchieveBtn");
			// The board shows the run's score, and the achievements show the progress reported for
			// each id.
			Assert.Contains("CgkI0000000000EAIQAQ: " + Play.Data.nScore, boards);
			Assert.Contains("CgkI0000000000EAIQBQ: 1%", boards);
			Assert.Contains("CgkI0000000000EAIQAw: 11.1%", boards);
		}
	}

	[Fact]
	public void ShareSendsAJpegScreenshotToAndroid()
	{
		using (var play = new Play())
		{
			GameOver(play);
			play.Do("tap ShareBtn", "wait 0.1");
			// Sharing makes exactly one Android call, to AndroidShareImage, with a string and a
			// byte array.
			string call = Assert.Single(AndroidJavaObject.Calls);
			Assert.StartsWith("com.unity3d.player.UnityPlayer.currentActivity.AndroidShareImage(string(", call);
			Assert.Contains("byte[", call);
		}
	}

	[Fact]
	public void UnpaidRemoveAdsGrantsNothing()
	{
		using (var play = new Play())
		{
			GameOver(play);
			// Without payment both remove-ads purchases fail, setting no flags and granting no
			// Hero.
			string printed = play.Do("tap RemoveAdsIcon", "tap RemoveAdsLowBtn", "tap RemoveAdsHighBtn");
			Assert.Contains("[store] purchase of remove_ads_low failed: not paid", printed);
			Assert.False(Play.User.g_UserDataInfo.bLowRemovAds);
			Assert.False(Play.User.g_UserDataInfo.bHighRemoveAds);
			Assert.False(Play.User.g_UserCharacterInfo[GameData.CHAR_ID.HERO].bAcquire);
		}
	}

	[Fact]
	public void PaidRemoveAdsHideTheBannerAndTheHighOneGivesHero()
	{
		using (var play = new Play())
		{
			GameOver(play);
			// Once marked paid, the low tier hides the banner and saves its flag. The high tier
			// saves its flag, grants Hero and shows the free bonus button.
			UnityPurchasing.MarkPaidForTest("remove_ads_low");
			Assert.Contains("[ads] banner hidden", play.Do("tap RemoveAdsIcon", "tap RemoveAdsLowBtn"));
			Assert.True(ES2.Load<UserDataInfo>("UserDataInfo").bLowRemovAds);
			UnityPurchasing.MarkPaidForTest("remove_ads_high");
			play.Do("tap RemoveAdsIcon", "tap RemoveAdsHighBtn");
			Assert.True(ES2.Load<UserDataInfo>("UserDataInfo").bHighRemoveAds);
			Assert.True(Play.User.g_UserCharacterInfo[GameData.CHAR_ID.HERO].bAcquire);
			Assert.True(Play.UI.AdsMovieUI.FreeBouns.activeSelf);
		}
	}

	[Fact]
	public void ReceiptsFoundAtStartSetTheFlagsAndNoAdsStart()
	{
		// The callback runs before launch, so the store finds the receipt while it sets up.
		using (var play = new Play(null, () => UnityPurchasing.MarkPaidForTest("remove_ads_high")))
		{
			Assert.Contains("[store] set up, 1 receipts", play.Printed);
			Assert.True(Play.User.g_UserDataInfo.bHighRemoveAds);
			Assert.DoesNotContain("[ads] banner shown", play.Printed);
		}
	}

	[Fact]
	public void TheBannerShowsAndARewardedVideoCountsTowardHero()
	{
		using (var play = new Play())
		{
			Assert.Contains("[ads] banner shown", play.Printed);
			// 39 videos plus one more make 40, which unlocks Hero. Six taps down bring Hero's card
			// with its movie button.
			Play.Data.nMoive = 39;
			for (int i = 0; i < 6; i++) play.Do("tap CharArrowDownButton");
			Assert.Contains("[ads] rewarded video played to its end", play.Do("tap MovieAds"));
			Assert.Equal(40, Play.User.g_UserDataInfo.nMovieCount);
			Assert.True(Play.User.g_UserCharacterInfo[GameData.CHAR_ID.HERO].bAcquire);
			Assert.True(Play.UI.PopupUI.LockPopupPanel.activeSelf);
		}
	}

	[Fact]
	public void AppPauseEndsTheAnalyticsSessionAndResumeStartsIt()
	{
		using (var play = new Play())
		{
			Assert.Contains("[analytics] session started", play.Printed);
			// App pause ends the analytics session and resume starts a new one.
			Assert.Contains("[analytics] session ended", play.Do("pause"));
			Assert.Contains("[analytics] session started", play.Do("resume"));
		}
	}
}
