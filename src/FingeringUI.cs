/*
 * Moves this RectTransform to (x, y) and back after a one-second delay, and each completion
 * restarts the tween, so it repeats.
 */
using UnityEngine;

public class FingeringUI : MonoBehaviour {

	RectTransform finger;
	public float x;
	public float y;

	void Awake () {
		finger = GetComponent<RectTransform>();
	}

	void Update () {
	
	}

	void OnEnable() {
		Tween();
	}

	void Tween() {
		LeanTween.move(finger, new Vector2(x,y), 1f)
			.setEase(LeanTweenType.easeInOutQuad)
			.setLoopPingPong(1)
			.setDelay(1f)
			.setOnComplete(Tween);
	}
}
