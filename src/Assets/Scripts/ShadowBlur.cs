/*
 * Full-screen image effect that runs each rendered camera image through a material built from a
 * shader found by name. Start disables the component when the device lacks image-effect or shader
 * support. OnRenderImage blits through the material, or copies the image unchanged when no shader
 * was found. OnDisable destroys the material, and the next access rebuilds it.
 */
using UnityEngine;

public class ShadowBlur : MonoBehaviour {
    Material curMaterial;
    public Shader shader;
    public Vector4 _BlurOffsets = new Vector4(4.0f, 4.0f, 0.0f, 0.0f);
    public Vector4 _MainTex_TexelSize = new Vector4(512f, 512f, 0.0f, 0.0f);
    public Material myMaterial
    {
        get {
            if (curMaterial == null)
            {
                // This overwrites the public shader field, so a shader assigned in the Inspector
                // is replaced by this lookup.
                shader = Shader.Find("Hidden/Huse");
                curMaterial = new Material(shader);
                curMaterial.shader.hideFlags = HideFlags.HideAndDontSave;
                curMaterial.hideFlags = HideFlags.HideAndDontSave;
            }
            return curMaterial;
        }
    }
	void Start () {
        if (!SystemInfo.supportsImageEffects)
        {
            enabled = false;
            return;
        }
        if(myMaterial.shader != null)
        if (!myMaterial.shader.isSupported)
        {
            enabled = false;
            return;
        }
	}
    void OnRenderImage(RenderTexture sourceTexture, RenderTexture destTexture)
    {
        if (myMaterial.shader != null)
        {
            Graphics.Blit(sourceTexture, destTexture, myMaterial);
        }
        else
        {
            Graphics.Blit(sourceTexture, destTexture);
        }
    
    }
    void OnDisable()
    {
        if (curMaterial != null)
        {
            DestroyImmediate(curMaterial);
        }
    }

}
