using UnityEngine;

/// <summary>
/// Fires every MisselFiring in the scene at once when clicked.
/// </summary>
public class FireButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void onclick()
    {
        MisselFiring[] misseis = FindObjectsOfType<MisselFiring>();

        for (int i = 0; i < misseis.Length; i++)
        {
            misseis[i].fire();
        }
    }
}
