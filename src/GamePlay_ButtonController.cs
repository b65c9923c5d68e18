/*
 * Handles the game-over buttons, each of which plays the click sound first. Retry and Home load a
 * scene once the Fading component on this object finishes a fade out, waiting the time that
 * BeginFade(1) returns.
 */
using UnityEngine;
using System.Collections;

public class GamePlay_ButtonController : MonoBehaviour {
	public AudioSource ClickSound;
	public string HomeSceneName;
	
	public void GameOver_Retry () {
		ClickSound.Play();
		// Reloading the current scene by name restarts the round, while static fields such as
		// GamePlay_GameController.count keep their values.
		StartCoroutine("LoadScene", Application.loadedLevelName);
	}
	
	public void GameOver_Home () {
		ClickSound.Play();
		StartCoroutine("LoadScene", HomeSceneName);
	}
	
	public void GameOver_LeaderBoard () {
		ClickSound.Play();
		MyGooglePlayServiceUtil.ShowLeaderboard();
	}
	
	public void GameOver_Rate () {
		ClickSound.Play();
		Application.OpenURL(StaticWord.androidMarket);
	}
	
	public void GameOver_MoreGame () {
		ClickSound.Play();
		Application.OpenURL("market://search?q=pub:alreVan");
	}

	IEnumerator LoadScene(string temp) {
		float waitTime = gameObject.GetComponent<Fading>().BeginFade(1);
		yield return new WaitForSeconds(waitTime);
		Application.LoadLevel(temp);
	}
}
