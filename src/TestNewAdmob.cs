/*
 * Refresh reloads the current scene by name once the Fading component's fade out ends, waiting the
 * time that BeginFade(1) returns.
 */
using UnityEngine;
using System.Collections;

public class TestNewAdmob : MonoBehaviour {
	public void Refresh () {
		StartCoroutine("LoadScene", Application.loadedLevelName);
	}
	
	IEnumerator LoadScene(string temp) {
		float waitTime = gameObject.GetComponent<Fading>().BeginFade(1);
		yield return new WaitForSeconds(waitTime);
		Application.LoadLevel(temp);
	}
}
