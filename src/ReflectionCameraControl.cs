/*
 * Flips backface culling while this camera renders, then restores it after rendering and on
 * destroy, and points the camera at MirrorReflection's texture.
 */
using UnityEngine;

public class ReflectionCameraControl : MonoBehaviour {

	
	void OnPreRender(){
		GL.SetRevertBackfacing(true);
	}

	void OnPostRender(){
		camera.targetTexture = MirrorReflection.m_ReflectionTexture;
		GL.SetRevertBackfacing(false);
	}

	void OnDestroy() { 
		GL.SetRevertBackfacing(false);
	}
}
