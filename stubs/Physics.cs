// A stand-in for Unity's vectors and physics, with only what the game's scripts and the player
// call: each body is a point that keeps a heading; the scene's first Terrain is ground at height 0.
using System;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine;

public struct Vector3
{
    public float x, y, z;

    public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);

    public static Vector3 zero => new Vector3(0f, 0f, 0f);
    public static Vector3 down => new Vector3(0f, -1f, 0f);
    public float magnitude => MathF.Sqrt(Dot(this, this));
    public Vector3 normalized => magnitude > 1e-5f ? this / magnitude : zero;

    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a) => a * -1f;
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    public static Vector3 operator /(Vector3 a, float d) => a * (1f / d);

    static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;

    public static Vector3 Cross(Vector3 a, Vector3 b) =>
        new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);

    public static float SignedAngle(Vector3 from, Vector3 to, Vector3 axis)
    {
        float lengths = from.magnitude * to.magnitude;
        if (lengths < 1e-15f)
            return 0f;
        float angle = MathF.Acos(Mathf.Clamp(Dot(from, to) / lengths, -1f, 1f)) * 180f / MathF.PI;
        return Dot(axis, Cross(from, to)) < 0f ? -angle : angle;
    }
}

public static class Mathf
{
    public static float Min(float a, float b) => a < b ? a : b;
    public static float Max(float a, float b) => a > b ? a : b;
    public static float Clamp(float value, float min, float max) => Min(Max(value, min), max);
    public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp(t, 0f, 1f);
}

public class Rigidbody : Component
{
    public float mass = 1f, drag, angularDrag = 0.05f, maxAngularVelocity = 7f;
    public Vector3 velocity, angularVelocity;
    internal Vector3 force, torque;
    internal bool onGround;

    public void AddForce(Vector3 force, ForceMode mode) => this.force += force;
    public void AddTorque(Vector3 torque, ForceMode mode) => this.torque += torque;
}

public static class Physics
{
    static T[] InScene<T>() =>
        SceneManager.GetActiveScene().GetRootGameObjects().SelectMany(g => g.transform.GetComponentsInChildren<T>()).ToArray();

    /// <summary>
    /// Any ray that reaches height 0 hits while the scene holds a Terrain and mask bit 1 is set;
    /// Unity tests the ray against real colliders.
    /// </summary>
    public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask) =>
        InScene<Terrain>().Any() && (layerMask & 1) != 0 && Mathf.Min(origin.y, (origin + direction.normalized * maxDistance).y) <= 0f;

    public static void Simulate(float step)
    {
        Terrain ground = InScene<Terrain>().FirstOrDefault();
        foreach (Rigidbody body in InScene<Rigidbody>())
        {
            Transform t = body.transform;
            // Unlike Unity, drag is ignored here, and the torque below is divided by mass instead
            // of going through an inertia tensor.
            body.velocity += (body.force / body.mass + new Vector3(0f, -9.81f, 0f)) * step;
            body.angularVelocity += body.torque / body.mass * step;
            body.angularVelocity *= 1f - body.angularDrag * step;
            if (body.angularVelocity.magnitude > body.maxAngularVelocity)
                body.angularVelocity = body.angularVelocity.normalized * body.maxAngularVelocity;
            body.force = body.torque = Vector3.zero;

            Vector3 forward = (t.forward + Vector3.Cross(body.angularVelocity, t.forward) * step).normalized;
            Vector3 up = t.up + Vector3.Cross(body.angularVelocity, t.up) * step;
            t.forward = forward;
            t.up = Vector3.Cross(forward, Vector3.Cross(up, forward)).normalized;
            t.position += body.velocity * step;

            bool touching = ground != null && t.position.y <= 0f;
            if (touching)
            {
                t.position.y = 0f;
                body.velocity.y = Mathf.Max(body.velocity.y, 0f);
                if (!body.onGround)
                    body.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = ground.gameObject });
            }
            body.onGround = touching;
        }
    }
}
