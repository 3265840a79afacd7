/*
 * Opens menus and panels by taps, the back key and app pause. It checks Time.timeScale, panel
 * visibility, saved settings, the ReviewPopup's store link and payment, labels under a chosen UI
 * culture, the start tutorial and the reward offered after a run.
 */
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>Settings, pause, back key, review, languages, tutorial popup and the end-of-run reward.</summary>
public class ScreenTests
{
	[Fact]
	public void SettingsPauseAndTheirTogglesAreSaved()
	{
		using (var play = new Play())
		{
			play.Do("tap SettingBtn");
			// Opening settings sets the time scale to 0, and the sound and music toggles change
			// their sprites and are saved at once.
			Assert.Equal(0f, Time.timeScale);
			string s = play.Do("tap SoundBtn", "tap MusicBtn", "show");
			Assert.Contains("SoundBtn (ui_setting_button_sound_off)", s);
			Assert.Contains("MusicBtn (ui_setting_button_music_off)", s);
			Assert.True(ES2.Load<UserDataInfo>("UserDataInfo").bUserSoundOff);
			Assert.True(ES2.Load<UserDataInfo>("UserDataInfo").bUserMusicOff);
			// RePlayBtn closes settings and sets the time scale back to 1.
			play.Do("tap RePlayBtn");
			Assert.Equal(1f, Time.timeScale);
			Assert.False(Play.UI.SettingPanel.activeSelf);

			play.StartRun();
			// Pausing a run freezes the gauge, so a second of waiting leaves it unchanged.
			play.Do("tap PauseBtn");
			Assert.Equal(0f, Time.timeScale);
			float gauge = Play.UI.InGameUI.GuageBar.fillAmount;
			play.Do("wait 1");
			Assert.Equal(gauge, Play.UI.InGameUI.GuageBar.fillAmount);
			play.Do("tap PauseCancelBtn");
			Assert.Equal(1f, Time.timeScale);
			// An app pause opens the same pause panel.
			play.Do("pause");
			Assert.True(Play.UI.PausePanel.activeSelf);
			play.Do("tap PauseCancelBtn");
			play.GameOver(3);
			// From settings during a run, HomeBtn returns to MAINMENU with the character menu.
			play.Do("tap SettingBtn", "tap HomeBtn");
			Assert.Equal(GameData.SCENE.MAINMENU, Play.Data.eScene);
			Assert.Contains("[CharacterMenuPanel]", play.Screen());
		}
	}

	[Fact]
	public void TheBackKeyClosesTheTopLayerOrAsksToExit()
	{
		using (var play = new Play())
		{
			Assert.True(GameObject.Find("StartTutorial") != null);
			// The back key closes one layer at a time: first the start tutorial, then the exp
			// panel. With nothing open it shows the exit prompt, and pressing it again closes that
			// prompt, just as ExitNoBtn does.
			play.Do("key Escape");
			Assert.Null(GameObject.Find("StartTutorial"));
			play.Do("tap PluseBtn", "key Escape");
			Assert.False(Play.UI.MainMenuInfo.BuyExpPanel.activeSelf);
			play.Do("key Escape");
			Assert.True(Play.UI.ExitPanle.activeSelf);
			play.Do("key Escape");
			Assert.False(Play.UI.ExitPanle.activeSelf);
			play.Do("key Escape", "tap ExitNoBtn");
			Assert.False(Play.UI.ExitPanle.activeSelf);
			// Back also closes settings and sets the time scale back to 1.
			play.Do("tap SettingBtn", "key Escape");
			Assert.False(Play.UI.SettingPanel.activeSelf);
			Assert.Equal(1f, Time.timeScale);

			play.StartRun();
			// In a run, back pauses and back again resumes. On the board it first closes the
			// remove-ads panel and then leaves for the menu.
			play.Do("key Escape");
			Assert.True(Play.UI.PausePanel.activeSelf);
			play.Do("key Escape");
			Assert.False(Play.UI.PausePanel.activeSelf);
			play.GameOver(3);
			play.Do("tap RemoveAdsIcon", "key Escape");
			Assert.False(Play.UI.AdsMovieUI.RemoveAdsPanel.activeSelf);
			play.Do("key Escape");
			Assert.Equal(GameData.SCENE.MAINMENU, Play.Data.eScene);
		}
	}

	[Fact]
	public void TheReviewPopupOpensTheStoreThanksAndPays()
	{
		using (var play = new Play())
		{
			// With four games already counted, the popup opens at this game over and hides ExitOK
			// until it is answered.
			Play.User.nGameCount = 4;
			play.StartRun();
			play.GameOver(3);
			Assert.True(Play.UI.GameOverButtons.ReviewPopup.activeSelf);
			Assert.False(Play.UI.GameOverButtons.ExitOK.activeSelf);
			float coins = Play.User.g_UserDataInfo.nCoinCount;
			// Yes opens the store page and saves ReviewWrite. ExitOK then pays 1000 coins and
			// closes the popup.
			Assert.Contains("[device] open URL https://play.google.com/store/apps/details?id=", play.Do("tap ReviewYesBtn"));
			Assert.True(ES2.Load<bool>("ReviewWrite"));
			play.Do("tap ExitOK");
			Assert.Equal(coins + 1000, Play.User.g_UserDataInfo.nCoinCount);
			Assert.False(Play.UI.GameOverButtons.ReviewPopup.activeSelf);
		}
	}

