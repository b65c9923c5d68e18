using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Fades a full-screen image to black (1) or back from black (-1); a scene opens fading in.
/// </summary>
public class Fading : MonoBehaviour {
	public Image fadeImage;
	public float fadeSpeed = 0.8f;
	private float alpha = 1.0f;
	private int fadeDir = -1;
	
	void Update () {
		alpha = Mathf.Clamp01(alpha + fadeDir * fadeSpeed * Time.deltaTime);
		fadeImage.color = new Color(0, 0, 0, alpha);
	}
	
	/// <summary>
	/// Returns the seconds a whole fade takes, which the caller waits before loading.
	/// </summary>
	public float BeginFade (int direction) {
		fadeDir = direction;
		return 1 / fadeSpeed;
	}
}
