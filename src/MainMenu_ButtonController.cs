/*
 * Main-menu buttons: leaderboard and rate play one click sound, while TapToPlay plays another and
 * loads TapToPlaySceneName after the Fading component's fade out.
 */
using UnityEngine;
using System.Collections;

public class MainMenu_ButtonController : MonoBehaviour {
	public AudioSource Click1Sound;
	public AudioSource Click2Sound;
	public string TapToPlaySceneName;
	private bool isTapToPlay;
	
	public void LeaderBoard () {
		Click1Sound.Play();
		
		MyGooglePlayServiceUtil.ShowLeaderboard();
	}
	
	public void Rate () {
		Click1Sound.Play();
		
		Application.OpenURL(StaticWord.androidMarket);
	}
	
	public void TapToPlay () {
		// Only the first tap starts the load, so repeated taps during the fade start no extra
		// coroutines.
		if ( !isTapToPlay ) {
			isTapToPlay = true;
			Click2Sound.Play();
			StartCoroutine("LoadScene", TapToPlaySceneName);
		}
	}
	
	IEnumerator LoadScene(string temp) {
		float waitTime = gameObject.GetComponent<Fading>().BeginFade(1);
		yield return new WaitForSeconds(waitTime);
		Application.LoadLevel(temp);
	}
}
