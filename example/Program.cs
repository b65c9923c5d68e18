// The start: does the engine's part for the game's scenes (loads them, runs frames, gives tilt,
// keys and physics contacts) and prints what the screens show.
using System;
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.UI;

static class Program {
	static void Show(string what) {
		// Reads every object in UnityHost.Scene that has a Text component and prints their texts
		// joined by " | ", after the loaded level name, so one line shows all labels at that
		// moment.
		var texts = UnityHost.Scene.Select(o => o.GetComponent<Text>()).Where(t => t != null).Select(t => t.text);
		Console.WriteLine("[" + Application.loadedLevelName + "] " + what + ": " + string.Join(" | ", texts));
	}
	
	static void Main() {
		Scenes.Register();
		PlayGamesPlatform games = PlayGamesPlatform.Instance;
		UnityHost.Load("MainMenu");
		UnityHost.Run(1.5f);
		// GameObject.Find gives null for a missing or inactive object, and Object's implicit bool
		// is false for null or destroyed, so the music reads off when no active BGSoundPlay
		// exists.
		Show("menu, Google Play sign-ins " + games.signIns + ", music " + (GameObject.Find("BGSoundPlay") ? "on" : "off"));
		
		Scenes.Find<MainMenu_ButtonController>().TapToPlay();
		UnityHost.Run(1.5f);
		UnityHost.Tilt(new Vector3(0.2f, 0, 0));
		UnityHost.Run(2);
		GameObject ball = GameObject.Find("MetalBall");
		Show("falling, tilted: ball at " + ball.transform.position + ", camera speed " + Scenes.Find<MyCameraMove>().speed.ToString("F1"));
		GameObject item = GameObject.Find("Ball");
		// The engine here computes no contacts, so each touch the game reacts to is raised by hand
		// with UnityHost.Trigger.
		UnityHost.Trigger(ball, item);
		UnityHost.Run(2);
		Show("item collected, " + (item ? "still flying" : "gone"));
		UnityHost.Trigger(ball, GameObject.Find("Spikes"));
		UnityHost.Run(0.5f);
		Show("touched Dead, leaderboard has " + games.scores.Values.FirstOrDefault());
		Scenes.Find<GamePlay_ButtonController>().GameOver_Retry();
		UnityHost.Run(1.5f);
		Show("retry");
		
		Scenes.Find<GamePlay_ButtonController>().GameOver_Home();
		UnityHost.Run(1.5f);
		Scenes.Find<ButtonController>().NextScene();
		UnityHost.Run(1);
		Show("challenge");
		foreach ( string speed in new[] { "slow", "middle", "fast" } ) {
			Scenes.Shoot(GameObject.Find("Human_" + speed));
		}
		Scenes.Shoot(GameObject.Find("Wall"));
		UnityHost.Run(1);
		Show("three humans shot, the attack exploded on the wall");
		// Runs well past the challenge clock, which reads TIME : 179 half a second in, so the
		// round ends.
		UnityHost.Run(183, 0.1f);
		Show("time out");
		
		// Set before the load so the alien scene starts in mission mode.
		StaticWord.isMissionMode = true;
		UnityHost.Load("AlienSimulator");
		UnityHost.Run(0.1f);
		Show("mission");
		for ( int i = 0 ; i < 20 ; i ++ ) {
			// Each killed human is replaced by a clone, so each shot aims at whichever object
			// tagged Human comes first.
			Scenes.Shoot(UnityHost.Scene.First(o => o.tag == "Human"));
		}
		UnityHost.Run(3.1f);
		Show("20 kills, stage clear shown " + GameObject.Find("StageClear").activeSelf + ", missions cleared " + PlayerPrefs.GetInt("NowClearMission"));
		Console.WriteLine("interstitial ads shown: " + AdmobInterstitial.shown);
	}
}
