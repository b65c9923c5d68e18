/*
 * After a SetActive message with a target position, eases the item toward it each frame and
 * destroys the item once it is within 0.5 units.
 */
using UnityEngine;

public class MyBallItem : MonoBehaviour {
	private bool isActive;
	private Vector3 target;
	
	void Update () {
		if ( isActive ) {
			if ( Vector3.Distance(transform.position, target) < 0.5f ) {
				Destroy(gameObject);
			}
			else {
				transform.position = Vector3.Lerp(transform.position, target, 3 * Time.deltaTime);
			}
		}
	}
	
	void SetActive ( Vector3 temp ) {
		target = temp;
		isActive = true;
	}
}
