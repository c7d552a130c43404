// Stand-in for the Unity engine: vectors, colours, bounds and the math and random functions that
// the game calls.
using System;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero => new Vector2(0f, 0f);
        public static Vector2 right => new Vector2(1f, 0f);

        public static Vector2 operator *(Vector2 v, float d) => new Vector2(v.x * d, v.y * d);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0f);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 left => new Vector3(-1f, 0f, 0f);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 v, float d) => new Vector3(v.x * d, v.y * d, v.z * d);
    }

    public struct Quaternion
    {
        public static Quaternion identity => new Quaternion();
    }

    public struct Bounds
    {
        public Vector3 min, max;

        public Bounds(Vector3 center, Vector3 size)
        {
            min = center - size * 0.5f;
            max = center + size * 0.5f;
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1f)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color red => new Color(1f, 0f, 0f);
        public static Color black => new Color(0f, 0f, 0f);
        public static Color white => new Color(1f, 1f, 1f);

        public static Color Lerp(Color from, Color to, float t)
        {
            t = Mathf.Clamp01(t);
            return new Color(from.r + (to.r - from.r) * t, from.g + (to.g - from.g) * t, from.b + (to.b - from.b) * t, from.a + (to.a - from.a) * t);
        }

        public static void RGBToHSV(Color color, out float H, out float S, out float V)
        {
            float max = Math.Max(color.r, Math.Max(color.g, color.b));
            float delta = max - Math.Min(color.r, Math.Min(color.g, color.b));
            V = max;
            S = max > 0f ? delta / max : 0f;
            if (delta <= 0f) H = 0f;
            else if (max == color.r) H = Mathf.Repeat((color.g - color.b) / delta, 6f) / 6f;
            else if (max == color.g) H = ((color.b - color.r) / delta + 2f) / 6f;
            else H = ((color.r - color.g) / delta + 4f) / 6f;
        }

        /// <summary>The result is opaque.</summary>
        public static Color HSVToRGB(float H, float S, float V)
        {
            float sector = Mathf.Repeat(H, 1f) * 6f;
            float c = V * S, x = c * (1f - Math.Abs(sector % 2f - 1f)), m = V - c;
            switch ((int)sector)
            {
                case 0: return new Color(c + m, x + m, m);
                case 1: return new Color(x + m, c + m, m);
                case 2: return new Color(m, c + m, x + m);
                case 3: return new Color(m, x + m, c + m);
                case 4: return new Color(x + m, m, c + m);
                default: return new Color(c + m, m, x + m);
            }
        }
    }

    public static class Mathf
    {
        /// <summary>
        /// Abs takes only a float here, and Max, Min and Clamp take only integers, while Unity also
        /// offers the other overloads.
        /// </summary>
        public static float Abs(float f) => Math.Abs(f);
        public static int Max(int a, int b) => Math.Max(a, b);
        public static int Min(int a, int b) => Math.Min(a, b);
        /// <summary>
        /// System.Math.Clamp throws when min exceeds max. Unity's Mathf.Clamp does not throw and
        /// only compares against both bounds.
        /// </summary>
        public static int Clamp(int value, int min, int max) => Math.Clamp(value, min, max);
        public static float Clamp01(float value) => Math.Clamp(value, 0f, 1f);
        public static int FloorToInt(float f) => (int)Math.Floor(f);
        public static int RoundToInt(float f) => (int)Math.Round(f, MidpointRounding.ToEven);
        public static float Sign(float f) => f >= 0f ? 1f : -1f;
        public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);
        public static float Repeat(float t, float length) => Math.Clamp(t - (float)Math.Floor(t / length) * length, 0f, length);
    }

    public static class Random
    {
        static readonly System.Random generator = new System.Random();

        /// <summary>Both ends can come out.</summary>
        public static float Range(float minInclusive, float maxInclusive) => minInclusive + (float)generator.NextDouble() * (maxInclusive - minInclusive);

        /// <summary>The upper end never comes out.</summary>
        public static int Range(int minInclusive, int maxExclusive) => generator.Next(minInclusive, maxExclusive);
    }
}
