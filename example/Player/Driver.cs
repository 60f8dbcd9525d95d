using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Player
{
    /// <summary>
    /// The host's stand-in for the engine's wheel model: each frame it moves every car (a body
    /// with wheel colliders that is not kinematic) from the values its script set on the wheels.
    /// The speed follows the wheels' motor and brake torque; a computer car goes on along the
    /// track's waypoints (the LapLine's children) in its own lane; the player's car goes on along
    /// them while the host drives it (the drive command), its steering moving it across the lanes,
    /// and otherwise goes where its front wheels steer it.
    /// </summary>
    public static class Driver
    {
        // Speed gained a second per unit of motor torque, lost per unit of brake torque, and lost
        // per unit of speed (the drag).
        const float TorqueGain = 0.1f, BrakeLoss = 0.1f, Drag = 0.5f;
        // How far ahead on the path a car on it steers for.
        const float LookAhead = 8f;

        class Car { public float lane; public Vector3 expected; }

        static readonly Dictionary<Rigidbody, Car> cars = new Dictionary<Rigidbody, Car>();
        static bool driving;

        /// <summary>Runs frames with the host steering the player's car along the waypoints.</summary>
        public static void Drive(int frames)
        {
            driving = true;
            try { Engine.Frames(frames); }
            finally { driving = false; }
        }

        /// <summary>Moves the cars; the engine stand-in calls it each frame before bodies move.</summary>
        public static void Step()
        {
            foreach (var key in cars.Keys.Where(k => !k).ToList()) cars.Remove(key);
            var lapLine = GameObject.FindWithTag(CWConstants.PlayerLapLine);
            Vector3[] path = lapLine == null ? new Vector3[0] : lapLine.transform.Cast<Transform>().Select(t => t.position).ToArray();
            foreach (var body in Object.FindObjectsOfType<Rigidbody>())
            {
                var wheels = body.GetComponentsInChildren<WheelCollider>();
                if (body.isKinematic || wheels.Length < 2) continue;
                Move(body, wheels, path);
            }
        }

        static void Move(Rigidbody body, WheelCollider[] wheels, Vector3[] path)
        {
            Transform t = body.transform;
            float dt = Time.deltaTime;
            Car car;
            bool moved = !cars.TryGetValue(body, out car) || (t.position - car.expected).magnitude > 0.01f;
            if (car == null) cars[body] = car = new Car();

            float v = Vector3.Dot(body.velocity, t.forward);
            float torque = wheels.Sum(w => w.motorTorque), brake = wheels.Sum(w => w.brakeTorque);
            v += (torque * TorqueGain - v * Drag) * dt;
            float stop = brake * BrakeLoss * dt;
            v = v > 0 ? Mathf.Max(0, v - stop) : Mathf.Min(0, v + stop);
            foreach (var w in wheels) w.rpm = v / (2 * Mathf.PI * w.radius) * 60;

            // The front wheels are the two farthest forward; their steer angle turns the car.
            var front = wheels.OrderByDescending(w => t.InverseTransformPoint(w.transform.position).z).Take(2).ToArray();
            float steer = front.Average(w => w.steerAngle) * Mathf.Deg2Rad;
            float wheelBase = wheels.Max(w => t.InverseTransformPoint(w.transform.position).z) - wheels.Min(w => t.InverseTransformPoint(w.transform.position).z);

            bool onPath = path.Length > 1 && (body.tag != CWConstants.PlayerTag || driving);
            Vector3 direction;
            if (onPath)
            {
                float s, side;
                Project(path, t.position, out s, out side);
                // A car put somewhere else (a reset, a new car) takes the lane it is in.
                if (moved) car.lane = side;
                if (body.tag == CWConstants.PlayerTag) car.lane += v * dt * Mathf.Sin(steer);
                Vector3 target = Offset(path, s + (v < 0 ? -LookAhead : LookAhead), car.lane);
                direction = (target - t.position).normalized;
                if (direction != Vector3.zero) t.rotation = Quaternion.LookRotation(v < 0 ? -direction : direction);
                if (v < 0) direction = -direction;
            }
            else
            {
                if (wheelBase > 0) t.Rotate(new Vector3(0, v * dt / wheelBase * (float)System.Math.Tan(steer) * Mathf.Rad2Deg, 0), Space.World);
                direction = t.forward;
            }
            body.velocity = direction * v;
            car.expected = t.position + body.velocity * dt;
        }

        /// <summary>The distance along the path (from its first point, round the loop) nearest a point, and how far to the right of it the point lies.</summary>
        static void Project(Vector3[] path, Vector3 p, out float s, out float side)
        {
            s = side = 0;
            float best = float.MaxValue, along = 0;
            for (int i = 0; i < path.Length; i++)
            {
                Vector3 a = path[i], b = path[(i + 1) % path.Length], ab = b - a;
                float len = ab.magnitude;
                float f = len > 0 ? Mathf.Clamp01(Vector3.Dot(p - a, ab) / (len * len)) : 0;
                Vector3 q = a + ab * f;
                float d = (p - q).magnitude;
                if (d < best)
                {
                    best = d;
                    s = along + f * len;
                    side = Vector3.Dot(p - q, Right(ab));
                }
                along += len;
            }
        }

        /// <summary>The point at distance s along the path (round the loop), moved by lane to the right of it.</summary>
        static Vector3 Offset(Vector3[] path, float s, float lane)
        {
            float total = 0;
            for (int i = 0; i < path.Length; i++) total += (path[(i + 1) % path.Length] - path[i]).magnitude;
            s = Mathf.Repeat(s, total);
            for (int i = 0; i < path.Length; i++)
            {
                Vector3 a = path[i], ab = path[(i + 1) % path.Length] - a;
                float len = ab.magnitude;
                if (s <= len || i == path.Length - 1) return a + ab * (len > 0 ? s / len : 0) + Right(ab) * lane;
                s -= len;
            }
            return path[0];
        }

        static Vector3 Right(Vector3 along)
        {
            return Vector3.Cross(Vector3.up, new Vector3(along.x, 0, along.z)).normalized;
        }
    }
}
