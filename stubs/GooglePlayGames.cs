// A plain stand-in for Google Play Games, not the real one: nobody signs in here, so every call
// answers false; it prints the scores it is given and, when the leaderboard is asked for, those so far.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GooglePlayGames {
	public class PlayGamesPlatform : ISocialPlatform {
		static readonly List<long> reported = new List<long>();

		public static void Activate() {
			Social.Active = new PlayGamesPlatform();
		}
		public void Authenticate(Action<bool> callback) {
			callback(false);
		}
		public void ReportScore(long score, string board, Action<bool> callback) {
			reported.Add(score);
			Console.WriteLine("Play Games: score " + score + " for board " + board + " (not signed in)");
			callback(false);
		}
		public void ShowLeaderboardUI() {
			Console.WriteLine("Play Games: leaderboard asked for; scores reported: " + string.Join(", ", reported));
		}
	}
}

namespace GooglePlayGames.BasicApi { }
