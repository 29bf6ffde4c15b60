/*
 * Drives a two-needle altimeter from the aircraft's altitude and shares the reading in feet
 * through the static y, which other scripts read. Until an Aircraft is found, each FixedUpdate
 * searches for one. After that it converts altitude to feet, subtracts the correction and clamps
 * at zero. Cockpit instances turn the needles about their local y axis from the start rotation;
 * other instances set their z angle. Only non-cockpit instances refresh the label, every 0.1 s.
 */
using UnityEngine;

public class AltimeterScript : MonoBehaviour
{
    public Transform ponteiro1;
    public Transform ponteiro2;
    Aircraft aviao;
    
    Vector3[] airportDistances;
	public TextMesh altitude;
    public static float y = 0.0f;
    public UILabel label;
	public bool isCockpit;
	public float multiplier = 1.0f;

    Vector3 startRotation;
    public static float altimeterCorrectionValue = 0;

    Vector3 rotPonteiro1 = Vector3.zero;
    Vector3 rotPonteiro2 = Vector3.zero;

    void Start()
    {
        startRotation = transform.localEulerAngles;
        // Static fields keep their values across scene loads, so the correction and reading are
        // reset for each new instance.
        altimeterCorrectionValue = 0;

        if (!isCockpit)
            InvokeRepeating("updateLabel", 0.1f, 0.1f);

        y = 0.0f;
        InvokeRepeating("updateAltitude", 0.05f, 1.0f);
    }
	void FixedUpdate()
	{
        if(aviao)
        {
            y = aviao.getAltitude() * Conversions.MetersToFeet;

            y -= altimeterCorrectionValue * Conversions.MetersToFeet;

            // A reading below the correction, such as on low ground, shows 0 instead of a negative
            // altitude.
            y = (y < 0) ? 0 : y;   

            if (isCockpit)
            {
                // primeiro ponteiro
                rotPonteiro1.x = startRotation.x;
                // The first needle turns 180 degrees per 50 ft, so one turn is 100 ft; at 250 ft
                // the offset is 900 degrees.
                rotPonteiro1.y = startRotation.y + (y * 180) / 50;
                rotPonteiro1.z = startRotation.z;
    
                
                // segundo ponteiro
                rotPonteiro2.x = startRotation.x;
                // The second needle is a further 100 times slower, so one turn is 10,000 ft; at
                // 250 ft it turns 9 degrees.
                rotPonteiro2.y = startRotation.y  + (y * 180) / 50 / 100;
                rotPonteiro2.z = startRotation.z;
            }

            else
            {
                // primeiro ponteiro
                rotPonteiro1.z = (y * -180) / 50;
                
                // segundo ponteiro
                rotPonteiro2.z = (y * -180) / 50 / 100; 
            }

            ponteiro1.transform.localEulerAngles = rotPonteiro1;
            ponteiro2.transform.localEulerAngles = rotPonteiro2;    
        }
        else
        {
            aviao = FindObjectOfType<Aircraft>();
        }      
	}
    private void updateLabel()
    {
        label.text = string.Empty + (int)y;
    }

    public static float getAltitudeByUnityY(float unityY)
    {
        // A correction of zero or less falls back to 200, scaled by MetersToFeet like the Unity y
        // value.
        float altimeterCorrection = altimeterCorrectionValue <= 0 ? 200 : altimeterCorrectionValue;
        return (unityY * Conversions.MetersToFeet) - (altimeterCorrection * Conversions.MetersToFeet);
    }

    public void updateAltitude()
    {
    }
}
