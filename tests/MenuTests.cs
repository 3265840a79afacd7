/*
 * Drives the main menu through Play taps and reads the screen text along with the User and UI
 * state. It covers the default character card and browsing across locked, video-unlocked and empty
 * slots. It also covers buying a character and buying exp, each with an affordable case and a
 * one-coin-short case.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void MainMenuShowsTheSelectedCharacter()
	{
		using (var play = new Play())
		{
			play.Do("tap objIcon");
			string s = play.Screen();
			Assert.Contains("LvNumber: 1/4", s);
			Assert.Contains("ExpNumber: 0/1000", s);
			Assert.Contains("Name (Girl)", s);
			Assert.Contains("TotalNumber: 0", s);
			Assert.Contains("lbCoinCount: 0", s);
			Assert.Contains("Skill : First fever 100M", s);
		}
	}

	[Fact]
	public void BrowsingShowsEachCharactersUnlockTerms()
	{
		using (var play = new Play())
		{
			// One tap down moves from Girl to Man, who is locked at 5000 coins. With 0 coins only
			// the lock price shows, never the buy price, and the start button wears the lock
			// sprite.
			string man = play.Do("tap CharArrowDownButton", "show");
			Assert.Contains("Name (Man)", man);
			Assert.Contains("CharacterLockBuyMoney: 5000", man);
			Assert.DoesNotContain("CharacterBuyMoney", man);
			Assert.Contains("StartBtn (ui_shop_lock_play)", man);
			// Six taps down in all reach a character whose unlock term is a video count of 0 of
			// 40, with the movie-ads button shown.
			for (int i = 0; i < 5; i++) play.Do("tap CharArrowDownButton");
			Assert.Contains("( 0 / 40 )", play.Screen());
			Assert.True(Play.UI.MainMenuInfo.MovieAds.activeSelf);
			// Nine taps down reach an empty slot with no level line, and tapping start there
			// leaves the scene at MAINMENU.
			for (int i = 0; i < 3; i++) play.Do("tap CharArrowDownButton");
			string empty = play.Screen();
			Assert.Contains("ComingSoon: Coming soon", empty);
			Assert.DoesNotContain("LvNumber", empty);
			play.Do("tap StartBtn");
			Assert.Equal(GameData.SCENE.MAINMENU, Play.Data.eScene);
			for (int i = 0; i < 9; i++) play.Do("tap CharArrowUpButton");
			string girl = play.Screen();
			Assert.Contains("StartBtn (ui_shop_button_play)", girl);
			Assert.DoesNotContain("BuyMoney", girl);
		}
	}

	[Fact]
	public void BuyingACharacterSpendsItsPriceAndSavesIt()
	{
		using (var play = new Play())
		{
			// 6000 coins cover Man's 5000 price and leave 1000. The purchase also adds Man to the
			// relay list and is written through ES2.
			Play.User.g_UserDataInfo.nCoinCount = 6000;
			string shown = play.Do("tap CharArrowDownButton", "show");
			Assert.Contains("CharacterBuyMoney: 5000", shown);
			play.Do("tap CharacterBuyBtn");
			Assert.Equal(1000, Play.User.g_UserDataInfo.nCoinCount);
			Assert.True(Play.User.g_UserCharacterInfo[GameData.CHAR_ID.MAN].bAcquire);
			Assert.Contains(GameData.CHAR_ID.MAN, RelaySystem.mRelayCharacterID);
			string s = play.Screen();
			Assert.Contains("[LockPopupPanel]", s);
			Assert.Contains("StartBtn (ui_shop_button_play)", s);
			Assert.True(ES2.LoadDictionary<GameData.CHAR_ID, UserCharacterInfo>("UserCharacterInfo")[GameData.CHAR_ID.MAN].bAcquire);
		}
	}

	[Fact]
	public void BuyingWithTooFewCoinsChangesNothing()
	{
		using (var play = new Play())
		{
			// 4999 is one coin below the 5000 price, so coins, ownership and the popup must all
			// stay as they were.
			Play.User.g_UserDataInfo.nCoinCount = 4999;
			play.Do("tap CharArrowDownButton", "tap CharacterLockBuyBtn");
			Assert.Equal(4999, Play.User.g_UserDataInfo.nCoinCount);
			Assert.False(Play.User.g_UserCharacterInfo[GameData.CHAR_ID.MAN].bAcquire);
			Assert.DoesNotContain("[LockPopupPanel]", play.Screen());
		}
	}

	[Fact]
	public void BuyingExpRaisesTheLevelAtItsThreshold()
	{
		using (var play = new Play())
		{
			// 900 coins pay for five exp buys at 180 each. The first tap only opens the buy panel.
			Play.User.g_UserDataInfo.nCoinCount = 180 * 5;
			play.Do("tap PluseBtn");
			Assert.True(Play.UI.MainMenuInfo.CenBuyExpBtn.activeInHierarchy);
			// Four buys give 800 exp, so each buy adds 200, and the level stays at 1.
			for (int i = 0; i < 4; i++) play.Do("tap PluseBtn", "tap BuyExpBtn");
			Assert.Contains("ExpNumber: 800/1000", play.Screen());
			Assert.DoesNotContain("[LvPopupPanel]", play.Screen());
			// The fifth buy reaches 1000/1000, which raises Girl to level 2 with its popup and
			// spends all 900 coins.
			play.Do("tap PluseBtn", "tap BuyExpBtn");
			string s = play.Screen();
			Assert.Contains("[LvPopupPanel]", s);
			Assert.Contains("LvNumber: 2/4", s);
			Assert.Equal(0, Play.User.g_UserDataInfo.nCoinCount);
			Assert.Equal(2, Play.User.g_UserCharacterInfo[GameData.CHAR_ID.GIRL].nCharacterLV);

			GameData.CharacterAniInfo girl = Play.Data.g_mapCharacterInfo[GameData.CHAR_ID.GIRL];
			// With nDeshLv set to 3 and the total put 200 below the level score, one more 180-coin
			// buy reaches the top level, 4/4. After that the plus button hides and Girl switches
			// to her costume idle animation.
			girl.nDeshLv = 3;
			girl.nAcquireTotalCont = girl._nAcquireLvScore - 200;
			Play.User.g_UserDataInfo.nCoinCount = 180;
			play.Do("tap LvButtonExit", "tap PluseBtn", "tap BuyExpBtn");
			Assert.Contains("LvNumber: 4/4", play.Screen());
			Assert.False(Play.UI.MainMenuInfo.PluseBtn.activeSelf);
			Assert.Equal("Girl_Costume_Idle", Play.Data.g_mapCharacterInfo[GameData.CHAR_ID.GIRL].aniIdle);
		}
	}

	[Fact]
	public void BuyingExpWithTooFewCoinsShowsTheNotBuyButton()
	{
		using (var play = new Play())
		{
			// 179 is one coin short of the 180 exp price, so the not-buy button shows and neither
			// coins nor nGrow change.
			Play.User.g_UserDataInfo.nCoinCount = 179;
			play.Do("tap PluseBtn", "tap BuyExpBtn");
			Assert.True(Play.UI.MainMenuInfo.CenNotBuyExpBtn.activeInHierarchy);
			Assert.Equal(179, Play.User.g_UserDataInfo.nCoinCount);
			Assert.Equal(0, Play.User.g_UserCharacterInfo[GameData.CHAR_ID.GIRL].nGrow);
		}
	}
}
