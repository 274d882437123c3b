/*
 * Keeps a camera rendering into a screen-wide texture shown through a RawImage, with the height
 * set by the scale aspect, and rebuilds the texture whenever the screen width changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class RenderTextureSize : MonoBehaviour
{
    public Vector2 scale = new Vector2(16f, 9f);
    public RawImage rawimage;
    public Camera camera;
    private float lastScreenWidth;
    private RenderTexture createdTexture;
    void Update()
    {
        if (lastScreenWidth == Screen.width)
        {
            return;
        }
        lastScreenWidth = Screen.width;
        var old = camera.targetTexture;
        // A width of 1920 at 16:9 gives 1920 x 1080 with a 16-bit depth buffer.
        camera.targetTexture = new RenderTexture(Screen.width, (int)(Screen.width * scale.y / scale.x), 16);
        rawimage.texture = camera.targetTexture;
        // Only textures created here are destroyed; one assigned to the camera beforehand is left
        // alone.
        if (old != null && old == createdTexture)
        {
            DestroyImmediate(old);
        }
        createdTexture = camera.targetTexture;

    }
}
