// Stands in for the Unity engine: cameras, rays, sphere colliders and rigidbodies.
using System;
using N = System.Numerics;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool isTrigger;
    }

    // Centred on its object
    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1;
        public bool freezeRotation;

        public void AddForce(Vector3 force) => velocity += force * (Time.deltaTime / mass);
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = new Vector3(N.Vector3.Normalize(direction.n));
        }
    }

    public struct RaycastHit
    {
        public Transform transform;
    }

    public static class Physics
    {
        // The nearest collider the ray enters; triggers and colliders that hold the ray's start are passed through
        public static bool Raycast(Ray ray, out RaycastHit hit)
        {
            hit = default;
            float nearest = float.MaxValue;
            foreach (GameObject o in Host.objects)
            {
                SphereCollider s = o.GetComponent<SphereCollider>();
                if (s == null || s.isTrigger || !o.activeSelf)
                {
                    continue;
                }
                N.Vector3 toStart = (ray.origin - s.transform.position).n;
                float b = N.Vector3.Dot(toStart, ray.direction.n);
                float c = toStart.LengthSquared() - s.radius * s.radius;
                // NaN when the ray misses, so no comparison holds
                float t = -b - MathF.Sqrt(b * b - c);
                if (c > 0 && t > 0 && t < nearest)
                {
                    nearest = t;
                    hit.transform = s.transform;
                }
            }
            return hit.transform != null;
        }
    }

    // A perspective camera looking along its forward axis; pixels count from the bottom left
    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
        public int pixelWidth, pixelHeight;

        float tanY => MathF.Tan(fieldOfView * MathF.PI / 360);
        float tanX => tanY * pixelWidth / pixelHeight;

        public Ray ScreenPointToRay(Vector3 pixel) => new Ray(transform.position, transform.rotation *
            new Vector3((2 * pixel.x / pixelWidth - 1) * tanX, (2 * pixel.y / pixelHeight - 1) * tanY, 1));

        // z is the point's depth in front of the camera
        public Vector3 WorldToScreenPoint(Vector3 point)
        {
            Vector3 p = Quaternion.Inverse(transform.rotation) * (point - transform.position);
            return new Vector3((p.x / p.z / tanX + 1) * pixelWidth / 2, (p.y / p.z / tanY + 1) * pixelHeight / 2, p.z);
        }
    }
}
