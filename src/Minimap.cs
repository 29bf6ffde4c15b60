/*
 * Shows the minimap mask at start. Until an object tagged Player exists, each LateUpdate searches
 * for it and creates a red three-point LineRenderer once. After that, each LateUpdate turns the
 * player pin by the aircraft's local z angle and draws the line from the pin to the waypoint pin.
 */
using UnityEngine;

public class Minimap : MonoBehaviour
{
    public GameObject mask;
    public GameObject terrain;
    public GameObject playerPin;
    public GameObject waypointPin;
    public Vector2 offset;
    GameObject airplane = null;
    float px;
    float py;
    LineRenderer lineRenderer;
    
	// Use this for initialization
	void Start ()
    {
        mask.SetActive(true);
    }
	
	// Update is called once per frame
	void LateUpdate ()
    {
        if (airplane != null)
        {
            playerPin.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, airplane.transform.localEulerAngles.z));
            // The first point takes the waypoint's z so the line lies in the waypoint's depth
            // plane; the last two points coincide.
            lineRenderer.SetPosition(0, new Vector3(playerPin.transform.position.x, playerPin.transform.position.y, waypointPin.transform.position.z));
            lineRenderer.SetPosition(1, waypointPin.transform.position);
            lineRenderer.SetPosition(2, waypointPin.transform.position);
        }
        else
        {
            airplane = GameObject.FindGameObjectWithTag("Player");
            // The null check keeps the renderer from being added again while the player search
            // keeps failing.
            if (lineRenderer == null)
            {
                lineRenderer = this.gameObject.AddComponent<LineRenderer>();
                lineRenderer.material = new Material(Shader.Find("Diffuse"));
                lineRenderer.material.color = Color.red;
                lineRenderer.SetColors(Color.red, Color.red);
                lineRenderer.SetWidth(0.1125f, 0.1125f);
                lineRenderer.SetVertexCount(3);
            }
        }
    }
}
