using System;
using System.IO;
using System.Reflection;
using Example;
using GoogleMobileAds.Api;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A fresh player per test, with its own save folder, run through the example's scenes and commands.</summary>
public class Play : IDisposable
{
	public readonly string DataDir;
	readonly StringWriter output = new StringWriter();
	readonly TextWriter console = Console.Out;

	public Play(string dataDir = null, Action beforeBoot = null)
	{
		DataDir = dataDir ?? Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", DataDir);
		// Static state a new process would not have.
		typeof(InAppManager).GetField("storeController", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		typeof(InAppManager).GetField("extensionProvider", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		RewardBasedVideoAd.ResetPlugin();
		PlayGamesPlatform.ResetPlugin();
		UnityPurchasing.ClearPaidForTest();
		AndroidJavaObject.Calls.Clear();
		System.Globalization.CultureInfo.CurrentUICulture = new System.Globalization.CultureInfo("en-US");
		Console.SetOut(output);
		Player.Out = output;
		beforeBoot?.Invoke();
		Player.Boot();
		Engine.Step(5f);
	}

	/// <summary>Runs commands as typed in the example; returns what they printed.</summary>
	public string Do(params string[] commands)
	{
		int mark = output.GetStringBuilder().Length;
		foreach (string c in commands) Player.Run(c);
		return output.ToString().Substring(mark);
	}

	public string Screen() { return Do("show"); }
	public string Printed { get { return output.ToString(); } }

	public static GameData Data { get { return Singleton<GameData>.Instance; } }
	public static UserData User { get { return Singleton<UserData>.Instance; } }
	public static MyUIManager UI { get { return Singleton<MyUIManager>.Instance; } }
	public static GameManager Manager { get { return GameObject.Find("GameMgr").GetComponent<GameManager>(); } }

	/// <summary>Starts a run: Start, then the tap on the tutorial overlay.</summary>
	public void StartRun()
	{
		Do("tap StartBtn", "wait 0.5", "tap uiTutorialBG");
	}

	/// <summary>Gives the player a character and picks it on the menu with the arrows.</summary>
	public void Choose(GameData.CHAR_ID id)
	{
		User.g_UserCharacterInfo[id].bAcquire = true;
		Data.g_mapCharacterInfo[id].bAcquire = true;
		while (Data.SelectCharacter != id)
			if (Do(Data.SelectCharacter < id ? "tap CharArrowDownButton" : "tap CharArrowUpButton").Length > 0) throw new InvalidOperationException("not on the menu");
	}

	/// <summary>The clip on the next tile's wall, or "-" for open bridge, as the screen shows it.</summary>
	public string Next()
	{
		string s = Screen();
		int i = s.IndexOf("ahead: ");
		if (i < 0) throw new InvalidOperationException("no run on screen:\n" + s);
		return s.Substring(i + 7).Split(' ', '\n')[0];
	}

	/// <summary>Waits out a banner, taps the fever prompt, and keeps under fever's touch limit, as a player does.</summary>
	void Ready()
	{
		for (int i = 0; i < 100 && Data.bTouchStop && !Data.bGameFiled && !UI.InGameUI.FeverTap.activeInHierarchy; i++) Do("wait 0.1");
		if (UI.InGameUI.FeverTap.activeInHierarchy) Do("tap FeverBG");
		if (Data.bFeverMode) Do("wait 0.05");
	}

	/// <summary>A correct step: attack a monster, move on anything else.</summary>
	public void Step() { Touch(true); }

	/// <summary>A wrong step: move into a monster, or attack an open tile.</summary>
	public void Miss() { Touch(false); }

	void Touch(bool correct)
	{
		Ready();
		string next = Next();
		bool monster = next != "-" && next != "CoinRot";
		bool left = (monster == correct) != Data.bSwitchBtn;
		Do(left ? "tap LeftTouch" : "tap RightTouch");
	}

	/// <summary>Some correct steps, then a miss, and the wait for the game-over board.</summary>
	public void GameOver(int steps = 0)
	{
		for (int i = 0; i < steps; i++) Step();
		Miss();
		Do("wait 3");
	}

	public void Dispose()
	{
		Console.SetOut(console);
		Player.Out = console;
		Engine.Reset();
		try { Directory.Delete(DataDir, true); } catch (IOException) { }
	}
}
