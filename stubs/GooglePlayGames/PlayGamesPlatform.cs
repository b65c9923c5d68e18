// Stand-in for Google Play Games, made the platform behind Social: it signs the player in and
// counts the sign-ins (a test's own call may make it refuse), keeps the scores and achievement progress reported to it,
// and records which screen was asked for.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames {
	public class PlayGamesPlatform : ISocialPlatform, ILocalUser {
		public static PlayGamesPlatform Instance = new PlayGamesPlatform();
		public bool refuse;
		public int signIns;
		public Dictionary<string, long> scores = new Dictionary<string, long>();
		public Dictionary<string, double> progress = new Dictionary<string, double>();
		public List<string> screens = new List<string>();
		
		public static void Activate() {
			Social.Active = Instance;
		}
		
		public ILocalUser localUser { get { return this; } }
		
		public void Authenticate(Action<bool> callback) {
			if ( !refuse ) {
				signIns ++;
			}
			callback(!refuse);
		}
		
		public void ReportScore(long score, string board, Action<bool> callback) { scores[board] = score; callback(true); }
		public void ReportProgress(string id, double value, Action<bool> callback) { progress[id] = value; callback(true); }
		public void ShowLeaderboardUI() { screens.Add("leaderboard"); }
		public void ShowAchievementsUI() { screens.Add("achievements"); }
	}
}
