/*
 * Rudder button handlers; leftRudder does nothing, and the other two only write a log message.
 */
using UnityEngine;

public class RudderController : MonoBehaviour
{
    public void leftRudder()
    {
    }

    public void rightRudder()
    {
        Debug.Log("Clicou ");
    }

    public void OnClick()
    {
        Debug.Log("Clicou onclick");
    }
}
