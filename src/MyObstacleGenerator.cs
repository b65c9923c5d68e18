/*
 * Spawns obstacles ahead of a player moving down. Whenever the player is within 20 units, a random
 * prefab is placed at the generator's position and the generator steps 2 units down.
 */
using UnityEngine;

public class MyObstacleGenerator : MonoBehaviour {
	public GameObject player;
	public GameObject[] Obstacles;
	private int count;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		GenerateObstacle();
	}
	
	void GenerateObstacle() {
		// At most one spawn happens per frame, so a wide gap is filled over several frames.
		if ( Vector3.Distance(transform.position, player.transform.position) < 20 ) {
			int rand = Random.Range(0, Obstacles.Length);
			GameObject newObstacle = (GameObject)Instantiate(Obstacles[rand], transform.position, transform.rotation);
			count ++;
			transform.position += new Vector3(0, -2, 0);
		}
	}
}
