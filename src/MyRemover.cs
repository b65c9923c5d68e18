/*
 * Destroys the whole parent object of any Block-tagged collider that enters this trigger.
 */
using UnityEngine;

public class MyRemover : MonoBehaviour {
	public MyRemover () {
		
	}
	
	void OnTriggerEnter ( Collider col ) {
		if ( col.tag == "Block" ) {
			Destroy(col.transform.parent.gameObject);
		}
	}
}
