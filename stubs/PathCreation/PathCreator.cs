// Stand-in for PathCreation's PathCreator component: holds a Bezier path and its sampled vertex path.
using System;
using UnityEngine;

namespace PathCreation
{
    public class PathCreator : MonoBehaviour
    {
        public event Action pathUpdated;

        [SerializeField] BezierPath _bezierPath;
        VertexPath vertexPath;

        public BezierPath bezierPath
        {
            get => _bezierPath;
            set
            {
                _bezierPath = value;
                vertexPath = null;
                pathUpdated?.Invoke();
            }
        }

        // Sampled on first use; its points are local to this object, so moving the creator moves the path.
        public VertexPath path => vertexPath ??= new VertexPath(_bezierPath, transform);
    }
}
