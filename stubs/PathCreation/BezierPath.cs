// Stand-in for PathCreation's BezierPath: cubic segments through anchor points, control points set automatically.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace PathCreation
{
    public enum PathSpace
    {
        xyz,
    }

    [Serializable]
    public class BezierPath
    {
        // Anchor, control, control, next anchor...; a closed path's last segment runs back to the first anchor.
        [SerializeField] List<Vector3> points = new List<Vector3>();
        [SerializeField] bool isClosed;

        BezierPath() { }

        // Control points follow uniform Catmull-Rom through the anchors, so the curve passes every anchor
        // smoothly; an open path's ends repeat their end anchor. In xyz space points are kept as given.
        public BezierPath(IEnumerable<Vector3> anchors, bool isClosed = false, PathSpace space = PathSpace.xyz)
        {
            var a = anchors.ToList();
            int n = a.Count;
            this.isClosed = isClosed;
            Vector3 At(int i) => isClosed ? a[(i % n + n) % n] : a[Math.Clamp(i, 0, n - 1)];
            int segments = isClosed ? n : n - 1;
            for (int i = 0; i < segments; i++)
            {
                points.Add(a[i]);
                points.Add(a[i] + (At(i + 1) - At(i - 1)) / 6f);
                points.Add(At(i + 1) - (At(i + 2) - a[i]) / 6f);
            }
            if (!isClosed) points.Add(a[n - 1]);
        }

        public BezierPath(IEnumerable<Transform> transforms, bool isClosed = false, PathSpace space = PathSpace.xyz)
            : this(transforms.Select(t => t.position), isClosed, space)
        {
        }

        public int NumSegments => isClosed ? points.Count / 3 : (points.Count - 1) / 3;

        public Vector3[] GetPointsInSegment(int segmentIndex)
        {
            int i = segmentIndex * 3;
            return new[] { points[i], points[i + 1], points[i + 2], points[(i + 3) % points.Count] };
        }
    }
}
