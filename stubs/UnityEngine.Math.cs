// Stand-in for the Unity engine's math and physics: the vectors, rotations and ray casts that src/
// uses, with the engine's meaning; System.Numerics does the arithmetic.
using System;
using System.Linq;
using SN = System.Numerics;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y) { this.x = x; this.y = y; }

        public float magnitude => MathF.Sqrt(x * x + y * y);

        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
        public static Vector2 operator /(Vector2 a, float d) => new Vector2(a.x / d, a.y / d);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }

        internal SN.Vector3 N => new SN.Vector3(x, y, z);
        internal static Vector3 From(SN.Vector3 v) => new Vector3(v.X, v.Y, v.Z);

        public static Vector3 operator +(Vector3 a, Vector3 b) => From(a.N + b.N);
        public static Vector3 operator -(Vector3 a, Vector3 b) => From(a.N - b.N);

        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        Quaternion(SN.Quaternion q) { x = q.X; y = q.Y; z = q.Z; w = q.W; }

        SN.Quaternion N => new SN.Quaternion(x, y, z, w);

        public static Quaternion identity => new Quaternion(SN.Quaternion.Identity);

        /// <summary>Degrees, turned about z, then x, then y.</summary>
        public static Quaternion Euler(float x, float y, float z) =>
            new Quaternion(SN.Quaternion.CreateFromYawPitchRoll(y * Mathf.Deg2Rad, x * Mathf.Deg2Rad, z * Mathf.Deg2Rad));

        public static Quaternion Euler(Vector3 euler) => Euler(euler.x, euler.y, euler.z);

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(a.N * b.N);
        public static Vector3 operator *(Quaternion q, Vector3 v) => Vector3.From(SN.Vector3.Transform(v.N, q.N));
    }

    public static class Mathf
    {
        public const float Deg2Rad = MathF.PI / 180;

        public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
        public static float Clamp01(float value) => Clamp(value, 0, 1);
        public static float Asin(float f) => MathF.Asin(f);
        public static int Min(int a, int b) => Math.Min(a, b);
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = Vector3.From(SN.Vector3.Normalize(direction.N));
        }
    }

    /// <summary>
    /// Holds only the collider, unlike Unity's RaycastHit, which also gives the point, normal and
    /// distance of the hit.
    /// </summary>
    public struct RaycastHit
    {
        public Collider collider;
    }

    public static class Physics
    {
        /// <summary>The nearest enabled BoxCollider of an active object that the ray crosses within maxDistance.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            float nearest = maxDistance;
            var perUnit = SN.Vector3.One / ray.direction.N;
            // Only enabled BoxColliders count here, and the box ignores rotation. Unity casts
            // against every collider type, oriented with its object. A ray that starts inside a
            // box hits it at distance 0 here, while Unity does not report a collider that the ray
            // starts inside.
            foreach (var box in Engine.Objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<BoxCollider>()))
            {
                if (!box || !box.enabled) continue;
                var low = (box.transform.position.N - box.size.N / 2 - ray.origin.N) * perUnit;
                var high = (box.transform.position.N + box.size.N / 2 - ray.origin.N) * perUnit;
                var enter = SN.Vector3.Min(low, high);
                var exit = SN.Vector3.Max(low, high);
                float from = Math.Max(0, Math.Max(enter.X, Math.Max(enter.Y, enter.Z)));
                float to = Math.Min(exit.X, Math.Min(exit.Y, exit.Z));
                if (from <= to && from <= nearest)
                {
                    nearest = from;
                    hitInfo.collider = box;
                }
            }
            return hitInfo.collider != null;
        }
    }
}
