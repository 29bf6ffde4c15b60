using UnityEngine;

/// <summary>
/// On the minimap camera: keeps its viewport a square of squareSize (a share of the screen's
/// height) from its corner, times the scale the minimap buttons ask for.
/// </summary>
public class CameraSquareSize : MonoBehaviour {

	public float squareSize = 0.3f;

	void Start()
	{
		reScaleCamera(1);
	}

	public void reScaleCamera(float scale)
	{
		float height = squareSize * scale;
		float width = height * Screen.height / Screen.width;
		camera.rect = new Rect(camera.rect.x, camera.rect.y, width, height);
	}
}
