/*
 * Plays runs through Play's StartRun, Step, Miss and GameOver, and checks scoring, coins, the time
 * gauge and the side switch. It also checks what happens at game over: save data, the score board,
 * and the interstitial and ReviewPopup counters across ten games.
 */
using UnityEngine;
using Xunit;

public class PlayTests
{
	[Fact]
	public void TheTutorialTapStartsTheRunWithAFirstStep()
	{
		using (var play = new Play())
		{
			// Tapping start opens the opening panel for the selected Girl only. The run does not
			// begin until the tutorial background is tapped.
			play.Do("tap StartBtn", "wait 0.5");
			Assert.False(Play.Data.bGameStart);
			Assert.True(Play.UI.OpeningPanel.activeSelf);
			Assert.True(Play.UI.InGameUI.OpeningMgrScript.OpeningObjects[(int)GameData.CHAR_ID.GIRL].activeSelf);
			Assert.False(Play.UI.InGameUI.OpeningMgrScript.OpeningObjects[(int)GameData.CHAR_ID.MAN].activeSelf);
			play.Do("tap uiTutorialBG");
			Assert.True(Play.Data.bGameStart);
			// That tap is itself the first step, so the score is already 1 and only the right
			// arrow shows.
			Assert.Equal(1, Play.Data.nScore);
			Assert.Contains("ScoreNumber: 1M", play.Screen());
			Assert.True(Play.UI.InGameUI.ArrowRight.activeSelf);
			Assert.False(Play.UI.InGameUI.ArrowLeft.activeSelf);
		}
	}

	[Fact]
	public void StepsScoreAndPayCoinsAndMonstersCount()
	{
		using (var play = new Play())
		{
			play.StartRun();
			while (!play.Next().StartsWith("Mon")) play.Step();
			int score = Play.Data.nScore, monsters = Play.Data.nMonScore;
			float coins = Play.Data.nCoin;
			play.Step();
			Assert.Equal(score + 1, Play.Data.nScore);
			Assert.Equal(monsters + 1, Play.Data.nMonScore);
			// A monster step adds one point, one monster and 0.2 coins.
			Assert.Equal(coins + 0.2f, Play.Data.nCoin, 3);
			while (play.Next() != "CoinRot") play.Step();
			coins = Play.Data.nCoin;
			play.Step();
			// A CoinRot step pays 5.2 coins in all.
			Assert.Equal(coins + 5.2f, Play.Data.nCoin, 3);
			Assert.Contains("ScoreNumber: " + Play.Data.nScore + "M", play.Screen());
		}
	}

	[Fact]
	public void BridgesAreRelaidSoTheRouteGoesOn()
	{
		using (var play = new Play())
		{
			play.StartRun();
			int monsters = 0;
			for (int i = 0; i < 150; i++)
			{
				// Only monsters met after step 100 are counted, so the route must keep producing
				// new ground well past its start.
				if (play.Next().StartsWith("Mon") && i > 100) monsters++;
				play.Step();
				// Refilling the gauge after each step keeps the timer from ending the run.
				Play.UI.InGameUI.GuageBar.fillAmount = 1f;
			}
			Assert.False(Play.Data.bGameFiled);
			Assert.True(Play.Data.nScore > 150);
			Assert.True(monsters > 0);
		}
	}

	[Fact]
	public void TheSwitchSettingSwapsTheSides()
	{
		using (var play = new Play())
		{
			play.Do("tap SettingBtn", "tap SwitchBtn", "tap SettingBtn");
			Assert.True(Play.Data.bSwitchBtn);
			play.StartRun();
			while (play.Next() != "-") play.Step();
			int score = Play.Data.nScore;
			// With the sides swapped, a left tap on this step must score rather than fail.
			play.Do("tap LeftTouch");
			Assert.Equal(score + 1, Play.Data.nScore);
			Assert.False(Play.Data.bGameFiled);
		}
	}

	[Fact]
	public void AMissEndsTheRunWithTheGameOverBoard()
	{
		using (var play = new Play())
		{
			play.StartRun();
			for (int i = 0; i < 10; i++) play.Step();
			float y = Play.Manager.PlayerObject.transform.position.y;
			play.GameOver();
			// The fail frame drops the character ten units, wherever it stood.
			Assert.Equal(y - 10f, Play.Manager.PlayerObject.transform.position.y, 3);
			int score = Play.Data.nScore;
			// The tutorial tap scores 1 and ten more steps add 10, so the score is at least 11.
			Assert.True(score >= 11);
			string s = play.Screen();
			Assert.Contains("[GameOverPanel]", s);
			Assert.Contains("ScroeNumber: " + score, s);
			Assert.Contains("BestNumber: " + score, s);
			Assert.Contains("MonsterNumber: +" + Play.Data.nMonScore, s);
			Assert.Contains("UserTotalCoinNumber: " + (int)Play.User.g_UserDataInfo.nCoinCount, s);
			// The final score must reach the board under that id, and both the game count and the
			// best score must be saved.
			Assert.Equal(score, GooglePlayGames.PlayGamesPlatform.Instance.Scores["CgkI0000000000EAIQAQ"]);
			Assert.Equal(1, ES2.Load<int>("nGameCount"));
			Assert.Equal(score, ES2.Load<UserDataInfo>("UserDataInfo").nUserBestScore);
		}
	}

	[Fact]
	public void AnEmptyTimeGaugeBringsTheSharkAndGameOver()
	{
		using (var play = new Play())
		{
			play.StartRun();
			// A nearly empty gauge runs out within half a second, bringing the shark and the fail
			// state. The board follows within four more seconds.
			Play.UI.InGameUI.GuageBar.fillAmount = 0.01f;
			play.Do("wait 0.5");
			Assert.True(Play.Manager.objShark.activeSelf);
			Assert.True(Play.Data.bGameFiled);
			play.Do("wait 4");
			Assert.Contains("[GameOverPanel]", play.Screen());
		}
	}

	[Fact]
	public void ShortRunsCountHalfTowardTheInterstitialAndAReviewIsAskedAfterFourGames()
	{
		using (var play = new Play())
		{
			for (int game = 1; game <= 10; game++)
			{
				if (game == 1) play.StartRun();
				else play.Do("tap ReStartBtn", "wait 0.5", "tap uiTutorialBG");
				play.GameOver();
				// The interstitial must show on the tenth short game and on none before it.
				Assert.Equal(game == 10, play.Printed.Contains("[ads] interstitial shown"));
				// The check runs before this game is counted: four games played before it.
				Assert.Equal(game == 5, Play.UI.GameOverButtons.ReviewPopup.activeSelf);
				// Dismissing the popup lets the next restart go ahead.
				if (game == 5) play.Do("tap ReviewNoBtn");
			}
			Assert.Equal(10, Play.User.nGameCount);
		}
	}
}
