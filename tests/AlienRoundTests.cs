/*
 * Plays whole alien rounds in both modes and checks labels, saved progress, spawning and the
 * attack's life. Each test starts from the Fresh base, picks the mode through Round, then shoots
 * humans with Scenes.Shoot or sends the controller's messages with SendMessage, and runs the host
 * clock to reach timed events such as time out or the stage clear panel.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class AlienRoundTests : Fresh {
	/// <summary>The alien scene in the chosen mode, half a second in.</summary>
	static AlienSimulator_MyGameController Round(bool mission) {
		// Set before the load so the controller sees the mode as the scene starts.
		StaticWord.isMissionMode = mission;
		UnityHost.Load("AlienSimulator");
		UnityHost.Run(0.5f);
		return Scenes.Find<AlienSimulator_MyGameController>();
	}
	
	[Fact]
	public void TheTwentiethKillClearsTheMissionAndSavesProgress() {
		var game = Round(true);
		Assert.Equal("MISSION 1", game.Mode_text.text);
		Assert.Equal("TIME : 119", game.LabelTime_time.text);
		for ( int i = 0 ; i < 20 ; i ++ ) {
			Scenes.Shoot(UnityHost.Scene.First(o => o.tag == "Human"));
		}
		Assert.Equal("KILL  : 20/20", game.LabelTime_score.text);
		Assert.Equal(1, PlayerPrefs.GetInt("NowClearMission"));
		int attacks = UnityHost.Scene.Count(o => o.name == "AttackA(Clone)");
		Scenes.Find<AlienSimulator_Player>().Attack();
		// After the twentieth kill Attack makes no new clone, so the count of attacks is
		// unchanged.
		Assert.Equal(attacks, UnityHost.Scene.Count(o => o.name == "AttackA(Clone)"));
		UnityHost.Run(2.8f);
		Assert.False(game.StageClear.activeSelf);
		// The stage clear panel appears between 2.8 and 3.1 seconds after the last kill.
		UnityHost.Run(0.3f);
		Assert.True(game.StageClear.activeSelf);
	}
	
	[Fact]
	public void TimeOutFailsTheMissionAndALateKillDoesNotClearIt() {
		var game = Round(true);
		UnityHost.Run(123, 0.1f);
		Assert.True(game.StageFail.activeSelf);
		Scenes.Find<AlienSimulator_Player>().Attack();
		Assert.Null(GameObject.Find("AttackA(Clone)"));
		for ( int i = 0 ; i < 20 ; i ++ ) {
			// Kills are sent straight to the controller because Attack spawns nothing after the
			// failure.
			game.gameObject.SendMessage("GetKill");
		}
		UnityHost.Run(3.1f);
		Assert.False(game.StageClear.activeSelf);
		Assert.Equal(0, PlayerPrefs.GetInt("NowClearMission"));
	}
	
	[Fact]
	public void ClearingAnOlderMissionDoesNotAdvanceProgress() {
		// Progress 3 is saved while mission 1 is replayed; clearing it leaves 3.
		PlayerPrefs.SetInt("NowClearMission", 3);
		StaticWord.nowMission = 1;
		var game = Round(true);
		for ( int i = 0 ; i < 20 ; i ++ ) {
			game.gameObject.SendMessage("GetKill");
		}
		Assert.Equal(3, PlayerPrefs.GetInt("NowClearMission"));
	}
	
	[Fact]
	public void ChallengeScoresBySpeedAndShowsTheScoreboardAtTimeOut() {
		MyGooglePlayServiceUtil.LogInGooglePlay();
		var game = Round(false);
		Assert.Equal("CHALLENGE", game.Mode_text.text);
		Assert.Equal("TIME : 179", game.LabelTime_time.text);
		Scenes.Shoot(GameObject.Find("Human_slow"));
		Scenes.Shoot(GameObject.Find("Human_middle"));
		Scenes.Shoot(GameObject.Find("Human_fast"));
		// Slow, middle and fast together score 9.
		Assert.Equal("SCORE : 9", game.LabelTime_score.text);
		UnityHost.Run(183, 0.1f);
		Assert.True(game.ScoreBoard.activeSelf);
		Assert.Equal("SCORE : 9", game.ScoreBoard_Score.text);
		Assert.Equal("BEST : 9", game.ScoreBoard_Best.text);
		Assert.Equal(9, games.scores["LEADERBOARD_ID"]);
	}
	
	[Fact]
	public void ANameWithNoSpeedGivesNoPointsButStillBringsAHuman() {
		var game = Round(false);
		GameObject.Find("SpawnPoint").SendMessage("HumanDie", "Human");
		Assert.Equal("SCORE : 0", game.LabelTime_score.text);
		Assert.Single(UnityHost.Scene, o => o.tag == "Human" && o.name.EndsWith("(Clone)"));
	}
	
	[Fact]
	public void PauseFreezesTheClockResumeBringsPlayBackAndHomeStopsTheClock() {
		var game = Round(false);
		game.gameObject.SendMessage("OnStopGame");
		Assert.True(game.Menu.activeSelf);
		Assert.False(game.CF_Control.activeSelf);
		UnityHost.Run(5);
		// Five paused seconds leave the clock at 179; five resumed seconds take it to 174.
		Assert.Equal("TIME : 179", game.LabelTime_time.text);
		game.gameObject.SendMessage("OnResumeGame");
		Assert.False(game.Menu.activeSelf);
		Assert.True(game.CF_Control.activeSelf);
		UnityHost.Run(5);
		Assert.Equal("TIME : 174", game.LabelTime_time.text);
		game.gameObject.SendMessage("EndGameToHome");
		UnityHost.Run(2);
		Assert.Equal("TIME : 174", game.LabelTime_time.text);
	}
	
	[Fact]
	public void AKilledHumanCountsAndANewOneAppearsAtASpawnPoint() {
		var game = Round(true);
		Scenes.Shoot(GameObject.Find("Human_fast"));
		Assert.Equal("KILL  : 1/20", game.LabelTime_score.text);
		// The killed human is gone, and its single replacement is a clone placed at one of the
		// spawn points' positions.
		Assert.Null(GameObject.Find("Human_fast"));
		GameObject human = UnityHost.Scene.Single(o => o.tag == "Human" && o.name.EndsWith("(Clone)"));
		Assert.Contains(human.transform.position, Scenes.Find<AlienSimulator_SpawnPoint>().All_SpawnPointList);
	}
	
	[Fact]
	public void TheAttackFliesPassesThroughHumansAndExplodesOnAnythingElse() {
		Round(false);
		Scenes.Find<AlienSimulator_Player>().Attack();
		GameObject attack = GameObject.Find("AttackA(Clone)");
		UnityHost.Run(1);
		// One second after firing, the attack is at z 15, short of the wall at z 20.
		Assert.Equal(15, attack.transform.position.z, 2);
		UnityHost.Trigger(attack, GameObject.Find("Human_slow"));
		UnityHost.Run(0.02f);
		// Object's implicit bool is false once destroyed, so true here means the attack passed
		// through the human.
		Assert.True(attack);
		UnityHost.Trigger(attack, GameObject.Find("Wall"));
		UnityHost.Run(0.02f);
		Assert.False(attack);
		GameObject boom = GameObject.Find("Boom(Clone)");
		UnityHost.Run(1.9f);
		// The explosion lasts between 1.9 and 2.1 seconds.
		Assert.True(boom);
		UnityHost.Run(0.2f);
		Assert.False(boom);
	}
}
