/*
 * Holds fields for a GPS line and distance labels; Start and updateLabel have empty bodies, so it
 * does nothing at runtime.
 */
using UnityEngine;

public class AviationGPS : MonoBehaviour
{
    LineRenderer lineRenderer;
    Aircraft aircraft;
    public GameObject hero;
    public TextMesh distance;
    Vector3 aircraftPos;
    Vector3 airportPos;
    public UILabel labelNGUIDistance;

    GameObject gpsLine;
    LineRenderer line;

	void Start ()
    {
     }

    private void updateLabel()
    {
    }
}
