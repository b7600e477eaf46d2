// Stand-in for Unity's UnityEngine.Color: RGBA floats, the named colours, Lerp and HSV conversion.
using System;

namespace UnityEngine
{
    [Serializable]
    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public Color(float r, float g, float b) : this(r, g, b, 1f)
        {
        }

        public static Color white => new Color(1f, 1f, 1f, 1f);
        public static Color gray => new Color(0.5f, 0.5f, 0.5f, 1f);
        public static Color red => new Color(1f, 0f, 0f, 1f);

        public static Color Lerp(Color a, Color b, float t)
        {
            t = Mathf.Clamp01(t);
            return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
        }

        /// <summary>
        /// Here each channel may differ by up to 1e-5. Unity instead compares the length of the
        /// four-channel difference against 1e-5, so colours just under 1e-5 apart in several
        /// channels are equal here but not in Unity.
        /// </summary>
        public static bool operator ==(Color a, Color b) => Math.Abs(a.r - b.r) < 1e-5f && Math.Abs(a.g - b.g) < 1e-5f && Math.Abs(a.b - b.b) < 1e-5f && Math.Abs(a.a - b.a) < 1e-5f;
        public static bool operator !=(Color a, Color b) => !(a == b);
        public override bool Equals(object other) => other is Color c && r == c.r && g == c.g && b == c.b && a == c.a;
        public override int GetHashCode() => HashCode.Combine(r, g, b, a);

        /// <summary>
        /// Hue, saturation and value, each in 0..1.
        /// </summary>
        public static void RGBToHSV(Color rgbColor, out float H, out float S, out float V)
        {
            float max = Math.Max(rgbColor.r, Math.Max(rgbColor.g, rgbColor.b));
            float min = Math.Min(rgbColor.r, Math.Min(rgbColor.g, rgbColor.b));
            float delta = max - min;
            V = max;
            S = max > 0f ? delta / max : 0f;
            if (delta <= 0f)
            {
                H = 0f;
                return;
            }
            float h;
            if (max == rgbColor.r)
            {
                h = (rgbColor.g - rgbColor.b) / delta;
            }
            else if (max == rgbColor.g)
            {
                h = 2f + (rgbColor.b - rgbColor.r) / delta;
            }
            else
            {
                h = 4f + (rgbColor.r - rgbColor.g) / delta;
            }
            h /= 6f;
            H = h < 0f ? h + 1f : h;
        }

        public static Color HSVToRGB(float H, float S, float V)
        {
            Color c = new Color(V, V, V, 1f);
            if (S == 0f || V == 0f)
            {
                return c;
            }
            float h6 = H * 6f;
            int sector = (int)Math.Floor(h6);
            float f = h6 - sector;
            float p = V * (1f - S);
            float q = V * (1f - S * f);
            float t = V * (1f - S * (1f - f));
            switch (((sector % 6) + 6) % 6)
            {
                case 0: c = new Color(V, t, p); break;
                case 1: c = new Color(q, V, p); break;
                case 2: c = new Color(p, V, t); break;
                case 3: c = new Color(p, q, V); break;
                case 4: c = new Color(t, p, V); break;
                default: c = new Color(V, p, q); break;
            }
            return c;
        }
    }
}
