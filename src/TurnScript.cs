/*
 * Drives a turn indicator from the aircraft's bank. One second after start it looks up the
 * Aircraft once. From then on, each physics step it tilts a model and slides a pointer. Bank is
 * converted to the range -180 to 180 and clamped to ±45 degrees.
 */
using UnityEngine;

public class TurnScript : MonoBehaviour
{
    Aircraft aviao;
    public GameObject aircraft;
    public GameObject pointer;
    Vector3 startRotation;
    Vector3 newRotation;
    Vector3 startPosition;
    Vector3 newPosition;
    public float maxMovementPointer;

    void Start()
    {
        startRotation = aircraft.transform.localEulerAngles;
        newRotation = startRotation;

        startPosition = pointer.transform.localPosition;
        newPosition = startPosition;

        Invoke("Init", 1);
    }

    void Init()
    {
        if (aviao == null)
        {
            aviao = FindObjectOfType<Aircraft>();
        }
    }
	void FixedUpdate ()
    {
        if (aviao)
        {
            float aviaoRot = aviao.transform.localEulerAngles.z;
            // An angle of 350 becomes -10, so banks in both directions are signed around zero.
            aviaoRot = (aviaoRot > 180) ? aviaoRot - 360 : aviaoRot;
            aviaoRot = (aviaoRot > 45) ? 45 : (aviaoRot < -45) ? -45 : aviaoRot;

            newRotation.x = startRotation.x;
            // The model tilts by half the bank, so 30 degrees of bank shifts its y angle by -15.
            newRotation.y = startRotation.y - (aviaoRot / 2);
            newRotation.z = startRotation.z;

            aircraft.transform.localEulerAngles = newRotation;

            // The pointer moves linearly to ±maxMovementPointer at ±45 degrees, so 30 degrees
            // moves it two thirds of the way.
            float ctrlMovePoint = (aviaoRot / 45) * maxMovementPointer;
            newPosition.x = startPosition.x + ctrlMovePoint;

            newPosition.y = startPosition.y;
            newPosition.z = startPosition.z;

            pointer.transform.localPosition = newPosition;
        }
	}
}
