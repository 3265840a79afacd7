/*
 * Follows the scene objects that move around a run: the ShadowManager ghost, the mini map camera,
 * the floor tint, the cloud and background layers, the main camera, the dash trail effects and the
 * background swap at a score. Positions and sprite names are read straight from the scene by
 * object name.
 */
using System.Collections;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>The ghost runner and the scene's motion around a run.</summary>
public class WorldTests
{
	[Fact]
	public void TheGhostRunsRecordsTheRunAndIsResetForTheNext()
	{
		using (var play = new Play())
		{
			// The ghost moves right once the run starts and keeps one entry per run in its private
			// mUserScoreRecord, read here by reflection. Leaving the board puts it back at its
			// start.
			ShadowManager ghost = Singleton<ShadowManager>.Instance;
			float start = ghost.transform.position.x;
			play.StartRun();
			play.Do("wait 1");
			Assert.True(ghost.transform.position.x > start);
			play.GameOver();
			var records = (IList)typeof(ShadowManager).GetField("mUserScoreRecord", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(ghost);
			Assert.Single(records);
			play.Do("tap CharShowBtn");
			Assert.Equal(start, ghost.transform.position.x, 3);
		}
	}

	[Fact]
	public void TheSceneMovesWithTheRun()
	{
		using (var play = new Play())
		{
			Camera mini = Play.Manager.mEventModeObj.MiniMapCam.GetComponent<Camera>();
			// The mini map camera draws into only part of the screen, and the floor tint changes
			// within half a second.
			Assert.NotEqual(new Rect(0, 0, 1, 1), mini.rect);
			tk2dSprite floor = GameObject.Find("TargetFloor").GetComponent<TargetFloorTweenColor>().targetSpriteRenderer;
			Color c = floor.color;
			play.Do("wait 0.5");
			Assert.NotEqual(c.r, floor.color.r);

			GameObject cloud = GameObject.Find("Cloud0"), upper = GameObject.Find("UpperParent");
			// The first run starts from the layout that every later run is reset to.
			Assert.Equal(3.76f, upper.transform.localPosition.y);
			Assert.Equal(-4f, GameObject.Find("LowerParent").transform.localPosition.x);
			Assert.Equal("bg_lower_1", GameObject.Find("LowerBG").GetComponent<tk2dSprite>().spriteName);
			float cloudX = cloud.transform.localPosition.x, upperX = upper.transform.localPosition.x;
			// At dash level 2, a monster step after twenty steps must play Effect_Dash on an
			// enabled LvEffect object.
			Play.Data.g_mapCharacterInfo[GameData.CHAR_ID.GIRL].nDeshLv = 2;
			play.StartRun();
			for (int i = 0; i < 20; i++) play.Step();
			while (!play.Next().StartsWith("Mon")) play.Step();
			play.Step();
			Assert.Contains(Engine.AllObjects(), o => o.GetComponent<LvEffect>() != null && o.GetComponent<tk2dSprite>().enabled && o.GetComponent<tk2dSpriteAnimator>().IsPlaying("Effect_Dash"));
			play.Do("wait 1");
			// Clouds and the upper layer scroll left, and the camera sits between x 20 and 4 units
			// behind the player.
			Assert.True(cloud.transform.localPosition.x < cloudX);
			Assert.True(upper.transform.localPosition.x < upperX);
			float playerX = Play.Manager.PlayerObject.transform.position.x;
			Assert.InRange(Camera.main.transform.position.x, 20f, playerX - 4f + 0.01f);

			tk2dSprite lower = GameObject.Find("MiddleBG").GetComponent<tk2dSprite>();
			string before = lower.spriteName;
			// Setting the score to 500 and stepping once swaps the middle background sprite.
			Play.Data.nScore = 500;
			play.Step();
			Assert.NotEqual(before, lower.spriteName);
			// The old look fades out exactly over the tiles it covered.
			for (int i = 0; i < 4; i++) Assert.Equal(Vector3.zero, GameObject.Find("TempUpperBG_" + i).transform.localPosition);
		}
	}

	[Fact]
	public void ATrailReusedBeforeItEndsStillLastsItsTime()
	{
		using (var play = new Play())
		{
			Play.Data.g_mapCharacterInfo[GameData.CHAR_ID.GIRL].nDeshLv = 3;
			play.StartRun();
			// Six pooled trails: the sixth quick step reuses the first, still showing.
			for (int i = 0; i < 6; i++) play.Step();
			// The reused trail is expected at 2 units behind the player's position after the sixth
			// step, and still showing 0.3 seconds later.
			float x = Play.Manager.PlayerObject.transform.localPosition.x - 2f;
			play.Do("wait 0.3");
			Assert.Contains(Engine.AllObjects(), o => o.GetComponent<LvEffect>() != null && o.GetComponent<tk2dSprite>().enabled && System.Math.Abs(o.transform.localPosition.x - x) < 0.01f);
		}
	}
}
