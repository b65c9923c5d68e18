using GooglePlayGames;
using UnityEngine;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from an empty engine, signed out of Google Play.</summary>
public abstract class Fresh {
	protected PlayGamesPlatform games = PlayGamesPlatform.Instance = new PlayGamesPlatform();
	
	protected Fresh() {
		Scenes.Register();
		UnityHost.Reset();
		MainMenu_GameController.isNotFirst = false;
		GamePlay_GameController.count = 0;
		AdmobInterstitial.shown = 0;
		StaticWord.isMissionMode = false;
		StaticWord.nowMission = 0;
		games.refuse = true;
		MyGooglePlayServiceUtil.LogInGooglePlay();
		games.refuse = false;
	}
	
	/// <summary>Loads the scene and runs its first frame.</summary>
	protected static void Load(string scene) {
		UnityHost.Load(scene);
		UnityHost.Run(0.02f);
	}
}
