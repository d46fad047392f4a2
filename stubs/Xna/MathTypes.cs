// Stand-in for the XNA Framework 1.0 math types. The arithmetic is real and is handed on to
// System.Numerics, which uses the same row-vector, right-handed conventions as XNA.
using System;
using Num = System.Numerics;

namespace Microsoft.Xna.Framework
{
    /// <summary>A two-component vector.</summary>
    [Serializable]
    public struct Vector2 : IEquatable<Vector2>
    {
        public float X, Y;

        public Vector2(float x, float y) { X = x; Y = y; }

        public static Vector2 Zero { get { return new Vector2(0, 0); } }

        internal Num.Vector2 N { get { return new Num.Vector2(X, Y); } }
        internal static Vector2 From(Num.Vector2 v) { return new Vector2(v.X, v.Y); }

        public static Vector2 operator +(Vector2 a, Vector2 b) { return From(a.N + b.N); }
        public static Vector2 operator -(Vector2 a, Vector2 b) { return From(a.N - b.N); }
        public static bool operator ==(Vector2 a, Vector2 b) { return a.X == b.X && a.Y == b.Y; }
        public static bool operator !=(Vector2 a, Vector2 b) { return !(a == b); }

        public bool Equals(Vector2 other) { return this == other; }
        public override string ToString() { return "{X:" + X + " Y:" + Y + "}"; }
    }

    /// <summary>A three-component vector.</summary>
    [Serializable]
    public struct Vector3
    {
        /// <summary>
        /// Vector3 does not override ToString in this stub, so ToString gives the type name
        /// "Microsoft.Xna.Framework.Vector3", unlike XNA, whose Vector3 gives text such as "{X:1
        /// Y:2 Z:3}".
        /// </summary>
        public float X, Y, Z;

        public Vector3(float x, float y, float z) { X = x; Y = y; Z = z; }

        public static Vector3 Zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 One { get { return new Vector3(1, 1, 1); } }
        public static Vector3 UnitX { get { return new Vector3(1, 0, 0); } }
        public static Vector3 UnitY { get { return new Vector3(0, 1, 0); } }
        public static Vector3 UnitZ { get { return new Vector3(0, 0, 1); } }
        public static Vector3 Up { get { return new Vector3(0, 1, 0); } }
        public static Vector3 Right { get { return new Vector3(1, 0, 0); } }
        public static Vector3 Backward { get { return new Vector3(0, 0, 1); } }

        internal Num.Vector3 N { get { return new Num.Vector3(X, Y, Z); } }
        internal static Vector3 From(Num.Vector3 v) { return new Vector3(v.X, v.Y, v.Z); }

