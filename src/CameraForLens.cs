/*
 * Empty marker component; CorrectLens finds its camera by looking for it.
 */
using UnityEngine;

public class CameraForLens : MonoBehaviour {

}
