// Stand-in for the Unity engine: the vector and colour types the game's scripts use.
using System;
using System.Globalization;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float fX, float fY)
        {
            x = fX;
            y = fY;
        }

        public static Vector2 operator +(Vector2 a, Vector2 b)
        {
            return new Vector2(a.x + b.x, a.y + b.y);
        }

        /// <summary>
        /// t is clamped to 0..1.
        /// </summary>
        public static Vector2 Lerp(Vector2 a, Vector2 b, float t)
        {
            t = Math.Clamp(t, 0.0f, 1.0f);
            return new Vector2(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t);
        }

        public override string ToString()
        {
            // This stub rounds coordinates to whole numbers, while Unity's Vector2.ToString shows
            // decimals.
            return string.Format(CultureInfo.InvariantCulture, "({0:0}, {1:0})", x, y);
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float fX, float fY, float fZ)
        {
            x = fX;
            y = fY;
            z = fZ;
        }

        public static Vector3 zero
        {
            get { return new Vector3(0.0f, 0.0f, 0.0f); }
        }

        public static Vector3 one
        {
            get { return new Vector3(1.0f, 1.0f, 1.0f); }
        }

        /// <summary>
        /// t is clamped to 0..1.
        /// </summary>
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            t = Math.Clamp(t, 0.0f, 1.0f);
            return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float fR, float fG, float fB, float fA = 1.0f)
        {
            r = fR;
            g = fG;
            b = fB;
            a = fA;
        }

        public static Color black
        {
            get { return new Color(0.0f, 0.0f, 0.0f); }
        }

        /// <summary>
        /// t is clamped to 0..1.
        /// </summary>
        public static Color Lerp(Color a, Color b, float t)
        {
            t = Math.Clamp(t, 0.0f, 1.0f);
            return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
        }
    }

    public static class ColorUtility
    {
        /// <summary>
        /// RRGGBB in upper-case hex; each channel is clamped to 0..1, then scaled to 255 and rounded.
        /// </summary>
        public static string ToHtmlStringRGB(Color color)
        {
            return Channel(color.r) + Channel(color.g) + Channel(color.b);
        }

        private static string Channel(float fValue)
        {
            return ((int)Math.Round(Math.Clamp(fValue, 0.0f, 1.0f) * 255.0f)).ToString("X2");
        }
    }
}
