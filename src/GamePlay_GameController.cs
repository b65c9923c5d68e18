/*
 * Runs one climbing round: it derives the score from the player's height and sends speed-up and
 * theme changes at score milestones. On a GameOver message it saves the best score, stops the
 * obstacles and camera, and shows the game-over panel. A first Escape press opens the quit dialog,
 * and a second press quits unless CancelQuitGame resets the dialog in between.
 */
using UnityEngine;
using UnityEngine.UI;

public class GamePlay_GameController : MonoBehaviour {
	public GameObject Playing;
	public GameObject GameOver_UI;
	public GameObject QuitGameUI;
	public Text GameOver_BestScore_Show;
	public Text GameOver_Score_Show;
	public Text Score_Show;
	public GameObject player;
	public GameObject ObstacleGenerator;
	public GameObject MyCamera;
	public GameObject ThemeController;
	public AudioSource DeadSound;
	
	/// <summary>
	/// Static, so it survives scene reloads and counts the rounds started during this run.
	/// </summary>
	public static int count;
	
	private int Score;
	private bool isGameOver;
	private bool isQuitGame;
	
	// Use this for initialization
	void Start () {
		count++;
		SetInitial();
	}
	
	void FixedUpdate () {
		CheckScore();
	}
	
	// A key press lasts one frame, so it is read once per frame and not per fixed step.
	void Update () {
		CheckQuitGame();
	}
	
	void SetInitial () {
		Playing.SetActive(true);
		Playing.SendMessage("RunAnimationStart");
		GameOver_UI.SetActive(false);
		QuitGameUI.SetActive(false);
	}
	
	void CheckQuitGame () {
		// The quit check comes before the open check, so the press that opens the dialog cannot
		// also quit.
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
	
	void CheckScore () {
		if ( isGameOver ) {
			return ;
		}
		
		// Score is |y / 2 - 1|, truncated, so a player at y = -20 scores 11. Milestones fire only
		// when the value changes: going from 9 to 10 sends SpeedUp, and reaching 50 also sends
		// BlockLevelUp.
		if ( Score != (int)Mathf.Abs((-1.0f + player.transform.position.y / 2))  ) {
			Score = (int)Mathf.Abs((-1.0f + player.transform.position.y / 2));
			Score_Show.text = "SCORE : " + Score;
			
			if ( Score % 5 == 0 && Score != 0 ) {
				MyCamera.SendMessage("SpeedUp");
			}
			
			if ( Score % 50 == 0 && Score != 0 ) {
				ThemeController.SendMessage("BlockLevelUp");
			}
		}
	}
	
	void GameOver () {
		DeadSound.Play();
		Playing.SetActive(false);
		// Freezes the score, so it stays at the value that SetAllStatus saves and the panel shows.
		isGameOver = true;
		SetAllStatus();
		Destroy(ObstacleGenerator);
		MyCamera.SendMessage("SetStop");
		
		// count is at least 1 here, so the ad request comes on rounds 3, 6, 9 and so on of the
		// run.
		if ( count % 3 == 0 ) {
			if ( GameObject.Find("AdmobInterstitial") ) {
				GameObject.Find("AdmobInterstitial").SendMessage("ShowAdsOnFail");
			}
		}
		
		GameOver_UI.SetActive(true);
		GameOver_UI.SendMessage("RunAnimationStart");
		GameOver_BestScore_Show.text = "BEST SCORE : " + PlayerPrefs.GetInt("BestScore");
		GameOver_Score_Show.text = "SCORE : " + Score;
	}

	void SetAllStatus () {
		if ( Score > PlayerPrefs.GetInt("BestScore") ) {
			PlayerPrefs.SetInt("BestScore", Score);
		}
		
		MyGooglePlayServiceUtil.CheckAllAchievementAndLeaderBoard();
	}
}
