/*
 * Static helpers over Google Play Games through Unity's Social API. isLoggedIn records the last
 * authentication result; LogInGooglePlay, ShowAchievements and ShowLeaderboard each activate the
 * platform and authenticate. The reporting methods send nothing unless isLoggedIn is true. Score
 * reports read the best score saved in PlayerPrefs, and every report callback ignores its result.
 */
using GooglePlayGames;
using UnityEngine;

public class MyGooglePlayServiceUtil : MonoBehaviour {
	private static string leaderBoard = "LEADERBOARD_ID";
	
	private static string Get50Points = "ACHIEVEMENT_GET_50_POINTS_ID";
	private static string Get100Points = "ACHIEVEMENT_GET_100_POINTS_ID";
	private static string Get200Points = "ACHIEVEMENT_GET_200_POINTS_ID";
	private static string Get300Points = "ACHIEVEMENT_GET_300_POINTS_ID";
	private static string Get500Points = "ACHIEVEMENT_GET_500_POINTS_ID";
	private static string Get1000Points = "ACHIEVEMENT_GET_1000_POINTS_ID";
	
	private static string Play10Games = "ACHIEVEMENT_PLAY_10_GAMES_ID";
	private static string Play50Games = "ACHIEVEMENT_PLAY_50_GAMES_ID";
	private static string Play100Games = "ACHIEVEMENT_PLAY_100_GAMES_ID";
	private static string Play500Games = "ACHIEVEMENT_PLAY_500_GAMES_ID";
	
	private static string GetFirstCharacter = "ACHIEVEMENT_GET_FIRST_CHARACTER_ID";
	private static string Get5Characters = "ACHIEVEMENT_GET_5_CHARACTERS_ID";
	private static string Get11Characters = "ACHIEVEMENT_GET_11_CHARACTERS_ID";
	
	/// <summary>
	/// Set only inside the authentication callbacks, so it stays false until a sign-in attempt
	/// completes, and reports made before then are skipped.
	/// </summary>
	private static bool isLoggedIn = false;
	
	public static void LogInGooglePlay () {
		GooglePlayGames.PlayGamesPlatform.Activate();
		
		Social.localUser.Authenticate((bool success) => {
			if (success)
			{
				isLoggedIn = true;
			}
			else
			{
				isLoggedIn = false;
			}
		});
	}
	 
	public static void CheckAchievementOnPlay (int score) {
		if ( isLoggedIn ) {
			// Only exact scores unlock, so a score that jumps from 49 to 51 in one call skips the
			// 50 achievement. A value of 100f reports full progress.
			if ( score == 50 ) {
				Social.ReportProgress(Get50Points, 100f, (bool successScore) => {
				});
			}
			if ( score == 100 ) {
				Social.ReportProgress(Get100Points, 100f, (bool successScore) => {
				});
			}
			if ( score == 200 ) {
				Social.ReportProgress(Get200Points, 100f, (bool successScore) => {
				});
			}
			if ( score == 300 ) {
				Social.ReportProgress(Get300Points, 100f, (bool successScore) => {
				});
			}
			if ( score == 500 ) {
				Social.ReportProgress(Get500Points, 100f, (bool successScore) => {
				});
			}
			if ( score == 1000 ) {
				Social.ReportProgress(Get1000Points, 100f, (bool successScore) => {
				});
			}
		}
	}
	
	public static void CheckAchievementUnlockCharacter () {
		if ( isLoggedIn ) {
			// The loop reads keys Monster1 to Monster11, since i runs from 1 while below 12, and
			// counts those set to 1. The thresholds are cumulative: 5 unlocked reports both the
			// first-character and the five-character achievements.
			int sizeOfCharacters = 12;
			int countCharacters = 0;
			for( int i = 1; i < sizeOfCharacters; i ++ ) {
				if ( PlayerPrefs.GetInt("Monster" + i) == 1 ) {
					countCharacters ++;
				}
			}
			
			if ( countCharacters >= 1) {
				Social.ReportProgress(GetFirstCharacter, 100f, (bool successScore) => {
				});
			}
			if ( countCharacters >= 5) {
				Social.ReportProgress(Get5Characters, 100f, (bool successScore) => {
				});
			}
			if ( countCharacters >= 11) {
				Social.ReportProgress(Get11Characters, 100f, (bool successScore) => {
				});
			}
		}
	}

	public static void CheckAllAchievementAndLeaderBoard () {
		if ( isLoggedIn ) {
			// Reports the saved best score, so callers write BestScore to PlayerPrefs first, as
			// both game controllers do.
			Social.ReportScore(PlayerPrefs.GetInt("BestScore"), leaderBoard, (bool success) => {
			});
		}
	}
	
	public static void ShowAchievements () {
		GooglePlayGames.PlayGamesPlatform.Activate();
		
		// The achievements UI opens inside the callback, so it appears only after sign-in
		// succeeds.
		Social.localUser.Authenticate((bool success) => {
			if (success)
			{
				isLoggedIn = true;
				Social.ShowAchievementsUI();
			}
			else
			{
				isLoggedIn = false;
			}
		});
	}
	
	public static void ShowLeaderboard () {
		GooglePlayGames.PlayGamesPlatform.Activate();
		
		Social.localUser.Authenticate((bool success) => {
			if (success)
			{
				isLoggedIn = true;
				// The best score is reported before the board opens, so the board can include the
				// latest saved best.
				Social.ReportScore(PlayerPrefs.GetInt("BestScore"), leaderBoard, (bool successSetScore) => {
				});
				Social.ShowLeaderboardUI();
			}
			else
			{
				isLoggedIn = false;
			}
		});
	}
}
