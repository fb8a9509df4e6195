// Stand-in for PathCreation's VertexPath: the Bezier path sampled into vertices and queried by distance along it.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PathCreation
{
    public enum EndOfPathInstruction
    {
        Loop,
        Reverse,
        Stop,
    }

    public class VertexPath
    {
        const int StepsPerSegment = 20;

        // Vertices in the creator's local space and the distance along the path at each.
        readonly List<Vector3> localPoints = new List<Vector3>();
        readonly List<float> distances = new List<float>();
        // The path's plane normal, the up of its rotations.
        readonly Vector3 localUp;
        readonly Transform transform;

        public VertexPath(BezierPath bezierPath, Transform transform)
        {
            this.transform = transform;
            for (int s = 0; s < bezierPath.NumSegments; s++)
            {
                Vector3[] p = bezierPath.GetPointsInSegment(s);
                for (int i = s == 0 ? 0 : 1; i <= StepsPerSegment; i++)
                {
                    float t = i / (float)StepsPerSegment, u = 1f - t;
                    Vector3 point = p[0] * (u * u * u) + p[1] * (3f * u * u * t) + p[2] * (3f * u * t * t) + p[3] * (t * t * t);
                    distances.Add(localPoints.Count == 0 ? 0f : distances[^1] + Vector3.Distance(localPoints[^1], point));
                    localPoints.Add(point);
                }
            }
            // Newell's method; a straight path has no plane and keeps world up.
            Vector3 n = Vector3.zero;
            for (int i = 0; i < localPoints.Count; i++)
                n += Vector3.Cross(localPoints[i], localPoints[(i + 1) % localPoints.Count]);
            localUp = n.sqrMagnitude > 1e-8f ? n.normalized : Vector3.up;
        }

        public float length => distances[^1];

        public Vector3 GetPointAtDistance(float dst, EndOfPathInstruction endOfPathInstruction = EndOfPathInstruction.Loop)
        {
            int i = Locate(dst, endOfPathInstruction, out float t);
            return transform.TransformPoint(localPoints[i] + (localPoints[i + 1] - localPoints[i]) * t);
        }

        // Faces along the path, up being the path's plane normal.
        public Quaternion GetRotationAtDistance(float dst, EndOfPathInstruction endOfPathInstruction = EndOfPathInstruction.Loop)
        {
            int i = Locate(dst, endOfPathInstruction, out _);
            return Quaternion.LookRotation(transform.TransformDirection(localPoints[i + 1] - localPoints[i]), transform.TransformDirection(localUp));
        }

        public float GetClosestDistanceAlongPath(Vector3 worldPoint)
        {
            Vector3 p = transform.InverseTransformPoint(worldPoint);
            float best = 0f, bestSqr = float.MaxValue;
            for (int i = 0; i < localPoints.Count - 1; i++)
            {
                Vector3 a = localPoints[i], ab = localPoints[i + 1] - a;
                float t = ab.sqrMagnitude > 0f ? Mathf.Clamp01(Vector3.Dot(p - a, ab) / ab.sqrMagnitude) : 0f;
                float sqr = (a + ab * t - p).sqrMagnitude;
                if (sqr < bestSqr)
                {
                    bestSqr = sqr;
                    best = distances[i] + (distances[i + 1] - distances[i]) * t;
                }
            }
            return best;
        }

        // Maps a distance onto the path (loop wraps, reverse goes back and forth, stop clamps) and finds
        // the vertex i before it and the fraction t of the way to the next.
        int Locate(float dst, EndOfPathInstruction end, out float t)
        {
            float len = length;
            switch (end)
            {
                case EndOfPathInstruction.Loop:
                    dst %= len;
                    if (dst < 0f) dst += len;
                    break;
                case EndOfPathInstruction.Reverse:
                    dst %= 2f * len;
                    if (dst < 0f) dst += 2f * len;
                    if (dst > len) dst = 2f * len - dst;
                    break;
                default:
                    dst = Mathf.Clamp(dst, 0f, len);
                    break;
            }
            int i = distances.BinarySearch(dst);
            if (i < 0) i = ~i - 1;
            i = Math.Clamp(i, 0, distances.Count - 2);
            float segment = distances[i + 1] - distances[i];
            t = segment > 0f ? (dst - distances[i]) / segment : 0f;
            return i;
        }
    }
}
