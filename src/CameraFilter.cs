/*
 * Passes each rendered camera frame through the assigned material's shader.
 */
using UnityEngine;

public class CameraFilter : MonoBehaviour
{
    [SerializeField]
    Material mat;

    void OnRenderImage(RenderTexture src, RenderTexture dest)
    {
        Graphics.Blit(src, dest, mat);
    }
}
