/*
 * Collects the world positions of All_SpawnPoint's children on Awake and hands out a random one on
 * request. Each HumanDie message becomes a kill or score message for the game controller, after
 * which Generator is asked to Generate a replacement.
 */
using UnityEngine;
using System.Collections.Generic;

public class AlienSimulator_SpawnPoint : MonoBehaviour {
	public List<Vector3> All_SpawnPointList = new List<Vector3>();
	public GameObject All_SpawnPoint;
	public GameObject Generator;
	public GameObject MyGameController;
	
	// Use this for initialization
	void Awake () {
		foreach ( Transform their in All_SpawnPoint.transform ) {
			All_SpawnPointList.Add(their.transform.position);
		}
	}
	
	public Vector3 RandomSpawnPoint() {
		// The int overload of Random.Range excludes its upper bound, so the index stays in range;
		// with no spawn points, Count is 0 and there is no valid index.
		int rand = Random.Range(0, All_SpawnPointList.Count);
		return All_SpawnPointList[rand];
	}
	
	void HumanDie(string temp) {
		
		if ( StaticWord.isMissionMode ) {
			MyGameController.SendMessage("GetKill");
		}
		else {
			// Challenge points follow the name passed in: slow gives 1, middle 3 and fast 5,
			// checked in that order. A name with none of these adds nothing but still triggers
			// Generate.
			if ( temp.Contains("slow") ) {
				MyGameController.SendMessage("GetScore", 1);
			}
			else if ( temp.Contains("middle") ) {
				MyGameController.SendMessage("GetScore", 3);
			}
			else if ( temp.Contains("fast") ) {
				MyGameController.SendMessage("GetScore", 5);
			}
		}
		
		Generator.SendMessage("Generate");
	}
}
