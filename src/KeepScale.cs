/*
 * Cancels the parent's x and y scale and then divides by size; a parent scaled 2 with size 10
 * gives the child 0.05.
 */
using UnityEngine;

public class KeepScale : MonoBehaviour
{

    public float size = 10.0f;

    public void updateScale()
    {
        transform.localScale = new Vector3(1/transform.parent.localScale.x / size, 1 / transform.parent.localScale.y / size, transform.localScale.z);
    }
}
