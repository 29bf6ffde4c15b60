// A small working replacement of the MirrorReflection script (a reflective surface), written for
// this project from the calls the game makes. Nothing is rendered: while any mirror is enabled the
// shared reflection texture exists for the reflection camera to render into; it goes with the last.
using UnityEngine;

public class MirrorReflection : MonoBehaviour
{
	public static RenderTexture m_ReflectionTexture;
	public int m_TextureSize = 256;
	static int s_Enabled;

	void OnEnable()
	{
		s_Enabled++;
		if (m_ReflectionTexture == null)
		{
			m_ReflectionTexture = new RenderTexture(m_TextureSize, m_TextureSize, 16);
			m_ReflectionTexture.name = "__MirrorReflection" + GetInstanceID();
			m_ReflectionTexture.isPowerOfTwo = true;
		}
	}

	void OnDisable()
	{
		if (--s_Enabled > 0)
			return;
		s_Enabled = 0;
		if (m_ReflectionTexture != null)
			m_ReflectionTexture.Release();
		m_ReflectionTexture = null;
	}
}
