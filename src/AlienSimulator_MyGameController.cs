/*
 * Runs one round of a timed kill game in one of two modes set by StaticWord.isMissionMode: mission
 * mode counts kills toward 20 within 120 seconds, and challenge mode adds points over 180 seconds.
 * Start lays out the in-play HUD, FixedUpdate counts the clock down, and the GetKill or GetScore
 * messages update the counters. Once a clear, a time out or EndGameToHome sets the shared
 * isGameEnd flag, the clock and both counters stop. Each ending sends a message to Player, hides
 * the top HUD and starts a coroutine. That coroutine waits three seconds in all, asking the object
 * named AdmobInterstitial, if it exists, to ShowAdsOnFail after one second, then shows its end
 * panel.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class AlienSimulator_MyGameController : MonoBehaviour {
	public GameObject OnPlayGame_Bottom;
	public GameObject OnPlayGame_Top;
	public GameObject Label_Time;
	public GameObject ScoreBoard;
	public GameObject Menu;
	public GameObject StageClear;
	public GameObject StageFail;
	public GameObject CF_Control;
	
	public Text Mode_text;
	public Text LabelTime_time;
	public Text LabelTime_score;
	public Text ScoreBoard_Score;
	public Text ScoreBoard_Best;
	
	public GameObject Player;
	
	private bool isGameEnd;
	private int missionKill;
	private int nowMissionKill;
	private int scoreKill;
	private float timeGame;
	/// <summary>
	/// Holds the whole second last written to the time label, so the label text is rebuilt only
	/// when the truncated time changes and not on every fixed step.
	/// </summary>
	private int tempTimeGame;
	
	// Use this for initialization
	void Start () {
		SetInitial();
	}
	
	/// <summary>
	/// Inside FixedUpdate, Time.deltaTime is the fixed step, so the clock advances by the fixed
	/// step each call.
	/// </summary>
	void FixedUpdate() {
		CheckTime();
	}
	
	void SetInitial() {
		missionKill = 20;
		
		if ( StaticWord.isMissionMode ) {
			timeGame = 120.0f;
		}
		else {
			timeGame = 180.0f;
		}
		
		// Seeding it with the start time keeps CheckTime from rewriting the label on its first
		// step.
		tempTimeGame = (int)timeGame;
		OnPlayGame_Bottom.SetActive(true);
		OnPlayGame_Top.SetActive(true);
		CF_Control.SetActive(true);
		Label_Time.SetActive(true);
		LabelTime_time.text = "TIME : " + (int)timeGame;
		
		if ( StaticWord.isMissionMode ) {
			LabelTime_score.text = "KILL  : " + nowMissionKill + "/" + missionKill;
			Mode_text.text = "MISSION " + (StaticWord.nowMission + 1);
		}
		else {
			LabelTime_score.text = "SCORE : " + scoreKill;
			Mode_text.text = "CHALLENGE";
		}
		
		ScoreBoard.SetActive(false);
		Menu.SetActive(false);
		StageClear.SetActive(false);
		StageFail.SetActive(false);
	}
	
	void OnStopGame() {
		// A timeScale of 0 stops FixedUpdate calls and scaled waits, so the clock freezes until
		// OnResumeGame sets it back to 1.
		Time.timeScale = 0;
		OnPlayGame_Bottom.SetActive(false);
		OnPlayGame_Top.SetActive(false);
		CF_Control.SetActive(false);
		ScoreBoard.SetActive(false);
		StageClear.SetActive(false);
		StageFail.SetActive(false);
		Label_Time.SetActive(true);
		Menu.SetActive(true);
	}
	
	void OnResumeGame() {
		Time.timeScale = 1;
		OnPlayGame_Bottom.SetActive(true);
		OnPlayGame_Top.SetActive(true);
		CF_Control.SetActive(true);
		Label_Time.SetActive(true);
		ScoreBoard.SetActive(false);
		StageClear.SetActive(false);
		StageFail.SetActive(false);
		Menu.SetActive(false);
	}
	
	void CheckTime() {
		if ( isGameEnd ) {
			return ;
		}
		timeGame -= Time.deltaTime;
		// Example: with 0.3 s left and a 0.5 s step, timeGame becomes -0.2 and is clamped to 0.
		// The ending runs only once, because isGameEnd is set here and checked first on later
		// steps.
		if ( timeGame < 0 ) {
			timeGame = 0;
			isGameEnd = true;
			
			if ( StaticWord.isMissionMode ) {
				MissionMode_GameFail();
			}
			else {
				ChallengeMode_ScoreBoard();
			}
		}
		// The int cast truncates, so the label reads 119 from 119.99 down to 119.0, and 0 through
		// the last second.
		if ( tempTimeGame != (int)timeGame ) {
			tempTimeGame = (int)timeGame;
			LabelTime_time.text = "TIME : " + (int)timeGame;
		}
	}
	
	void EndGameToHome() {
		// Sets only the flag, so the clock and counters stop without any end panel or save.
		isGameEnd = true;
	}
	
	void MissionMode_GameFail() {
		Player.SendMessage("GameEnd_Fail");
		OnPlayGame_Top.SetActive(false);
		Label_Time.SetActive(false);
		ScoreBoard.SetActive(false);
		StageClear.SetActive(false);
		Menu.SetActive(false);
		StartCoroutine("Delay_MissionMode_GameFail");
	}
	
	IEnumerator Delay_MissionMode_GameFail() {
		yield return new WaitForSeconds(1.0f);
		if ( GameObject.Find("AdmobInterstitial") ) {
			GameObject.Find("AdmobInterstitial").SendMessage("ShowAdsOnFail");
		}
		yield return new WaitForSeconds(2.0f);
		OnPlayGame_Bottom.SetActive(false);
		CF_Control.SetActive(false);
		StageFail.SetActive(true);
	}
	
	void MissionMode_GameClear() {
		CheckAllStatusMissionMode();
		Player.SendMessage("GameEnd_Clear");
		OnPlayGame_Top.SetActive(false);
		Label_Time.SetActive(false);
		ScoreBoard.SetActive(false);
		StageFail.SetActive(false);
		Menu.SetActive(false);
		StartCoroutine("Delay_MissionMode_GameClear");
	}
	
	IEnumerator Delay_MissionMode_GameClear() {
		yield return new WaitForSeconds(1.0f);
		if ( GameObject.Find("AdmobInterstitial") ) {
			GameObject.Find("AdmobInterstitial").SendMessage("ShowAdsOnFail");
		}
		yield return new WaitForSeconds(2.0f);
		OnPlayGame_Bottom.SetActive(false);
		CF_Control.SetActive(false);
		StageClear.SetActive(true);
	}
	
	void CheckAllStatusMissionMode () {
		// Advances saved progress only when the mission just cleared is the furthest one reached.
		// Example: NowClearMission 3 with nowMission 3 saves 4, while replaying mission 1 leaves
		// it at 3.
		if ( StaticWord.nowMission == PlayerPrefs.GetInt("NowClearMission") ) {
			int temp = PlayerPrefs.GetInt("NowClearMission") + 1;
			PlayerPrefs.SetInt("NowClearMission", temp);
		}
	}
	
	void ChallengeMode_ScoreBoard () {
		CheckAllStatusChallengeMode();
		Player.SendMessage("GameEnd_Clear");
		OnPlayGame_Top.SetActive(false);
		Label_Time.SetActive(false);
		StageFail.SetActive(false);
		Menu.SetActive(false);
		StageClear.SetActive(false);
		StartCoroutine("Delay_ChallengeMode_ScoreBoard");
	}
	
	IEnumerator Delay_ChallengeMode_ScoreBoard() {
		yield return new WaitForSeconds(1.0f);
		
		if ( GameObject.Find("AdmobInterstitial") ) {
			GameObject.Find("AdmobInterstitial").SendMessage("ShowAdsOnFail");
		}
		
		yield return new WaitForSeconds(2.0f);
		OnPlayGame_Bottom.SetActive(false);
		CF_Control.SetActive(false);
		ScoreBoard.SetActive(true);
		ScoreBoard_Score.text = "SCORE : " + scoreKill;
		ScoreBoard_Best.text = "BEST : " + PlayerPrefs.GetInt("BestScore");
	}
	
	void CheckAllStatusChallengeMode () {
		// The best score is saved here, before the scoreboard reads it back, so a new record shows
		// as both SCORE and BEST.
		if ( scoreKill > PlayerPrefs.GetInt("BestScore") ) {
			PlayerPrefs.SetInt("BestScore", scoreKill);
		}
		
		MyGooglePlayServiceUtil.CheckAllAchievementAndLeaderBoard();
	}
	
	void GetScore(int temp) {
		print("Son Teen");
		// A kill that lands after the round has ended adds nothing to the saved score.
		if ( isGameEnd ) {
			return ;
		}
		scoreKill += temp;
		LabelTime_score.text = "SCORE : " + scoreKill;
	}
	
	void GetKill() {
		// The isGameEnd check stops a kill that lands after the round has ended, by clear or time
		// out, from counting or clearing the stage.
		if ( isGameEnd ) {
			return ;
		}
		nowMissionKill ++;
		// Reaching the target sets isGameEnd before the clear runs, and the count is capped so the
		// label never reads above the target, e.g. 20/20.
		if ( nowMissionKill >= missionKill ) {
			isGameEnd = true;
			nowMissionKill = missionKill;
			MissionMode_GameClear();
		}
		LabelTime_score.text = "KILL  : " + nowMissionKill + "/" + missionKill;
	}
}
