/*
 * Button handlers that play the click sound, wait 0.7 seconds so it can be heard, and then load
 * nextScene or homeScene by name, while RateMe opens a store page.
 */
using UnityEngine;
using System.Collections;

public class ButtonController : MonoBehaviour {
	public string nextScene;
	public string homeScene;
	public AudioSource clickSound;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void NextScene () {
		StartCoroutine(LoadScene(nextScene));
	}
	
	public void NextHome () {
		StartCoroutine(LoadScene(homeScene));
	}
	
	public void RateMe () {
		Application.OpenURL("market://details?id=com.telbetor.springninja");
	}
	
	IEnumerator LoadScene (string temp) {
		
		clickSound.Play();
		// This wait uses scaled time, so the load happens only while Time.timeScale is above 0.
		yield return new WaitForSeconds(0.7f);
		Application.LoadLevel(temp);
	}
}
