// Stand-in for the Unity engine's math types: only what the game's scripts call.
using Numerics = System.Numerics;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        internal Vector3(Numerics.Vector3 vector) : this(vector.X, vector.Y, vector.Z)
        {
        }

        public static Vector3 zero => new Vector3(0f, 0f, 0f);
        public static Vector3 one => new Vector3(1f, 1f, 1f);
        public static Vector3 up => new Vector3(0f, 1f, 0f);
        public static Vector3 right => new Vector3(1f, 0f, 0f);
        public static Vector3 left => new Vector3(-1f, 0f, 0f);
        public static Vector3 forward => new Vector3(0f, 0f, 1f);
        public static Vector3 back => new Vector3(0f, 0f, -1f);
        public float magnitude => ToNumerics().Length();

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.ToNumerics() + b.ToNumerics());
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.ToNumerics() - b.ToNumerics());
        public static Vector3 operator *(Vector3 v, float f) => new Vector3(v.ToNumerics() * f);
        public static Vector3 operator *(float f, Vector3 v) => v * f;
        internal static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.ToNumerics() * b.ToNumerics());
        internal static Vector3 Divide(Vector3 a, Vector3 b) => new Vector3(a.ToNumerics() / b.ToNumerics());
        internal Numerics.Vector3 ToNumerics() => new Numerics.Vector3(x, y, z);
        public override string ToString() => System.FormattableString.Invariant($"({x:0.##}, {y:0.##}, {z:0.##})");
    }

    public struct Quaternion
    {
        internal Numerics.Quaternion value;

        internal Quaternion(Numerics.Quaternion value)
        {
            this.value = value;
        }

        public static Quaternion identity => new Quaternion(Numerics.Quaternion.Identity);

        // Turns about z, then x, then y, in degrees.
        public static Quaternion Euler(float x, float y, float z) => AngleAxis(y, Vector3.up) * AngleAxis(x, Vector3.right) * AngleAxis(z, Vector3.forward);

        internal static Quaternion AngleAxis(float degrees, Vector3 axis)
        {
            Numerics.Vector3 unit = Numerics.Vector3.Normalize(axis.ToNumerics());
            return new Quaternion(Numerics.Quaternion.CreateFromAxisAngle(unit, degrees * (float)System.Math.PI / 180f));
        }

        internal Quaternion Inverse() => new Quaternion(Numerics.Quaternion.Inverse(value));
        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(a.value * b.value);
        public static Vector3 operator *(Quaternion q, Vector3 v) => new Vector3(Numerics.Vector3.Transform(v.ToNumerics(), q.value));
    }

    /// <summary>
    /// Holds no alpha, unlike Unity's Color, so colors compare and print by red, green and blue
    /// only.
    /// </summary>
    public struct Color
    {
        public float r;
        public float g;
        public float b;

        public Color(float r, float g, float b)
        {
            this.r = r;
            this.g = g;
            this.b = b;
        }

        public static Color white => new Color(1f, 1f, 1f);
        public static Color yellow => new Color(1f, 1f, 0f);
        public static Color cyan => new Color(0f, 1f, 1f);
        public static Color magenta => new Color(1f, 0f, 1f);
        public static Color red => new Color(1f, 0f, 0f);
        public override string ToString() => new Vector3(r, g, b).ToString();

        public static Color Lerp(Color a, Color b, float t)
        {
            t = System.Math.Clamp(t, 0f, 1f);
            return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t);
        }
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        public static float value => (float)random.NextDouble();
        public static float Range(float min, float max) => min + (max - min) * value;
        public static int Range(int min, int max) => random.Next(min, max);
    }
}
