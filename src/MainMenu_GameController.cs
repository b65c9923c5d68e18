/*
 * Signs in to Google Play Games on the first main-menu start of the run and handles Escape. A
 * first press opens the quit dialog, a second press quits, and CancelQuitGame closes the dialog.
 */
using UnityEngine;

public class MainMenu_GameController : MonoBehaviour {
	public GameObject QuitGameUI;
	private bool isQuitGame;
	/// <summary>
	/// Static, so it stays true when the menu loads again and sign-in is tried only once per run.
	/// </summary>
	public static bool isNotFirst;
	
	// Use this for initialization
	void Start () {
		if ( !isNotFirst ) {
			MyGooglePlayServiceUtil.LogInGooglePlay();
			isNotFirst = true;
		}
	}
	
	// Update is called once per frame
	void Update () {
		CheckQuitGame();
	}
	
	void CheckQuitGame () {
		// Checking quit before opening means the press that opens the dialog cannot also quit.
		if ( Input.GetKeyDown(KeyCode.Escape) && isQuitGame ) {
			Application.Quit();
		}
		
		if ( Input.GetKeyDown(KeyCode.Escape) && !isQuitGame ) {
			isQuitGame = true;
			QuitGameUI.SetActive(true);
			QuitGameUI.SendMessage("RunAnimationStart");
		}
	}
	
	public void CancelQuitGame () {
		isQuitGame = false;
		QuitGameUI.SetActive(false);
	}
}
