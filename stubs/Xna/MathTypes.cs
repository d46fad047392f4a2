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
        public Vector2(float value) { X = value; Y = value; }

        public static Vector2 Zero { get { return new Vector2(0, 0); } }
        public static Vector2 One { get { return new Vector2(1, 1); } }
        public static Vector2 UnitX { get { return new Vector2(1, 0); } }
        public static Vector2 UnitY { get { return new Vector2(0, 1); } }

        internal Num.Vector2 N { get { return new Num.Vector2(X, Y); } }
        internal static Vector2 From(Num.Vector2 v) { return new Vector2(v.X, v.Y); }

        public float Length() { return N.Length(); }
        public float LengthSquared() { return N.LengthSquared(); }
        public void Normalize() { this = From(Num.Vector2.Normalize(N)); }
        public static Vector2 Normalize(Vector2 v) { return From(Num.Vector2.Normalize(v.N)); }
        public static float Distance(Vector2 a, Vector2 b) { return Num.Vector2.Distance(a.N, b.N); }
        public static float Dot(Vector2 a, Vector2 b) { return Num.Vector2.Dot(a.N, b.N); }

        public static Vector2 operator +(Vector2 a, Vector2 b) { return From(a.N + b.N); }
        public static Vector2 operator -(Vector2 a, Vector2 b) { return From(a.N - b.N); }
        public static Vector2 operator -(Vector2 a) { return From(-a.N); }
        public static Vector2 operator *(Vector2 a, Vector2 b) { return From(a.N * b.N); }
        public static Vector2 operator *(Vector2 a, float s) { return From(a.N * s); }
        public static Vector2 operator *(float s, Vector2 a) { return From(a.N * s); }
        public static Vector2 operator /(Vector2 a, float s) { return From(a.N / s); }
        public static bool operator ==(Vector2 a, Vector2 b) { return a.X == b.X && a.Y == b.Y; }
        public static bool operator !=(Vector2 a, Vector2 b) { return !(a == b); }

        public bool Equals(Vector2 other) { return this == other; }
        public override bool Equals(object obj) { return obj is Vector2 && this == (Vector2)obj; }
        public override int GetHashCode() { return N.GetHashCode(); }
        public override string ToString() { return "{X:" + X + " Y:" + Y + "}"; }
    }

    /// <summary>A three-component vector.</summary>
    [Serializable]
    public struct Vector3 : IEquatable<Vector3>
    {
        public float X, Y, Z;

        public Vector3(float x, float y, float z) { X = x; Y = y; Z = z; }
        public Vector3(float value) { X = value; Y = value; Z = value; }
        public Vector3(Vector2 value, float z) { X = value.X; Y = value.Y; Z = z; }

        public static Vector3 Zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 One { get { return new Vector3(1, 1, 1); } }
        public static Vector3 UnitX { get { return new Vector3(1, 0, 0); } }
        public static Vector3 UnitY { get { return new Vector3(0, 1, 0); } }
        public static Vector3 UnitZ { get { return new Vector3(0, 0, 1); } }
        public static Vector3 Up { get { return new Vector3(0, 1, 0); } }
        public static Vector3 Down { get { return new Vector3(0, -1, 0); } }
        public static Vector3 Right { get { return new Vector3(1, 0, 0); } }
        public static Vector3 Left { get { return new Vector3(-1, 0, 0); } }
        public static Vector3 Forward { get { return new Vector3(0, 0, -1); } }
        public static Vector3 Backward { get { return new Vector3(0, 0, 1); } }

        internal Num.Vector3 N { get { return new Num.Vector3(X, Y, Z); } }
        internal static Vector3 From(Num.Vector3 v) { return new Vector3(v.X, v.Y, v.Z); }

        public float Length() { return N.Length(); }
        public float LengthSquared() { return N.LengthSquared(); }
        public void Normalize() { this = From(Num.Vector3.Normalize(N)); }
        public static Vector3 Normalize(Vector3 v) { return From(Num.Vector3.Normalize(v.N)); }
        public static float Distance(Vector3 a, Vector3 b) { return Num.Vector3.Distance(a.N, b.N); }
        public static float Dot(Vector3 a, Vector3 b) { return Num.Vector3.Dot(a.N, b.N); }
        public static Vector3 Cross(Vector3 a, Vector3 b) { return From(Num.Vector3.Cross(a.N, b.N)); }
        public static void Cross(ref Vector3 a, ref Vector3 b, out Vector3 result) { result = From(Num.Vector3.Cross(a.N, b.N)); }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return From(a.N + b.N); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return From(a.N - b.N); }
        public static Vector3 operator -(Vector3 a) { return From(-a.N); }
        public static Vector3 operator *(Vector3 a, Vector3 b) { return From(a.N * b.N); }
        public static Vector3 operator *(Vector3 a, float s) { return From(a.N * s); }
        public static Vector3 operator *(float s, Vector3 a) { return From(a.N * s); }
        public static Vector3 operator /(Vector3 a, float s) { return From(a.N / s); }
        public static bool operator ==(Vector3 a, Vector3 b) { return a.X == b.X && a.Y == b.Y && a.Z == b.Z; }
        public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }

        public bool Equals(Vector3 other) { return this == other; }
        public override bool Equals(object obj) { return obj is Vector3 && this == (Vector3)obj; }
        public override int GetHashCode() { return N.GetHashCode(); }
        public override string ToString() { return "{X:" + X + " Y:" + Y + " Z:" + Z + "}"; }
    }

    /// <summary>A rotation quaternion.</summary>
    [Serializable]
    public struct Quaternion
    {
        public float X, Y, Z, W;

        public Quaternion(float x, float y, float z, float w) { X = x; Y = y; Z = z; W = w; }

        public static Quaternion Identity { get { return new Quaternion(0, 0, 0, 1); } }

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
        public static Matrix CreateScale(float scale) { return From(Num.Matrix4x4.CreateScale(scale)); }
        public static Matrix CreateScale(Vector3 scales) { return From(Num.Matrix4x4.CreateScale(scales.N)); }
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

        public override string ToString()
        {
            return "{" + M11 + " " + M12 + " " + M13 + " " + M14 + " | " + M21 + " " + M22 + " " + M23 + " " + M24 + " | "
                + M31 + " " + M32 + " " + M33 + " " + M34 + " | " + M41 + " " + M42 + " " + M43 + " " + M44 + "}";
        }
    }

    /// <summary>Common math helpers.</summary>
    public static class MathHelper
    {
        public const float Pi = (float)Math.PI;
        public const float PiOver2 = (float)(Math.PI / 2.0);
        public const float TwoPi = (float)(Math.PI * 2.0);

        public static float ToRadians(float degrees) { return (float)(degrees * Math.PI / 180.0); }
        public static float ToDegrees(float radians) { return (float)(radians * 180.0 / Math.PI); }
    }

    /// <summary>An integer point.</summary>
    [Serializable]
    public struct Point
    {
        public int X, Y;

        public Point(int x, int y) { X = x; Y = y; }

        public static Point Zero { get { return new Point(0, 0); } }
        public override string ToString() { return "{X:" + X + " Y:" + Y + "}"; }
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
        public Point Location { get { return new Point(X, Y); } set { X = value.X; Y = value.Y; } }

        /// <summary>Grows the rectangle by the amounts on each side (shrinks it for negative amounts).</summary>
        public void Inflate(int horizontalAmount, int verticalAmount)
        {
            X -= horizontalAmount;
            Y -= verticalAmount;
            Width += horizontalAmount * 2;
            Height += verticalAmount * 2;
        }

        public bool Contains(int x, int y) { return x >= X && x < X + Width && y >= Y && y < Y + Height; }
        public bool Contains(Point p) { return Contains(p.X, p.Y); }

        public static bool operator ==(Rectangle a, Rectangle b) { return a.X == b.X && a.Y == b.Y && a.Width == b.Width && a.Height == b.Height; }
        public static bool operator !=(Rectangle a, Rectangle b) { return !(a == b); }
        public bool Equals(Rectangle other) { return this == other; }
        public override bool Equals(object obj) { return obj is Rectangle && this == (Rectangle)obj; }
        public override int GetHashCode() { return HashCode.Combine(X, Y, Width, Height); }
        public override string ToString() { return "{X:" + X + " Y:" + Y + " Width:" + Width + " Height:" + Height + "}"; }
    }
}
