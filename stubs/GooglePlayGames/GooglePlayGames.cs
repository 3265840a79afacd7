// Stand-in for the Google Play Games plug-in and Unity's Social API as GPGSMgr uses them: signs in a local player,
// keeps reported scores and achievement progress in memory (printed when a board is shown), and keeps saved games
// as files under Application.persistentDataPath.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		bool authenticated { get; }
		void Authenticate(Action<bool> callback);
	}
}

namespace UnityEngine
{
	public static class Social
	{
		/// <summary>
		/// Always routed to PlayGamesPlatform; in Unity, Social uses whatever Social.Active holds,
		/// which PlayGamesPlatform.Activate sets.
		/// </summary>
		public static ILocalUser localUser { get { return GooglePlayGames.PlayGamesPlatform.Instance.localUser; } }
		public static void ReportScore(long score, string board, Action<bool> callback) { GooglePlayGames.PlayGamesPlatform.Instance.ReportScore(score, board, callback); }
		public static void ReportProgress(string achievementID, double progress, Action<bool> callback) { GooglePlayGames.PlayGamesPlatform.Instance.ReportProgress(achievementID, progress, callback); }
		public static void ShowLeaderboardUI() { GooglePlayGames.PlayGamesPlatform.Instance.ShowLeaderboardUI(); }
		public static void ShowAchievementsUI() { GooglePlayGames.PlayGamesPlatform.Instance.ShowAchievementsUI(); }
	}
}

namespace GooglePlayGames.BasicApi
{
	public class PlayGamesClientConfiguration
	{
		internal bool savedGames;
		public class Builder
		{
			readonly PlayGamesClientConfiguration c = new PlayGamesClientConfiguration();
			public Builder EnableSavedGames() { c.savedGames = true; return this; }
			public PlayGamesClientConfiguration Build() { return c; }
		}
	}
}

namespace GooglePlayGames.BasicApi.SavedGame
{
	public enum DataSource { ReadCacheOrNetwork }
	public enum ConflictResolutionStrategy { UseLongestPlaytime }
	public enum SavedGameRequestStatus { Success, InternalError, AuthenticationError }

	public interface ISavedGameMetadata { string Filename { get; } }

	public struct SavedGameMetadataUpdate
	{
		public class Builder
		{
			public Builder WithUpdatedDescription(string d) { return this; }
			public SavedGameMetadataUpdate Build() { return new SavedGameMetadataUpdate(); }
		}
	}

	public interface ISavedGameClient
	{
		void OpenWithAutomaticConflictResolution(string filename, DataSource source, ConflictResolutionStrategy resolutionStrategy, Action<SavedGameRequestStatus, ISavedGameMetadata> callback);
		void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData, Action<SavedGameRequestStatus, ISavedGameMetadata> callback);
		void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback);
	}
}

namespace GooglePlayGames
{
	using GooglePlayGames.BasicApi;
	using GooglePlayGames.BasicApi.SavedGame;

	public class PlayGamesPlatform : ILocalUser, ISavedGameClient
	{
		static PlayGamesPlatform instance;
		PlayGamesClientConfiguration config;
		bool activated, signedIn;
		public readonly Dictionary<string, long> Scores = new Dictionary<string, long>();
		public readonly Dictionary<string, double> Achievements = new Dictionary<string, double>();

		public static PlayGamesPlatform Instance { get { return instance ?? (instance = new PlayGamesPlatform()); } }

		/// <summary>A fresh player starts with a fresh plug-in: nobody signed in.</summary>
		public static void ResetPlugin() { instance = null; }

		public static void InitializeInstance(PlayGamesClientConfiguration configuration) { Instance.config = configuration; }
		public static PlayGamesPlatform Activate() { Instance.activated = true; return Instance; }

		public ILocalUser localUser { get { return this; } }
		public bool authenticated { get { return signedIn; } }

		public void Authenticate(Action<bool> callback)
		{
			// Sign-in succeeds exactly when Activate was called, with no account prompt, and the
			// callback runs at once rather than later as on a device.
			signedIn = activated;
			Console.WriteLine(signedIn ? "[play games] signed in as LocalPlayer" : "[play games] sign-in failed: platform not activated");
			callback(signedIn);
		}

		internal void ReportScore(long score, string board, Action<bool> callback)
		{
			if (signedIn && (!Scores.ContainsKey(board) || Scores[board] < score)) Scores[board] = score;
			callback(signedIn);
		}

		internal void ReportProgress(string id, double progress, Action<bool> callback)
		{
			if (signedIn && (!Achievements.ContainsKey(id) || Achievements[id] < progress)) Achievements[id] = Math.Min(100.0, progress);
			callback(signedIn);
		}

		internal void ShowLeaderboardUI()
		{
			Console.WriteLine("[play games] leaderboards:" + (Scores.Count == 0 ? " (none)" : ""));
			foreach (var s in Scores) Console.WriteLine("  " + s.Key + ": " + s.Value);
		}

		internal void ShowAchievementsUI()
		{
			Console.WriteLine("[play games] achievements:" + (Achievements.Count == 0 ? " (none)" : ""));
			foreach (var a in Achievements) Console.WriteLine("  " + a.Key + ": " + a.Value.ToString("0.#") + "%");
		}

		public ISavedGameClient SavedGame { get { return config != null && config.savedGames ? this : null; } }

		class Metadata : ISavedGameMetadata { public string Filename { get; set; } }

		static string PathOf(ISavedGameMetadata m) { return Path.Combine(Application.persistentDataPath, "cloud_" + m.Filename + ".bin"); }

		public void OpenWithAutomaticConflictResolution(string filename, DataSource source, ConflictResolutionStrategy resolutionStrategy, Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
		{
			// The service answers on a later frame, as the plug-in does.
			SavedGameRequestStatus status = signedIn ? SavedGameRequestStatus.Success : SavedGameRequestStatus.AuthenticationError;
			Engine.Later(() => callback(status, signedIn ? new Metadata { Filename = filename } : null));
		}

		public void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData, Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
		{
			// Runs synchronously, and the metadata update, such as a description, is dropped; the
			// real client stores it and calls back later.
			if (!signedIn) { callback(SavedGameRequestStatus.AuthenticationError, metadata); return; }
			File.WriteAllBytes(PathOf(metadata), updatedBinaryData);
			Console.WriteLine("[play games] saved game " + metadata.Filename + " written (" + updatedBinaryData.Length + " bytes)");
			callback(SavedGameRequestStatus.Success, metadata);
		}

		/// <summary>With no saved game written yet, the read fails.</summary>
		public void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback)
		{
			if (!signedIn) { completedCallback(SavedGameRequestStatus.AuthenticationError, null); return; }
			// The real plug-in instead opens a new snapshot empty, so its first read gives Success
			// with no bytes.
			if (!File.Exists(PathOf(metadata))) { completedCallback(SavedGameRequestStatus.InternalError, null); return; }
			completedCallback(SavedGameRequestStatus.Success, File.ReadAllBytes(PathOf(metadata)));
		}
	}
}