	[Fact]
	public void OtherLanguagesSwapInLocalizedLabels()
	{
		// The UI culture is set before launch through Play's second argument and is restored in
		// finally, so later code sees the culture it started with.
		CultureInfo culture = CultureInfo.CurrentUICulture;
		try
		{
			using (var play = new Play(null, () => CultureInfo.CurrentUICulture = new CultureInfo("th-TH")))
			{
				LanguageManager lm = MonoSingleton<LanguageManager>.instance;
				Assert.Equal(LanguageData.LANGUAGE.THAI, LanguageData.mLanguageType);
				// Under Thai the best label is shown as text rather than the image object, and the
				// locked and exit texts are absent from the menu.
				Assert.False(lm.CharMenu_BestObj.activeSelf);
				Assert.True(lm.CharMenu_BestText.gameObject.activeSelf);
				Assert.NotEqual("", lm.CharMenu_BestText.text);
				string menu = play.Screen();
				Assert.Contains("CharMenu_BestText", menu);
				Assert.DoesNotContain("CharMenu_LockedText", menu);
				Assert.DoesNotContain("CharMenu_ExitText", menu);
				play.StartRun();
				// The revival item text appears only when an item is held, and even then its image
				// object stays hidden.
				Assert.DoesNotContain("InGame_RevivelItemText", play.Screen());
			}
			using (var play = new Play(null, () => CultureInfo.CurrentUICulture = new CultureInfo("th-TH")))
			{
				Play.User.nRevivalItem = 1;
				play.StartRun();
				Assert.Contains("InGame_RevivelItemText", play.Screen());
				Assert.False(MonoSingleton<LanguageManager>.instance.InGame_RevivelItemObj.activeInHierarchy);
			}
			using (var play = new Play(null, () => CultureInfo.CurrentUICulture = new CultureInfo("en-US")))
			{
				LanguageManager lm = MonoSingleton<LanguageManager>.instance;
				// Under English the image object is shown and the remove-ads label has text.
				Assert.True(lm.CharMenu_BestObj.activeSelf);
				Assert.NotEqual("", lm.RemoveAds_LowObj.GetComponent<UILabel>().text);
			}
		}
		finally { CultureInfo.CurrentUICulture = culture; }
	}

	[Fact]
	public void TheTutorialPopupShowsOnePageUntilSkippedOrPaused()
	{
		using (var play = new Play())
		{
			StartTutorial tutorial = GameObject.Find("StartTutorial").GetComponent<StartTutorial>();
			// Exactly one page is shown at a time, and skipping hides the popup.
			Assert.Single(tutorial.listTutorial, page => page.activeSelf);
			play.Do("tap TutorialSkipBtn");
			Assert.False(tutorial.gameObject.activeSelf);
		}
		using (var play = new Play())
		{
			// An app pause right after launch removes the tutorial.
			play.Do("pause");
			Assert.Null(GameObject.Find("StartTutorial"));
		}
	}

	[Fact]
	public void TheRewardAfterARunIsAppliedAndSaved()
	{
		using (var play = new Play())
		{
			RewardManager reward = Singleton<RewardManager>.Instance;
			// Online, a multiplier is offered through a video; the run is replayed until one is drawn.
			RewardManager.REWARD_TYPE wanted = Application.internetReachability == NetworkReachability.NotReachable ? RewardManager.REWARD_TYPE.REVIVAL : RewardManager.REWARD_TYPE.MULTIPLY;
			Action draw = () =>
			{
				play.StartRun();
				play.GameOver(45);
				// The run is replayed at most 30 more times until the wanted offer is drawn.
				for (int i = 0; i < 30 && reward.GetRewardType() != wanted; i++)
				{
					play.Do("tap ReStartBtn", "wait 0.5", "tap uiTutorialBG");
					play.GameOver(45);
				}
				Assert.Equal(wanted, reward.GetRewardType());
			};
			draw();
			// Left unclaimed, the offer closes with the board.
			play.Do("tap CharShowBtn");
			Assert.DoesNotContain("[AdsMoviePanle]", play.Screen());
			Assert.False(Play.UI.AdsMovieUI.AdsMoviePanle.activeInHierarchy);
			draw();
			float coins = Play.User.g_UserDataInfo.nCoinCount, runCoins = Play.Data.nCoin;
			if (wanted == RewardManager.REWARD_TYPE.MULTIPLY)
			{
				// The offer shows the run's coins times the multiplier, cast to int. For example,
				// 45.6 coins at ×2 show +91. Watching the video adds the uncast product to the
				// balance and saves it.
				Assert.Contains("MovieCoinNumber: +" + (int)(runCoins * reward.GetRewardMultiply()), play.Screen());
				Assert.Contains("[ads] Unity Ads video rewardedVideo played to its end", play.Do("tap VideBouns"));
				Assert.Equal(coins + runCoins * reward.GetRewardMultiply(), Play.User.g_UserDataInfo.nCoinCount, 3);
				Assert.Equal(Play.User.g_UserDataInfo.nCoinCount, ES2.Load<UserDataInfo>("UserDataInfo").nCoinCount);
			}
			else
			{
				// Offline, the free button grants one revival item, which is saved.
				play.Do("tap FreeBouns");
				Assert.Equal(1, ES2.Load<int>("RevivalItem"));
			}
			// Either way the reward is marked complete.
			Assert.True(reward.bRewardComplite);
		}
	}
}
