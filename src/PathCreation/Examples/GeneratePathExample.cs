using UnityEngine;

namespace PathCreation.Examples
{
    /// <summary>
    /// Builds the path from the waypoints once, at Start.
    /// </summary>
    [RequireComponent(typeof(PathCreator))]
    public class GeneratePathExample : MonoBehaviour
    {
        // Example of creating a path at runtime from a set of waypoints.
        public bool closedLoop = true;
        public Transform[] waypoints;

        void Start()
        {
            // With an empty array the PathCreator keeps its existing path; a null array throws
            // here.
            if (waypoints.Length > 0)
            {
                // Create a new bezier path from the waypoints.
                BezierPath bezierPath = new BezierPath(waypoints, closedLoop, PathSpace.xyz);
                GetComponent<PathCreator>().bezierPath = bezierPath;
            }
        }
    }
}
