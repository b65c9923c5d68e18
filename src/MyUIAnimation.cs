using UnityEngine;

/// <summary>
/// Plays the panel's Animation when the panel is shown.
/// </summary>
public class MyUIAnimation : MonoBehaviour {
	void RunAnimationStart () {
		gameObject.GetComponent<Animation>().Play();
	}
}
