// A small working replacement of NGUI's widgets and panel, written for this project from the calls
// the game makes. A widget is shown while its Behaviour.enabled is true; nothing is drawn.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text = string.Empty;
}

public class UISprite : MonoBehaviour
{
	public string spriteName;
	float mAlpha = 1f;
	public float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp01(value); } }
}

public class UITexture : MonoBehaviour
{
}

// The game only keeps a reference to its panel.
public class UIPanel : MonoBehaviour
{
}
