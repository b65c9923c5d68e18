/*
 * Moves the player ball sideways by device tilt on each fixed step and reacts to contacts. A solid
 * hit plays a sound and a short-lived effect, and an ItemLevel trigger sends the item toward
 * Score_Position. A Dead trigger spawns the death effect, sends GameOver to GameController and
 * removes the ball.
 */
using UnityEngine;

public class MetalBallController : MonoBehaviour {
	public AudioSource getBallSound;
	public AudioSource hitSound;
	public GameObject hit_Effect;
	public GameObject Dead_Effect;
	public GameObject Score_Position;
	public GameObject GameController;
	
	// Use this for initialization
	void Start () {
		
	}
	
	void FixedUpdate () {
		Move();
	}
	
	void Move () {
		// A tilt of x becomes 30x units a second: for example, x = 0.2 gives 2 here, then 2 * 3 =
		// 6 units a second.
		float accelerometerX = Input.acceleration.x * 10;
		if ( accelerometerX == 0 ) {
			// With no tilt and no vertical velocity, any leftover velocity is zeroed so the ball
			// stops drifting.
			if ( gameObject.GetComponent<Rigidbody>().velocity.y == 0 ) {
				gameObject.GetComponent<Rigidbody>().velocity = Vector3.zero;
			}
		}
		transform.Translate(new Vector3(accelerometerX, 0, 0 ) * 3 * Time.deltaTime);
	}
	
	void OnCollisionEnter ( Collision col ) {
		hitSound.Play();
		// The effect sits 0.3 toward -z from the first contact point and is removed after 2
		// seconds.
		Destroy(Instantiate(hit_Effect, col.contacts[0].point + new Vector3(0, 0, -0.3f), transform.rotation), 2.0f);
	}
	
	void OnTriggerEnter ( Collider col ) {
		if ( col.tag.Contains("ItemLevel") ) {
			getBallSound.Play();
			col.gameObject.SendMessage("SetActive", Score_Position.transform.position);
		}
		else if ( col.tag == "Dead" ) {
			Instantiate(Dead_Effect, transform.position, transform.rotation);
			GameController.SendMessage("GameOver");
			Destroy(gameObject);
		}
	}
}
