/*
 * Covers the falling-ball game and its menus by loading scenes through Load, running the host
 * clock and raising contacts by hand with UnityHost.Trigger and Collide, since the engine here
 * computes none. The fake platform games records sign-ins, reported scores, progress and opened
 * screens, and UnityHost.Opened and Quitted record store links and quits, so the tests read the
 * game's outside effects from them. PlayerPrefs is set first where a saved best score or unlocked
 * characters matter.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BallGameTests : Fresh {
	/// <summary>The ball touches the spikes above it, as physics would report.</summary>
	static GamePlay_GameController Die() {
		// Trigger takes the place of physics reporting the ball on the spikes; the 0.02-second run
		// lets game over and queued destroys happen.
		var game = Scenes.Find<GamePlay_GameController>();
		UnityHost.Trigger(game.player, GameObject.Find("Spikes"));
		UnityHost.Run(0.02f);
		return game;
	}
	
	[Fact]
	public void MenuSignsInOnTheFirstLoadOnly() {
		Load("MainMenu");
		Load("MainMenu");
		Assert.Equal(1, games.signIns);
	}
	
	[Theory]
	[InlineData("MainMenu")]
	[InlineData("GamePlay")]
	public void EscapeOpensTheQuitPanelASecondQuitsAndCancelCloses(string scene) {
		Load(scene);
		// A press counts once whatever the fixed steps of its frame: none here, three below.
		UnityHost.Press(KeyCode.Escape);
		UnityHost.Run(0.01f, 0.01f);
		GameObject panel = GameObject.Find("QuitGameUI");
		Assert.True(panel.GetComponent<Animation>().isPlaying);
		GameObject.Find("GameController").SendMessage("CancelQuitGame");
		Assert.False(panel.activeSelf);
		UnityHost.Press(KeyCode.Escape);
		// After the cancel, the next Escape reopens the panel and only the one after it quits.
		UnityHost.Run(0.05f, 0.05f);
		Assert.True(panel.activeSelf);
		Assert.False(UnityHost.Quitted);
		UnityHost.Press(KeyCode.Escape);
		UnityHost.Run(0.02f);
		Assert.True(UnityHost.Quitted);
	}
	
	[Fact]
	public void TapToPlayFadesToBlackThenLoadsThePlaySceneOnce() {
		Load("MainMenu");
		UnityHost.Run(1.5f);
		Image fade = GameObject.Find("Fade").GetComponent<Image>();
		// After 1.5 seconds the fade in is done and the image is clear.
		Assert.Equal(0, fade.color.a);
		var buttons = Scenes.Find<MainMenu_ButtonController>();
		buttons.TapToPlay();
		Assert.True(buttons.Click2Sound.isPlaying);
		// The sound is reset so a second tap that played it would show; it does not, as the load
		// is already under way.
		buttons.Click2Sound.isPlaying = false;
		buttons.TapToPlay();
		Assert.False(buttons.Click2Sound.isPlaying);
		UnityHost.Run(1.1f);
		// Near black after 1.1 seconds with the menu still loaded; 0.2 seconds later the play
		// scene is in.
		Assert.True(fade.color.a > 0.8f);
		Assert.Equal("MainMenu", Application.loadedLevelName);
		UnityHost.Run(0.2f);
		Assert.Equal("GamePlay", Application.loadedLevelName);
	}
	
	[Fact]
	public void LeaderboardSubmitsTheBestScoreAndOpensOnlyWhenSignedIn() {
		PlayerPrefs.SetInt("BestScore", 42);
		Load("MainMenu");
		games.refuse = true;
		Scenes.Find<MainMenu_ButtonController>().LeaderBoard();
		Assert.Empty(games.scores);
		Assert.Empty(games.screens);
		games.refuse = false;
		Scenes.Find<MainMenu_ButtonController>().LeaderBoard();
		Assert.Equal(42, games.scores["LEADERBOARD_ID"]);
		Load("GamePlay");
		Scenes.Find<GamePlay_ButtonController>().GameOver_LeaderBoard();
		// Both the menu and the game over button open the leaderboard screen once signed in.
		Assert.Equal(new[] { "leaderboard", "leaderboard" }, games.screens);
	}
	
	[Fact]
	public void StoreButtonsOpenTheStorePages() {
		Load("MainMenu");
		Scenes.Find<MainMenu_ButtonController>().Rate();
		Scenes.Find<ButtonController>().RateMe();
		Load("GamePlay");
		Scenes.Find<GamePlay_ButtonController>().GameOver_Rate();
		Scenes.Find<GamePlay_ButtonController>().GameOver_MoreGame();
		// Opened keeps the order of the four buttons: menu rate, ButtonController's rate page,
		// game over rate, more games.
		Assert.Equal(StaticWord.androidMarket, UnityHost.Opened[0]);
		Assert.StartsWith("market://details?id=", UnityHost.Opened[1]);
		Assert.Equal(StaticWord.androidMarket, UnityHost.Opened[2]);
		Assert.Equal("market://search?q=pub:alreVan", UnityHost.Opened[3]);
	}
	
	[Fact]
	public void TheBallFallsAndScoresAmongObstaclesItemsAndTheRemover() {
		Load("GamePlay");
		var game = Scenes.Find<GamePlay_GameController>();
		GameObject ball = game.player;
		UnityHost.Tilt(new Vector3(0.1f, 0, 0));
		UnityHost.Run(1.5f);
		Vector3 at = ball.transform.position;
		// A positive x tilt moves the ball right while it falls below -10 within 1.5 seconds.
		Assert.True(at.y < -10 && at.x > 0);
		// The label holds the whole part of |-1 + y / 2|; at y -14 that is |-1 - 7| = 8.
		Assert.Equal("SCORE : " + (int)Math.Abs(-1 + at.y / 2), game.Score_Show.text);
		Assert.Equal(1.1f, Scenes.Find<MyCameraMove>().speed, 4);
		float[] heights = UnityHost.Scene.Where(o => o.name == "Obstacle(Clone)").Select(o => o.transform.position.y).ToArray();
		// Obstacles stand 2 apart from the generator's y -4 downward: -4, -6, -8 and on.
		Assert.Equal(heights.Select((y, i) => -4f - 2 * i), heights);
		// The lowest obstacle is kept more than 18 below the ball.
		Assert.True(heights.Last() < at.y - 18);
		
		GameObject block = GameObject.Find("Block");
		UnityHost.Collide(ball, block, new Vector3(1, 2, 0));
		Assert.True(ball.GetComponent<MetalBallController>().hitSound.isPlaying);
		// The hit effect appears at the contact point (1, 2) with z -0.3; Vector3's ToString
		// prints one decimal.
		Assert.Equal("(1.0, 2.0, -0.3)", GameObject.Find("HitEffect(Clone)").transform.position.ToString());
		GameObject item = GameObject.Find("Ball");
		GameObject target = GameObject.Find("ScorePosition");
		float away = Vector3.Distance(item.transform.position, target.transform.position);
		UnityHost.Trigger(ball, item);
		UnityHost.Run(0.2f);
		// 0.2 seconds after collection the item has closed over 30% of its distance to
		// ScorePosition, and it is destroyed within the next 2 seconds.
		Assert.True(Vector3.Distance(item.transform.position, target.transform.position) < away * 0.7f);
		UnityHost.Run(2);
		Assert.False(item);
		// Block is a child of an obstacle clone; the remover touching it destroys the whole
		// obstacle, not only the block.
		GameObject obstacle = block.transform.parent.gameObject;
		UnityHost.Trigger(GameObject.Find("Remover"), block);
		UnityHost.Run(0.02f);
		Assert.False(obstacle);
		
		UnityHost.Run(2.5f);
		Color blended = Scenes.Find<GamePlay_ThemeController>().Block_Base.color;
		Assert.True(blended.b < 0.5f && blended.g > 0.5f);
	}
	
	[Fact]
	public void TouchingDeadEndsTheRoundAndShowsTheScores() {
		MyGooglePlayServiceUtil.LogInGooglePlay();
		Load("GamePlay");
		UnityHost.Run(1);
		var game = Scenes.Find<GamePlay_GameController>();
		GameObject ball = game.player;
		string score = game.Score_Show.text;
		Die();
		// The camera height read right after death is unchanged a second later, so the camera has
		// stopped.
		Vector3 camera = game.MyCamera.transform.position;
		UnityHost.Run(1);
		Assert.True(game.DeadSound.isPlaying);
		Assert.NotNull(GameObject.Find("DeadEffect(Clone)"));
		Assert.False(ball);
		Assert.False(game.ObstacleGenerator);
		Assert.Equal(camera.y, game.MyCamera.transform.position.y);
		Assert.False(game.Playing.activeSelf);
		Assert.True(game.GameOver_UI.GetComponent<Animation>().isPlaying);
		Assert.Equal(score, game.GameOver_Score_Show.text);
		// A new best shows as BEST plus the score label, such as BEST SCORE : 12.
		Assert.Equal("BEST " + score, game.GameOver_BestScore_Show.text);
		Assert.Equal(PlayerPrefs.GetInt("BestScore"), games.scores["LEADERBOARD_ID"]);
		// The first start of the play scene shows no ad.
		Assert.Equal(0, AdmobInterstitial.shown);
	}
	
	[Fact]
	public void TheBestScoreIsSavedOnlyWhenBeaten() {
		PlayerPrefs.SetInt("BestScore", 100);
		Load("GamePlay");
		Assert.Equal("BEST SCORE : 100", Die().GameOver_BestScore_Show.text);
		Assert.Equal(100, PlayerPrefs.GetInt("BestScore"));
	}
	
	[Fact]
	public void AnAdShowsOnEveryThirdPlaySceneStart() {
		for ( int start = 1 ; start <= 3 ; start ++ ) {
			Load("GamePlay");
			Die();
			// Integer division gives 0, 0, then 1 ad shown on the third start.
			Assert.Equal(start / 3, AdmobInterstitial.shown);
		}
	}
	
	[Fact]
	public void RetryReloadsThePlaySceneAndHomeLoadsTheMenu() {
		Load("GamePlay");
		var buttons = Scenes.Find<GamePlay_ButtonController>();
		buttons.GameOver_Retry();
		Assert.True(buttons.ClickSound.isPlaying);
		UnityHost.Run(1.3f);
		Assert.False(buttons);
		Assert.Equal("GamePlay", Application.loadedLevelName);
		Scenes.Find<GamePlay_ButtonController>().GameOver_Home();
		UnityHost.Run(1.3f);
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}
	
	[Fact]
	public void MenuMusicPlaysOnInMenuScenesAndStopsElsewhere() {
		Load("MainMenu");
		GameObject music = GameObject.Find("BGSoundPlay");
		Assert.True(music.GetComponent<AudioSource>().isPlaying);
		Load("MainMenu");
		Assert.True(music);
		// After the second menu load the first music object survives and is the only one.
		Assert.Single(UnityHost.Scene, o => o.GetComponent<BGSoundController>() != null);
		Load("GamePlay");
		Assert.False(music);
	}
	
	[Fact]
	public void SceneButtonsLoadTheNextOrHomeScene07SecondsAfterTheClick() {
		Load("MainMenu");
		var buttons = Scenes.Find<ButtonController>();
		buttons.NextHome();
		Assert.True(buttons.clickSound.isPlaying);
		UnityHost.Run(0.66f);
		Assert.True(buttons);
		UnityHost.Run(0.06f);
		// The load lands between 0.66 and 0.72 seconds after the click.
		Assert.False(buttons);
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Scenes.Find<ButtonController>().NextScene();
		UnityHost.Run(0.72f);
		Assert.Equal("AlienSimulator", Application.loadedLevelName);
	}
	
	[Fact]
	public void ButtonRotateSpins100DegreesASecondAroundZ() {
		new GameObject("Button").AddComponent<ButtonRotate>();
		UnityHost.Run(0.5f);
		Vector3 x = GameObject.Find("Button").transform.rotation * new Vector3(1, 0, 0);
		// 0.5 seconds at 100 degrees a second is 50 degrees; the x axis turned 50 degrees about Z
		// becomes (cos 50°, sin 50°), about (0.643, 0.766).
		Assert.Equal(Math.Cos(50 * Math.PI / 180), x.x, 3);
		Assert.Equal(Math.Sin(50 * Math.PI / 180), x.y, 3);
	}
	
	[Fact]
	public void RefreshFadesThenReloadsTheScene() {
		Load("MainMenu");
		var refresh = Scenes.Find<TestNewAdmob>();
		refresh.Refresh();
		UnityHost.Run(1.2f);
		Assert.True(refresh);
		UnityHost.Run(0.1f);
		// The reload lands between 1.2 and 1.3 seconds after Refresh.
		Assert.False(refresh);
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}
	
	[Fact]
	public void SetAllBallRemovesEveryBallUnderAllBallLevel() {
		GameObject balls = new GameObject("AllBallLevel");
		new GameObject("Ball").transform.parent = balls.transform;
		new GameObject("Ball").transform.parent = balls.transform;
		GameObject obstacle = new GameObject("Obstacle");
		obstacle.AddComponent<MyObstacleLevel>().AllBallLevel = balls;
		obstacle.SendMessage("SetAllBall", 1);
		UnityHost.Run(0.02f);
		// Destroy is queued, so the balls are gone only after a frame runs.
		Assert.Empty(balls.transform.Cast<Transform>());
	}
	
	[Fact]
	public void AchievementsReportTheMilestonesAndOpenTheScreenWhenSignedIn() {
		for ( int i = 1 ; i <= 5 ; i ++ ) {
			PlayerPrefs.SetInt("Monster" + i, 1);
		}
		MyGooglePlayServiceUtil.CheckAchievementOnPlay(50);
		MyGooglePlayServiceUtil.CheckAchievementUnlockCharacter();
		Assert.Empty(games.progress);
		// The checks before this call recorded nothing, while the same checks after it record
		// progress.
		MyGooglePlayServiceUtil.ShowAchievements();
		Assert.Equal(new[] { "achievements" }, games.screens);
		foreach ( int score in new[] { 50, 100, 200, 300, 500, 1000 } ) {
			MyGooglePlayServiceUtil.CheckAchievementOnPlay(score);
		}
		MyGooglePlayServiceUtil.CheckAchievementUnlockCharacter();
		// Six score milestones leave two entries for characters, one of them the five-character
		// achievement.
		Assert.Equal(8, games.progress.Count);
		Assert.Contains("ACHIEVEMENT_GET_5_CHARACTERS_ID", games.progress.Keys);
		Assert.DoesNotContain("ACHIEVEMENT_GET_11_CHARACTERS_ID", games.progress.Keys);
		for ( int i = 6 ; i <= 11 ; i ++ ) {
			PlayerPrefs.SetInt("Monster" + i, 1);
		}
		MyGooglePlayServiceUtil.CheckAchievementUnlockCharacter();
		Assert.Contains("ACHIEVEMENT_GET_11_CHARACTERS_ID", games.progress.Keys);
	}
	
	[Fact]
	public void AfterARefusedSignInNothingIsReportedAndMilestonesNeedTheExactScore() {
		MyGooglePlayServiceUtil.CheckAchievementOnPlay(50);
		MyGooglePlayServiceUtil.CheckAllAchievementAndLeaderBoard();
		Assert.Empty(games.progress);
		Assert.Empty(games.scores);
		MyGooglePlayServiceUtil.LogInGooglePlay();
		// Scores next to the milestones, but not on them, report nothing.
		foreach ( int score in new[] { 49, 51, 99, 1001 } ) {
			MyGooglePlayServiceUtil.CheckAchievementOnPlay(score);
		}
		Assert.Empty(games.progress);
	}
	
	[Theory]
	[InlineData(2f, 2.1f)]
	[InlineData(3f, 3.05f)]
	[InlineData(3.5f, 3.51f)]
	[InlineData(3.995f, 4f)]
	public void CameraSpeedGrowsLessInHigherBandsAndStopsAt4(float speed, float after) {
		var camera = new GameObject("Main Camera").AddComponent<MyCameraMove>();
		camera.speed = speed;
		camera.gameObject.SendMessage("SpeedUp");
		// The cases trace the bands: +0.1 below 3, +0.05 from 3, +0.01 from 3.5, and 3.995 ends at
		// 4 rather than 4.005.
		Assert.Equal(after, camera.speed, 4);
	}
}
