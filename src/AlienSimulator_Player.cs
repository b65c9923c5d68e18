using UnityEngine;

/// <summary>
/// The alien: its attack button fires an AttackA along its facing until the round ends.
/// </summary>
public class AlienSimulator_Player : MonoBehaviour {
	public GameObject AttackA;
	private bool isGameEnd;
	
	public void Attack () {
		if ( !isGameEnd ) {
			GameObject attack = Instantiate(AttackA, transform.position, transform.rotation);
			attack.SendMessage("SetDirection", Vector3.forward);
		}
	}
	
	void GameEnd_Fail () {
		isGameEnd = true;
	}
	
	void GameEnd_Clear () {
		isGameEnd = true;
	}
}
