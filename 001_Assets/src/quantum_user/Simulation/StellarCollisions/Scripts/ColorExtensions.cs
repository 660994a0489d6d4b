using UnityEngine;

public static class ColorExtensions
{
    /// <summary>
    /// The same color with another alpha
    /// </summary>
    public static Color Alpha(this Color color, float alpha)
    {
        color.a = alpha;
        return color;
    }
}
