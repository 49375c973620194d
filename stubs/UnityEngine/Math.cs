// Stand-in for the Unity engine: vectors, rotations, colours, maths and random numbers.
using System;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y) { this.x = x; this.y = y; }

        public static Vector2 zero => new Vector2(0, 0);
        public static Vector2 one => new Vector2(1, 1);

        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public override string ToString() => $"({x:F2}, {y:F2})";
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 forward => new Vector3(0, 0, 1);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            t = Mathf.Clamp01(t);
            return a + (b - a) * t;
        }

        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    // Rotations as unit quaternions; Euler angles in degrees, applied Z, then X, then Y.
    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
            a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

        static Quaternion Axis(float degrees, float ax, float ay, float az)
        {
            float half = degrees * Mathf.Deg2Rad / 2, s = (float)Math.Sin(half);
            return new Quaternion(ax * s, ay * s, az * s, (float)Math.Cos(half));
        }

        public static Quaternion Euler(float x, float y, float z) => Axis(y, 0, 1, 0) * Axis(x, 1, 0, 0) * Axis(z, 0, 0, 1);
        public static Quaternion Euler(Vector3 euler) => Euler(euler.x, euler.y, euler.z);

        public static float Angle(Quaternion a, Quaternion b)
        {
            float dot = Math.Abs(a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w);
            return dot >= 1 ? 0 : (float)Math.Acos(dot) * 2 * Mathf.Rad2Deg;
        }

        public Vector3 eulerAngles => new Vector3(
            Wrap((float)Math.Asin(Mathf.Clamp(2 * (w * x - y * z), -1, 1))),
            Wrap((float)Math.Atan2(2 * (w * y + x * z), 1 - 2 * (x * x + y * y))),
            Wrap((float)Math.Atan2(2 * (w * z + x * y), 1 - 2 * (x * x + z * z))));

        static float Wrap(float radians) => (radians * Mathf.Rad2Deg + 360) % 360;
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }

        public static Color white => new Color(1, 1, 1);
        public override string ToString() => $"RGBA({r:F3}, {g:F3}, {b:F3}, {a:F3})";
    }

    public struct Ray
    {
        public Vector3 origin { get; }
        public Vector3 direction { get; }

        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }

        public Vector3 GetPoint(float distance) => origin + direction * distance;
    }

    public static class Mathf
    {
        public const float Infinity = float.PositiveInfinity;
        public const float Deg2Rad = (float)(Math.PI / 180);
        public const float Rad2Deg = (float)(180 / Math.PI);

        public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
        public static float Clamp01(float value) => Clamp(value, 0, 1);
        public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);
        public static int CeilToInt(float f) => (int)Math.Ceiling(f);
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        /// <summary>
        /// This seeds System.Random, so a given seed yields other numbers than it would in Unity.
        /// </summary>
        public static void InitState(int seed) => random = new System.Random(seed);
        public static int Range(int min, int max) => max <= min ? min : random.Next(min, max);
        /// <summary>
        /// NextDouble stays below one, so this never returns max, which Unity's float Range can
        /// return.
        /// </summary>
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
    }
}
