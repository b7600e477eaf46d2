/*
 * Maps a position from 0 to 1 to a color whose hue is interpolated between two configured colors,
 * keeping the start color's saturation and brightness.
 */
using UnityEngine;

public static class ColorHSV {

    public static Color m_StartColor;
    public static Color m_EndColor;
    static float startColorH;
    static float startColorS;
    static float startColorV;

    static float endColorH;
    static float endColorS;
    static float endColorV;


    /// <summary>
    /// Must run after both colors are set and before ChangeColorHSV, which reads these cached
    /// components.
    /// </summary>
    public static void StartHSV ()
    {
        Color.RGBToHSV (m_StartColor, out startColorH, out startColorS, out startColorV);
        Color.RGBToHSV (m_EndColor, out endColorH, out endColorS, out endColorV);
    }

    /// <summary>
    /// Mathf.Lerp clamps t, so 1 gives the end hue and 0 the start hue.
    /// </summary>
    public static Color ChangeColorHSV (float t)
    {
        var hue = Mathf.Lerp (startColorH, endColorH, t);
        return Color.HSVToRGB (hue, startColorS, startColorV);
    }

}
