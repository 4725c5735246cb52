// Stand-in for Unity's engine, not Unity itself: the value types, enums and attributes that the
// game's scripts use.
using System;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 up => new Vector3(0, 1, 0);

        public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
    }

    /// <summary>Holds the Euler angles it was made from; the scripts only copy rotations.</summary>
    public struct Quaternion
    {
        internal readonly Vector3 euler;

        internal Quaternion(Vector3 euler)
        {
            this.euler = euler;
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

        public static Color black => new Color(0, 0, 0);

        public override string ToString() => $"RGBA({r:0.##}, {g:0.##}, {b:0.##}, {a:0.##})";
    }

    /// <summary>A place on the screen; nothing is drawn here, so it holds nothing.</summary>
    public struct Rect
    {
        public Rect(float x, float y, float width, float height)
        {
        }
    }

    public enum KeyCode
    {
        None = 0,
        Escape = 27
    }

    public enum FullScreenMovieControlMode
    {
        CancelOnInput
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }
}
