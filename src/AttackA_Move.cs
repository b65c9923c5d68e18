using UnityEngine;

/// <summary>
/// A projectile that moves along the set direction at 15 units per second.
/// </summary>
public class AttackA_Move : MonoBehaviour {
	public GameObject Boom;
	private Vector3 direction;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		transform.Translate(direction * 15.0f * Time.deltaTime);
	}
	
	/// <summary>
	/// Humans are passed through, and anything else spawns an explosion that lasts 2 seconds and
	/// removes the projectile.
	/// </summary>
	void OnTriggerEnter(Collider col) {
		if ( col.tag.Contains("Human") ) {
			
		}
		else {
			Destroy(Instantiate(Boom, transform.position, transform.rotation), 2.0f);
			Destroy(gameObject);
		}
	}
	
	void SetDirection(Vector3 temp) {
		direction = temp;
	}
}
