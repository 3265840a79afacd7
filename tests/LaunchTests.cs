/*
 * Launches the game twice over one data folder. The first launch checks the scene, the store
 * set-up, sign-in and a best of 0, then plays a five-step run to a miss and checks that
 * UserDataInfo.es2 was written. The second launch is opened on the moved folder and must show the
 * saved best and one game played.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class LaunchTests
{
	[Fact]
	public void LaunchShowsTheMenuAndASecondLaunchFindsTheSaves()
	{
		string dir;
		using (var play = new Play())
		{
			dir = play.DataDir;
			Assert.Equal("Scene_Game", Engine.ActiveScene);
			Assert.Contains("[store] set up, 0 receipts", play.Printed);
			Assert.Contains("signed in as LocalPlayer", play.Printed);
			Assert.Contains("BestNumber: 0", play.Screen());
			play.StartRun();
			for (int i = 0; i < 5; i++) play.Step();
			play.Miss();
			play.Do("wait 4");
			Assert.True(File.Exists(Path.Combine(dir, "UserDataInfo.es2")));
			Directory.Move(dir, dir + "-kept");
		}
		using (var again = new Play(dir + "-kept"))
		{
			Assert.True(Play.User.g_UserDataInfo.nUserBestScore >= 5);
			Assert.Contains("BestNumber: " + Play.User.g_UserDataInfo.nUserBestScore, again.Screen());
			Assert.Equal(1, Play.User.nGameCount);
		}
	}
}
