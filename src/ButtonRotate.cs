using UnityEngine;

public class ButtonRotate : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Spins 100 degrees per second around Z.
		transform.Rotate(Vector3.forward * 100 * Time.deltaTime);
	}
}
