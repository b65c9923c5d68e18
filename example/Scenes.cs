/*
 * Builds each game scene from code when the host loads it: Register maps the three scene names to
 * builder methods, and each builder creates named objects, adds components and fills the fields
 * that the game scripts read. Objects to be cloned at run time are first built in the scene and
 * then handed to UnityHost.Prefab. Instantiate renames only a clone's root, so children such as
 * Block and Ball keep their names. The tests and the example look parts up by these names, so
 * renaming an object here changes what they find.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's scenes, built as the engine loads them: the project's components with the field
/// values that the scripts use.
/// </summary>
public static class Scenes {
	public static void Register() {
		UnityHost.Scenes["MainMenu"] = MainMenu;
		UnityHost.Scenes["GamePlay"] = GamePlay;
		UnityHost.Scenes["AlienSimulator"] = AlienSimulator;
	}
	
	/// <summary>The first active component of the type, as FindObjectOfType finds it.</summary>
	public static T Find<T>() {
		// Walks objects in UnityHost.Scene order and returns the first component of T; First
		// throws InvalidOperationException when no object has one.
		return UnityHost.Scene.Select(o => o.GetComponent<T>()).First(c => c != null);
	}
	
	/// <summary>The alien's attack button, then the attack touches the target, and a frame runs.</summary>
	public static void Shoot(GameObject target) {
		Find<AlienSimulator_Player>().Attack();
		UnityHost.Run(0.1f);
		// GameObject.Find returns the first live AttackA(Clone) it meets, which need not be the
		// one just fired when earlier attacks passed through humans and still fly.
		GameObject attack = GameObject.Find("AttackA(Clone)");
		UnityHost.Trigger(attack, target);
		// The short run after the touch lets queued Destroy calls and the kill's effects happen
		// before the caller checks.
		UnityHost.Run(0.02f);
	}
	
	public static void MainMenu() {
		GameObject music = Make("BGSound");
		music.AddComponent<AudioSource>();
		// Made as BGSound, yet the tests and the example find the playing music as BGSoundPlay
		// after the load.
		music.AddComponent<BGSoundController>().staticWord = "MainMenu";
		// The menu's quit panel starts inactive, while the play scene builds its own quit panel
		// active.
		Make("GameController").AddComponent<MainMenu_GameController>().QuitGameUI = Panel("QuitGameUI", false);
		var buttons = Buttons<MainMenu_ButtonController>();
		buttons.Click1Sound = Sound("Click1");
		buttons.Click2Sound = Sound("Click2");
		buttons.TapToPlaySceneName = "GamePlay";
		// Sits on the same Buttons object as the menu buttons and shares their first click sound;
		// its next scene is the alien game.
		var next = buttons.gameObject.AddComponent<ButtonController>();
		next.nextScene = "AlienSimulator";
		next.homeScene = "MainMenu";
		next.clickSound = buttons.Click1Sound;
		buttons.gameObject.AddComponent<TestNewAdmob>();
		Make("TapToPlay").AddComponent<ButtonRotate>();
	}
	
	public static void GamePlay() {
		var game = Make("GameController").AddComponent<GamePlay_GameController>();
		game.Playing = Panel("Playing", true);
		// Both score panels hold a label named Score, so GameObject.Find("Score") returns
		// whichever active one comes first; only the controller's fields keep them apart.
		game.Score_Show = Label("Score", game.Playing);
		game.GameOver_UI = Panel("GameOver", true);
		game.GameOver_Score_Show = Label("Score", game.GameOver_UI);
		game.GameOver_BestScore_Show = Label("BestScore", game.GameOver_UI);
		game.QuitGameUI = Panel("QuitGameUI", true);
		game.DeadSound = Sound("DeadSound");
		var camera = Make("Main Camera").AddComponent<MyCameraMove>();
		camera.speed = 1;
		camera.direction = new Vector3(0, -1, 0);
		game.MyCamera = camera.gameObject;
		// Spikes and Remover are children of the camera, and Transform adds the parent's position,
		// so they ride 6 and 12 units above the camera as it moves down.
		Solid("Spikes", camera.gameObject, "Dead").transform.localPosition = new Vector3(0, 6, 0);
		Solid("Remover", camera.gameObject, "Untagged").AddComponent<MyRemover>().transform.localPosition = new Vector3(0, 12, 0);
		var ball = Solid("MetalBall", null, "Player").AddComponent<MetalBallController>();
		ball.gameObject.AddComponent<Rigidbody>();
		ball.getBallSound = Sound("GetBallSound");
		ball.hitSound = Sound("HitSound");
		ball.hit_Effect = UnityHost.Prefab(Make("HitEffect"));
		ball.Dead_Effect = UnityHost.Prefab(Make("DeadEffect"));
		ball.Score_Position = Make("ScorePosition", camera.gameObject);
		ball.Score_Position.transform.localPosition = new Vector3(-2, 5, 0);
		ball.GameController = game.gameObject;
		game.player = ball.gameObject;
		GameObject obstacle = Make("Obstacle");
		Solid("Block", obstacle, "Block");
		GameObject items = Make("AllBallLevel", obstacle);
		Solid("Ball", items, "ItemLevel").AddComponent<MyBallItem>().transform.localPosition = new Vector3(1, 1, 0);
		obstacle.AddComponent<MyObstacleLevel>().AllBallLevel = items;
		var generator = Make("ObstacleGenerator").AddComponent<MyObstacleGenerator>();
		// The generator starts at y -4; the tests find obstacle clones at -4, -6, -8 and on, 2
		// apart.
		generator.transform.position = new Vector3(0, -4, 0);
		generator.player = ball.gameObject;
		// The obstacle built above becomes the generator's only prefab, so every obstacle clone
		// carries one Block and one Ball item.
		generator.Obstacles = new[] { UnityHost.Prefab(obstacle) };
		game.ObstacleGenerator = generator.gameObject;
		var theme = Make("ThemeController").AddComponent<GamePlay_ThemeController>();
		theme.Block_Base = new Material();
		// White, orange and light blue block levels; the tests find Block_Base blue under 0.5 and
		// green over 0.5 a little over six seconds in, which fits a blend from white more than
		// halfway toward orange.
		theme.Block_Lv = new[] { new Color(1, 1, 1), new Color(1, 0.5f, 0), new Color(0, 0.5f, 1) }.Select(c => new Material { color = c }).ToArray();
		game.ThemeController = theme.gameObject;
		var buttons = Buttons<GamePlay_ButtonController>();
		buttons.ClickSound = Sound("Click");
		buttons.HomeSceneName = "MainMenu";
		Make("AdmobInterstitial").AddComponent<AdmobInterstitial>();
	}
	
	public static void AlienSimulator() {
		var game = Make("MyGameController").AddComponent<AlienSimulator_MyGameController>();
		game.OnPlayGame_Bottom = Make("OnPlayGame_Bottom");
		game.OnPlayGame_Top = Make("OnPlayGame_Top");
		game.Mode_text = Label("Mode", game.OnPlayGame_Top);
		game.Label_Time = Make("Label_Time");
		game.LabelTime_time = Label("Time", game.Label_Time);
		game.LabelTime_score = Label("Score", game.Label_Time);
		game.ScoreBoard = Make("ScoreBoard");
		game.ScoreBoard_Score = Label("Score", game.ScoreBoard);
		game.ScoreBoard_Best = Label("Best", game.ScoreBoard);
		game.Menu = Make("Menu");
		game.StageClear = Make("StageClear");
		game.StageFail = Make("StageFail");
		game.CF_Control = Make("CF_Control");
		var player = Make("Player").AddComponent<AlienSimulator_Player>();
		// Instantiate remaps only references to the clone's own parts, so every attack clone keeps
		// pointing at this one Boom prefab.
		GameObject attack = Solid("AttackA", null, "Attack");
		attack.AddComponent<AttackA_Move>().Boom = UnityHost.Prefab(Make("Boom"));
		player.AttackA = UnityHost.Prefab(attack);
		game.Player = player.gameObject;
		var spawn = Make("SpawnPoint").AddComponent<AlienSimulator_SpawnPoint>();
		spawn.All_SpawnPoint = Make("All_SpawnPoint");
		string[] speeds = { "slow", "middle", "fast" };
		for ( int i = 0 ; i < speeds.Length ; i ++ ) {
			// i * 5 - 5 puts the points and the starting humans at x -5, 0 and 5, all at z 10.
			Make("Point" + i, spawn.All_SpawnPoint).transform.position = new Vector3(i * 5 - 5, 0, 10);
			Human(speeds[i]).transform.position = new Vector3(i * 5 - 5, 0, 10);
		}
		var generator = Make("Generator").AddComponent<AlienSimulator_Generator>();
		generator.SpawnPoint = spawn.gameObject;
		// Human is called again here, so each speed has a live human and a separate prefab whose
		// clones are named like Human_slow(Clone).
		generator.Humans = speeds.Select(s => UnityHost.Prefab(Human(s))).ToArray();
		spawn.Generator = generator.gameObject;
		spawn.MyGameController = game.gameObject;
		Solid("Wall", null, "Untagged").transform.position = new Vector3(0, 0, 20);
		Make("AdmobInterstitial").AddComponent<AdmobInterstitial>();
	}
	
	static GameObject Make(string name, GameObject parent = null) {
		var go = new GameObject(name);
		// The parent setter keeps world position, so a child made here stays at the origin;
		// callers that want it relative to the parent set localPosition afterwards, as the spikes,
		// remover and score point do.
		go.transform.parent = parent == null ? null : parent.transform;
		return go;
	}
	
	static GameObject Solid(string name, GameObject parent, string tag) {
		GameObject go = Make(name, parent);
		go.tag = tag;
		go.AddComponent<Collider>();
		return go;
	}
	
	static GameObject Human(string speed) {
		GameObject go = Solid("Human_" + speed, null, "Human");
		go.AddComponent<AlienSimulator_Human>();
		return go;
	}
	
	static GameObject Panel(string name, bool active) {
		GameObject go = Make(name);
		go.AddComponent<Animation>();
		go.AddComponent<MyUIAnimation>();
		go.SetActive(active);
		return go;
	}
	
	static Text Label(string name, GameObject panel) {
		return Make(name, panel).AddComponent<Text>();
	}
	
	static AudioSource Sound(string name) {
		return Make(name).AddComponent<AudioSource>();
	}
	
	/// <summary>The buttons' object, with the Fading that their scene loads wait on.</summary>
	static T Buttons<T>() where T : Component, new() {
		GameObject go = Make("Buttons");
		go.AddComponent<Fading>().fadeImage = Make("Fade").AddComponent<Image>();
		return go.AddComponent<T>();
	}
}
