using UnityEngine;

/// <summary>
/// Brings a new human, one of its prefabs, at a random spawn point.
/// </summary>
public class AlienSimulator_Generator : MonoBehaviour {
	public GameObject SpawnPoint;
	public GameObject[] Humans;
	
	void Generate () {
		Vector3 position = SpawnPoint.GetComponent<AlienSimulator_SpawnPoint>().RandomSpawnPoint();
		Instantiate(Humans[Random.Range(0, Humans.Length)], position, Quaternion.identity);
	}
}
