using UnityEngine;

/// <summary>
/// When clicked, sets the active state of the target object.
/// </summary>

[AddComponentMenu("NGUI/Interaction/Button Activate")]
public class UIButtonActivate : MonoBehaviour
{
	public GameObject target;
	public bool state = true;

	/// <summary>
	/// Sets the target to state on every click rather than toggling; no target does nothing.
	/// </summary>
	void OnClick ()
	{
		if (target != null) NGUITools.SetActive(target, state);
	}
}
