using UnityEngine;

public class BlinkTarget : MonoBehaviour {
	public UITexture tex;
	public float timeOn = 0.75f;
	public float timeOff = 0.25f;

	// Use this for initialization
	void Start () {
		BlinkOn();
	}

	/// <summary>
	/// Each half schedules the other, so from Start the texture cycles every second: 0.75 s on,
	/// 0.25 s off.
	/// </summary>
	void BlinkOn() {
		Invoke("BlinkOff", timeOn);
		tex.enabled = true;
	}

	void BlinkOff() {
		Invoke("BlinkOn", timeOff);
		tex.enabled = false;
	}
}
