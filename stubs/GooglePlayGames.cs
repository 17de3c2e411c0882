// Stand-in for Google Play Games (GooglePlayGames), a sign-in stand-in: Authenticate succeeds,
// SignOut signs out, reports are kept in Reported and each report or screen writes one line.
using System;
using System.Collections.Generic;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi
{
	public class PlayGamesClientConfiguration
	{
		public class Builder { public PlayGamesClientConfiguration Build() { return new PlayGamesClientConfiguration(); } }
	}
}

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform, ILocalUser
	{
		public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();
		public static bool DebugLogEnabled;
		public readonly List<string> Reported = new List<string>();

		public static void InitializeInstance(PlayGamesClientConfiguration configuration) { }
		public static PlayGamesPlatform Activate() { Social.Active = Instance; return Instance; }

		public ILocalUser localUser { get { return this; } }
		public bool authenticated { get; private set; }
		public void Authenticate(Action<bool> callback) { Authenticate((ok, error) => callback(ok)); }

		/// <summary>
		/// In this stub, sign-in succeeds at once and calls back with true before returning. The
		/// real Play Games plugin signs in asynchronously and can report failure.
		/// </summary>
		public void Authenticate(Action<bool, string> callback)
		{
			authenticated = true;
			Console.WriteLine("gpgs: signed in");
			callback(true, null);
		}

		public void SignOut()
		{
			authenticated = false;
			Console.WriteLine("gpgs: signed out");
		}

		public void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			Report("achievement " + achievementID + " " + progress);
			callback?.Invoke(true);
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			Report("score " + score + " " + board);
			callback?.Invoke(true);
		}

		void Report(string what)
		{
			Reported.Add(what);
			Console.WriteLine("gpgs: " + what);
		}

		public void ShowAchievementsUI() { Console.WriteLine("gpgs: achievements screen"); }
		public void ShowLeaderboardUI() { Console.WriteLine("gpgs: leaderboard screen"); }
	}
}
