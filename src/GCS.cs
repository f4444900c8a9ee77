/*
 * Global colour settings: the theme colours as rows of red, green and blue in 0-255.
 * AppCenterModel applies row 0 at the first portal entry.
 */
public static class GCS
{
    public static int[,] theme_colors = {
        { 64, 196, 255 },
        { 255, 128, 64 },
        { 120, 220, 90 },
        { 230, 90, 160 }
    };
}
