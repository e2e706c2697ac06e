// Stand-in for the engine (UnityEngine): the math types the scripts use, handed on to
// System.Numerics.
using System;

namespace UnityEngine
{
    public static class Mathf
    {
        public static int FloorToInt(float f)
        {
            return (int)MathF.Floor(f);
        }

        public static float Clamp01(float value)
        {
            return Math.Clamp(value, 0f, 1f);
        }
    }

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
    }

    public struct Quaternion
    {
        public float x;
        public float y;
        public float z;
        public float w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        internal Quaternion(System.Numerics.Quaternion q) : this(q.X, q.Y, q.Z, q.W)
        {
        }

        System.Numerics.Quaternion Numerics { get { return new System.Numerics.Quaternion(x, y, z, w); } }

        /// <summary>Turns z degrees about z, then x about x, then y about y.</summary>
        public static Quaternion Euler(float x, float y, float z)
        {
            const float radians = MathF.PI / 180;
            return new Quaternion(System.Numerics.Quaternion.CreateFromYawPitchRoll(y * radians, x * radians, z * radians));
        }

        public static Quaternion RotateTowards(Quaternion from, Quaternion to, float maxDegreesDelta)
        {
            float dot = MathF.Abs(System.Numerics.Quaternion.Dot(from.Numerics, to.Numerics));
            float angle = dot >= 1 ? 0 : 2 * MathF.Acos(dot) * 180 / MathF.PI;
            if (angle == 0)
            {
                return to;
            }
            return new Quaternion(System.Numerics.Quaternion.Slerp(from.Numerics, to.Numerics, MathF.Min(1, maxDegreesDelta / angle)));
        }
    }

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
    }

    /// <summary>Where a texture would be drawn; nothing is drawn, so nothing is kept.</summary>
    public struct Rect
    {
        /// <summary>
        /// This stub drops all four arguments, unlike Unity's Rect, which keeps its position and
        /// size.
        /// </summary>
        public Rect(float x, float y, float width, float height)
        {
        }
    }
}
