/*
 * Refreshes cockpit text every 0.1 s: speed in mph and km/h from the aircraft's knots, and
 * altitude from the altimeter's shared reading. It also lights up to five arrows, on the right
 * when climbing and on the left when descending. The first calls only look up the Aircraft, and
 * values appear once one has been found.
 */
using UnityEngine;

public class InfosOnCockpit : MonoBehaviour
{
    Aircraft aicraft;
    public UILabel lblInfoSpeed;
    public UILabel lblInfoAltitude;
    public GameObject[] leftArrows;
    public GameObject[] rightArrows;

	// Use this for initialization
	void Start ()
    {
        InvokeRepeating("atualizarInformacoes", 0.1f, 0.1f);
    }
    public void atualizarInformacoes()
    {
        if (!aicraft)
            aicraft = FindObjectOfType<Aircraft>();
        else
        {
            float speed = aicraft.GetAirspeedKnots();
            // One knot is 1.852 km/h and one km/h is about 0.621 mph, so 100 knots shows 115 mph
            // and 185 kmh.
            float speedKMH = speed * 1.852f;
            float speedMPH = speedKMH * 0.621f;

            float altitude = AltimeterScript.y;
            string lblText = string.Empty + ((int)speedMPH) + "mph/ " + ((int)speedKMH) + "kmh";

            lblInfoSpeed.text = lblText;

            // verticalspeed
            int verticalSpeed = (int)Mathf.Abs(VerticalSpeed.rateOfClimb);
            // Buckets the absolute climb rate: below 100 gives 0, below 300 gives 1, below 700
            // gives 2, below 1100 gives 3, below 1600 gives 4, and anything higher gives 5. For
            // example, 800 gives 3.
            verticalSpeed = (verticalSpeed < 100) ? 0 : (verticalSpeed < 300) ? 1: (verticalSpeed < 700) ? 2: (verticalSpeed < 1100) ? 3: (verticalSpeed < 1600) ? 4 : 5;
            // Puts the sign of the climb rate back onto the bucket, so -800 gives -3; level flight
            // stays 0.
            verticalSpeed = (verticalSpeed == 0) ? 0: (verticalSpeed == 1) ? (VerticalSpeed.rateOfClimb >= 0)? 1 : -1 : (verticalSpeed == 2) ? (VerticalSpeed.rateOfClimb >= 0) ? 2 : -2 : (verticalSpeed == 3) ? (VerticalSpeed.rateOfClimb >= 0) ? 3 : -3 : (verticalSpeed == 4) ? (VerticalSpeed.rateOfClimb >= 0) ? 4 : -4 : (VerticalSpeed.rateOfClimb >= 0) ? 5 : -5;

            lblInfoAltitude.text = "Alt: " + (int)altitude + " ft ";

            if(verticalSpeed > 0)
            {
                
                // Each loop needs both arrow arrays to hold at least five items. A value of 3
                // shows right arrows 0 to 2 and hides every left arrow.
                for(int i = 0; i < 5; i++)
                {
                    rightArrows[i].SetActive(i < verticalSpeed);
                    leftArrows[i].SetActive(false);
                }
            }
            else if (verticalSpeed < 0)
            {
                for (int i = 0; i < 5; i++)
                {
                    leftArrows[i].SetActive(i < -verticalSpeed);
                    rightArrows[i].SetActive(false);
                }
            }
            else
            {
                for (int i = 0; i < 5; i++)
                {
                    leftArrows[i].SetActive(false);
                    rightArrows[i].SetActive(false);
                }
            }
        }

    }

}
