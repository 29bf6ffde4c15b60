using UnityEngine;

/// <summary>
/// An empty component.
/// </summary>
public class RealtimeCubemap : MonoBehaviour {
	// Use this for initialization
	void Start () {

	}
}
