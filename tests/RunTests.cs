/*
 * Starts runs with chosen characters and pushes them into fever, character skills, revival and
 * relay. It checks the flags on Play.Data, SkillManager and RelaySystem and the UI objects they
 * drive. Play.Choose selects a character before StartRun, and tapping CharShowBtn after each run
 * lets the next character be chosen in the same session.
 */
using UnityEngine;
using Xunit;

/// <summary>Fever, skills, revival and relay: what a run does beyond plain steps.</summary>
public class RunTests
{
	[Fact]
	public void AFullFeverGaugeStartsFeverAfterTheBannerAndThePrompt()
	{
		using (var play = new Play())
		{
			play.StartRun();
			Assert.False(Play.UI.InGameUI.FeverBG.activeSelf);
			// Refilling the gauge each step keeps the run alive until a score of 100, which must
			// fill the fever gauge.
			while (Play.Data.nScore < 100) { play.Step(); Play.UI.InGameUI.GuageBar.fillAmount = 1f; }
			play.Do("wait 0.1");
			Assert.True(Play.Manager.FeverStartObj.activeSelf);
			// While the banner shows, touches are blocked. The tap prompt appears three seconds
			// later, and tapping it starts fever.
			Assert.True(Play.Data.bTouchStop);
			play.Do("wait 3");
			Assert.True(Play.UI.InGameUI.FeverTap.activeSelf);
			play.Do("tap FeverBG");
			Assert.True(Play.Data.bFeverMode);
			// In fever the next step lands on coins.
			Assert.Equal("CoinRot", play.Next());
			int score = Play.Data.nScore;
			for (int i = 0; i < 12; i++) play.Do("tap LeftTouch");
			int gained = Play.Data.nScore - score;
			// Twelve taps must gain at least one point and fewer than twelve.
			Assert.InRange(gained, 1, 11);
			play.Do("wait 4");
			Assert.False(Play.Data.bFeverMode);
			// Once fever ends four seconds later, nFeverCount equals the points gained during it,
			// no skill text remains and the time gauge is back.
			Assert.Equal(gained, Play.Data.nFeverCount);
			Assert.DoesNotContain("uiSkillText", play.Screen());
			Assert.True(Play.UI.InGameUI.TimeGuageObj.activeSelf);
		}
	}

	[Fact]
	public void EachCharacterBringsItsSkill()
	{
		using (var play = new Play())
		{
			play.Choose(GameData.CHAR_ID.MAN);
			play.StartRun();
			Assert.Equal(SkillManager.SKILL.FeverTimeUp, Singleton<SkillManager>.Instance.mSkill);
			// Man's skill lengthens fever by 0.2.
			Assert.Equal(0.2f, Singleton<SkillManager>.Instance.fAddFeverTime, 3);
			play.GameOver(); play.Do("tap CharShowBtn");

			play.Choose(GameData.CHAR_ID.NAVY);
			play.StartRun();
			// With the monster counter at 99, the next monster must stop the clock, so the gauge
			// holds still for half a second.
			Singleton<SkillManager>.Instance.nMonsterCount = 99;
			while (!play.Next().StartsWith("Mon")) play.Step();
			play.Step();
			Assert.True(Singleton<SkillManager>.Instance.bTimeStop);
			float gauge = Play.UI.InGameUI.GuageBar.fillAmount;
			play.Do("wait 0.5");
			Assert.Equal(gauge, Play.UI.InGameUI.GuageBar.fillAmount);
			play.GameOver(); play.Do("tap CharShowBtn");

			play.Choose(GameData.CHAR_ID.FACE);
			play.StartRun();
			for (int i = 0; i < 30; i++) play.Step();
			float before = Play.User.g_UserDataInfo.nCoinCount;
			float earned = Play.Data.nCoin;
			play.GameOver();
			// Face adds 10% of the run's coins, rounded, to the balance, and the sum is then
			// floored. Thirty steps earn enough for a bonus of at least 1. For example, 100.4
			// owned and 12.6 earned give round(1.26) = 1 and floor(101.4) = 101.
			Assert.True(Mathf.Round(earned * 0.1f) >= 1f);
			Assert.Equal(Mathf.Floor(before + Mathf.Round(earned * 0.1f)), Play.User.g_UserDataInfo.nCoinCount, 3);
			play.Do("tap CharShowBtn");

			play.Choose(GameData.CHAR_ID.HERO);
			play.StartRun();
			// Hero's shield absorbs one miss: a second later the run goes on with the shield spent
			// and touches unblocked.
			play.Miss();
			play.Do("wait 1");
			Assert.False(Play.Data.bGameFiled);
			Assert.False(Singleton<SkillManager>.Instance.bShield);
			Assert.False(Play.Data.bTouchStop);
			play.Do("tap CharShowBtn");
		}
	}

