using UnityEngine;

namespace LorroMex.PlatformHelper
{
    public class FmUnityColor
    {
        /// <summary>
        /// Components from 0 to 255; the colour is opaque.
        /// </summary>
        public static Color Create(int r, int g, int b)
        {
            return new Color(r / 255f, g / 255f, b / 255f, 1f);
        }

        /// <summary>
        /// Multiplies red, green and blue by factor, clamped to 0..1; alpha stays.
        /// </summary>
        public static Color ChangeBrightness(Color color, float factor)
        {
            return new Color(Mathf.Clamp01(color.r * factor), Mathf.Clamp01(color.g * factor),
                             Mathf.Clamp01(color.b * factor), color.a);
        }
    }
}
