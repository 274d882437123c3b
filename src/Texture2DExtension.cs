using UnityEngine;

/// <summary>
/// Plain drawing on a texture's pixels (call Apply afterwards, as for SetPixel).
/// </summary>
public static class Texture2DExtension
{
    /// <summary>
    /// Fills the whole texture with one color.
    /// </summary>
    public static void DrawTextureColor(this Texture2D texture, Color color)
    {
        for (int y = 0; y < texture.height; y++)
        {
            for (int x = 0; x < texture.width; x++)
            {
                texture.SetPixel(x, y, color);
            }
        }
    }

    public static void DrawPixel(this Texture2D texture, int x, int y, Color color)
    {
        texture.SetPixel(x, y, color);
    }

    /// <summary>
    /// A straight line from (x0, y0) to (x1, y1), both ends included (Bresenham).
    /// </summary>
    public static void DrawLine(this Texture2D texture, int x0, int y0, int x1, int y1, Color color)
    {
        int dx = Mathf.Abs(x1 - x0);
        int dy = -Mathf.Abs(y1 - y0);
        int stepX = x0 < x1 ? 1 : -1;
        int stepY = y0 < y1 ? 1 : -1;
        int error = dx + dy;
        while (true)
        {
            texture.SetPixel(x0, y0, color);
            if (x0 == x1 && y0 == y1)
                break;
            int error2 = 2 * error;
            if (error2 >= dy)
            {
                error += dy;
                x0 += stepX;
            }
            if (error2 <= dx)
            {
                error += dx;
                y0 += stepY;
            }
        }
    }
}