        public void Normalize() { this = From(Num.Vector3.Normalize(N)); }
        public static float Distance(Vector3 a, Vector3 b) { return Num.Vector3.Distance(a.N, b.N); }
        public static void Cross(ref Vector3 a, ref Vector3 b, out Vector3 result) { result = From(Num.Vector3.Cross(a.N, b.N)); }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return From(a.N + b.N); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return From(a.N - b.N); }
        public static Vector3 operator -(Vector3 a) { return From(-a.N); }
        public static Vector3 operator *(Vector3 a, Vector3 b) { return From(a.N * b.N); }
        public static Vector3 operator *(Vector3 a, float s) { return From(a.N * s); }
    }

    /// <summary>A rotation quaternion.</summary>
    [Serializable]
    public struct Quaternion
    {
        public float X, Y, Z, W;

        public Quaternion(float x, float y, float z, float w) { X = x; Y = y; Z = z; W = w; }

        public static Quaternion CreateFromAxisAngle(Vector3 axis, float angle)
        {
            Num.Quaternion q = Num.Quaternion.CreateFromAxisAngle(axis.N, angle);
            return new Quaternion(q.X, q.Y, q.Z, q.W);
        }
    }

    /// <summary>A 4x4 matrix in XNA's row-vector layout.</summary>
    [Serializable]
    public struct Matrix
    {
        public float M11, M12, M13, M14, M21, M22, M23, M24, M31, M32, M33, M34, M41, M42, M43, M44;

        internal Num.Matrix4x4 N
        {
            get { return new Num.Matrix4x4(M11, M12, M13, M14, M21, M22, M23, M24, M31, M32, M33, M34, M41, M42, M43, M44); }
        }

        internal static Matrix From(Num.Matrix4x4 m)
        {
            Matrix r;
            r.M11 = m.M11; r.M12 = m.M12; r.M13 = m.M13; r.M14 = m.M14;
            r.M21 = m.M21; r.M22 = m.M22; r.M23 = m.M23; r.M24 = m.M24;
            r.M31 = m.M31; r.M32 = m.M32; r.M33 = m.M33; r.M34 = m.M34;
            r.M41 = m.M41; r.M42 = m.M42; r.M43 = m.M43; r.M44 = m.M44;
            return r;
        }

        public static Matrix Identity { get { return From(Num.Matrix4x4.Identity); } }

        public static Matrix CreateTranslation(Vector3 position) { return From(Num.Matrix4x4.CreateTranslation(position.N)); }
        public static Matrix CreateTranslation(float x, float y, float z) { return From(Num.Matrix4x4.CreateTranslation(x, y, z)); }
        public static Matrix CreateScale(float x, float y, float z) { return From(Num.Matrix4x4.CreateScale(x, y, z)); }
        public static Matrix CreateLookAt(Vector3 cameraPosition, Vector3 cameraTarget, Vector3 cameraUpVector)
        {
            return From(Num.Matrix4x4.CreateLookAt(cameraPosition.N, cameraTarget.N, cameraUpVector.N));
        }
        public static Matrix CreatePerspectiveFieldOfView(float fieldOfView, float aspectRatio, float nearPlaneDistance, float farPlaneDistance)
        {
            return From(Num.Matrix4x4.CreatePerspectiveFieldOfView(fieldOfView, aspectRatio, nearPlaneDistance, farPlaneDistance));
        }
        public static Matrix CreateOrthographicOffCenter(float left, float right, float bottom, float top, float zNearPlane, float zFarPlane)
        {
            return From(Num.Matrix4x4.CreateOrthographicOffCenter(left, right, bottom, top, zNearPlane, zFarPlane));
        }

        public static Matrix operator *(Matrix a, Matrix b) { return From(a.N * b.N); }
    }

    /// <summary>Common math helpers.</summary>
    public static class MathHelper
    {
        public static float ToRadians(float degrees) { return (float)(degrees * Math.PI / 180.0); }
    }

    /// <summary>An integer point.</summary>
    [Serializable]
    public struct Point
    {
        /// <summary>
        /// Point does not override ToString here, so it gives the type name
        /// "Microsoft.Xna.Framework.Point", unlike XNA, whose Point gives text such as "{X:1 Y:2}".
        /// </summary>
        public int X, Y;
    }

    /// <summary>An integer rectangle.</summary>
    [Serializable]
    public struct Rectangle : IEquatable<Rectangle>
    {
        public int X, Y, Width, Height;

        public Rectangle(int x, int y, int width, int height) { X = x; Y = y; Width = width; Height = height; }

        public static Rectangle Empty { get { return new Rectangle(); } }
        public int Left { get { return X; } }
        public int Right { get { return X + Width; } }
        public int Top { get { return Y; } }
        public int Bottom { get { return Y + Height; } }

        /// <summary>Grows the rectangle by the amounts on each side (shrinks it for negative amounts).</summary>
        public void Inflate(int horizontalAmount, int verticalAmount)
        {
            X -= horizontalAmount;
            Y -= verticalAmount;
            Width += horizontalAmount * 2;
            Height += verticalAmount * 2;
        }

        public static bool operator ==(Rectangle a, Rectangle b) { return a.X == b.X && a.Y == b.Y && a.Width == b.Width && a.Height == b.Height; }
        public static bool operator !=(Rectangle a, Rectangle b) { return !(a == b); }
        public bool Equals(Rectangle other) { return this == other; }
        public override string ToString() { return "{X:" + X + " Y:" + Y + " Width:" + Width + " Height:" + Height + "}"; }
    }
}
