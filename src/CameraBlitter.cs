/*
 * Shows one of two off-screen camera images through the camera this component sits on: Initialize
 * redirects both cameras into new screen-sized textures, and each OnPreRender copies one of them
 * into the current target.
 */
using UnityEngine;

public class CameraBlitter : MonoBehaviour
{
	private Material material;
    private RenderTexture externalTexture;
    private RenderTexture labyrinthTexture;
    private GameObject externalCameraGO;
	

	public void Initialize(Camera externalCamera, Camera labyrinthCamera, Material material = null) {
        externalCameraGO = externalCamera.gameObject;
        externalTexture = new RenderTexture (Screen.width, Screen.height, 24, RenderTextureFormat.ARGB32, RenderTextureReadWrite.sRGB);
        externalCamera.targetTexture = externalTexture;
        labyrinthTexture = new RenderTexture (Screen.width, Screen.height, 24, RenderTextureFormat.ARGB32, RenderTextureReadWrite.sRGB);
		labyrinthCamera.targetTexture = labyrinthTexture;
		this.material = material;
	}

	void OnPreRender()
	{
        // The external image is used whenever its camera's GameObject is active in the hierarchy;
        // otherwise the labyrinth image is shown.
        var srcTex = externalCameraGO.activeInHierarchy ? externalTexture : labyrinthTexture;
        RenderTexture active = RenderTexture.active;
		if (active != null) active.MarkRestoreExpected();
        Graphics.Blit(srcTex, active);
	}
}