	[Fact]
	public void SurfersAutoMoveAndThePandaBringsARelay()
	{
		using (var play = new Play())
		{
			play.Choose(GameData.CHAR_ID.BIKINI);
			play.StartRun();
			// Bikini's booster moves on its own for eight seconds, reaching exactly 200 points,
			// and then turns off.
			Assert.True(Singleton<SkillManager>.Instance.bBooster);
			play.Do("wait 8");
			Assert.Equal(200, Play.Data.nScore);
			Assert.False(Singleton<SkillManager>.Instance.bBooster);
			play.GameOver(); play.Do("tap CharShowBtn");

			play.Choose(GameData.CHAR_ID.PANDA);
			// Panda starts in relay mode without holding a relay item.
			play.Do("tap StartBtn", "wait 0.5");
			Assert.True(Play.Data.bRelayMode);
		}
	}

	[Fact]
	public void RevivalResumesTheRunWithAFullGaugeAndUsesTheItem()
	{
		using (var play = new Play())
		{
			Play.User.nRevivalItem = 1;
			play.StartRun();
			for (int i = 0; i < 5; i++) play.Step();
			// The gauge is set low before the miss so that the refill on revival can be seen.
			Play.UI.InGameUI.GuageBar.fillAmount = 0.2f;
			play.Miss();
			play.Do("wait 2");
			Assert.True(Play.UI.InGameUI.RevivalObject.activeSelf);
			// Accepting revival must resume the run, use up the saved item and refill the gauge
			// above 0.8. The next step must score again.
			play.Do("tap RevivalYesBtn", "wait 3");
			Assert.False(Play.Data.bGameFiled);
			Assert.Equal(0, Play.User.nRevivalItem);
			Assert.Equal(0, ES2.Load<int>("RevivalItem"));
			Assert.True(Play.UI.InGameUI.GuageBar.fillAmount > 0.8f);
			int score = Play.Data.nScore;
			play.Step();
			Assert.Equal(score + 1, Play.Data.nScore);
		}
	}

	[Fact]
	public void RevivalRefusedOrTimedOutIsGameOver()
	{
		using (var play = new Play())
		{
			Play.User.nRevivalItem = 1;
			play.StartRun();
			play.Miss();
			// Refusing the offer ends the run.
			play.Do("wait 2", "tap RevivalNoBtn", "wait 0.2");
			Assert.Contains("[GameOverPanel]", play.Screen());
			play.Do("tap CharShowBtn");
			play.Choose(GameData.CHAR_ID.KUNGFU);
			play.StartRun();
			play.Miss();
			play.Do("wait 2");
			Assert.True(Play.UI.InGameUI.RevivalObject.activeSelf);
			// Kungfu also gets the offer, and left unanswered for 5.5 seconds it runs out into
			// game over.
			play.Do("wait 5.5");
			Assert.Contains("[GameOverPanel]", play.Screen());
		}
	}

	[Fact]
	public void ARelayRunHandsOverToTheNextOwnedCharacter()
	{
		using (var play = new Play())
		{
			play.Choose(GameData.CHAR_ID.MAN);
			// Choosing Man and then Girl runs Girl with Man next in the relay. One relay item
			// turns relay mode on, with the handover set at bridge 100.
			play.Choose(GameData.CHAR_ID.GIRL);
			Play.User.nRelayItem = 1;
			play.StartRun();
			Assert.True(Play.Data.bRelayMode);
			Assert.Equal(100, RelaySystem.mRelayCharacterInfo[0].mRelayBrigeIndex);
			play.Do("wait 3");
			while (Play.Data.nScore < 75) { play.Step(); Play.UI.InGameUI.GuageBar.fillAmount = 1f; }
			// By score 75 the mini map mask sits at x -377 and the mini map camera's rect lies
			// inside the screen.
			Assert.Equal(new Vector3(-377f, -78f, 0f).x, Play.Manager.mEventModeObj.MiniMapMaskTrs.localPosition.x);
			Rect mini = Play.Manager.mEventModeObj.MiniMapCam.GetComponent<Camera>().rect;
			Assert.True(mini.x >= 0f && mini.y >= 0f && mini.x + mini.width <= 1f && mini.y + mini.height <= 1f);
			// At half gauge, the handover by score 85 must switch to Man with his fever skill and
			// refill the gauge above 0.9. It must also hide his waiting object and move the relay
			// index to 1.
			while (Play.Data.nScore < 85) { Play.UI.InGameUI.GuageBar.fillAmount = 0.5f; play.Step(); }
			Assert.Equal(GameData.CHAR_ID.MAN, Play.Data.SelectCharacter);
			Assert.Equal(SkillManager.SKILL.FeverTimeUp, Singleton<SkillManager>.Instance.mSkill);
			Assert.True(Play.UI.InGameUI.GuageBar.fillAmount > 0.9f);
			Assert.False(RelaySystem.mRelayCharacterInfo[0].mWaitObject.activeSelf);
			Assert.Equal(1, RelaySystem.nSelectRelayInfo);
		}
	}
}
