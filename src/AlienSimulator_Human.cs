using UnityEngine;

/// <summary>
/// A human (named with slow, middle or fast): the attack passing through kills it, and the spawn
/// point hears of it by name.
/// </summary>
public class AlienSimulator_Human : MonoBehaviour {
	void OnTriggerEnter ( Collider col ) {
		if ( col.tag == "Attack" ) {
			GameObject.Find("SpawnPoint").SendMessage("HumanDie", gameObject.name);
			Destroy(gameObject);
		}
	}
}
