/*
 * Keeps one background music object across scene loads: the first instance takes the name
 * BGSoundPlay and persists, and later copies destroy themselves. After each load it stays only if
 * the scene name contains an entry of StaticWord.mainMenu, and then removes any scene-local
 * BGSound object so the music does not play twice.
 */
using UnityEngine;

public class BGSoundController : MonoBehaviour {
	public string staticWord;
	private string[] dontDestroyInScene;
	
	// Use this for initialization
	void Start () {
		
		if ( !GameObject.Find("BGSoundPlay") ) {
			gameObject.name = "BGSoundPlay";
		}
		else {
			Destroy(gameObject);
		}
		
		DontDestroyOnLoad(gameObject);
		gameObject.GetComponent<AudioSource>().Play();
	}
	
	void OnLevelWasLoaded () {
		if ( gameObject.name != "BGSoundPlay" ) {
			return ;
		}
		
		bool isStop = false;
		
		if ( staticWord == "MainMenu" ) {
			dontDestroyInScene = StaticWord.mainMenu;
		}
		
		for ( int i = 0 ; i < dontDestroyInScene.Length ; i ++ ) {
			if ( Application.loadedLevelName.Contains(dontDestroyInScene[i]) ) {
				isStop = true;
			}
		}
		
		if ( !isStop ) {
			// Destroy takes effect at the end of the frame, so renaming first keeps a new scene's
			// music object from finding this one under BGSoundPlay.
			gameObject.name = "BGSoundDestroy";
			Destroy(gameObject);
		}
		else {
			if ( GameObject.Find("BGSound") ) {
				Destroy(GameObject.Find("BGSound").gameObject);
			}
		}
	}
}
