using UnityEngine;

namespace PathCreation.Examples
{
    // Instantiates an object at a regular offset along a path, and orients it according to the path.
    // Make it a child of a PathCreator to have it follow that path.
    [ExecuteInEditMode]
    public class PathPlacer : PathSceneTool
    {
        public GameObject prefab;
        public GameObject holder;
        public float spacing = 3;
        /// <summary>
        /// Lower bound for spacing; a zero or negative value would keep dst from ever reaching the
        /// path length.
        /// </summary>
        const float minSpacing = .1f;

        void Generate()
        {
            if (pathCreator != null && prefab != null && holder != null)
            {
                // Clears earlier copies so that repeated updates do not stack duplicates.
                DestroyObjects();

                VertexPath path = pathCreator.path;

                spacing = Mathf.Max(minSpacing, spacing);
                float dst = 0;

                // Places copies at 0, spacing, 2*spacing... strictly below the length; a length of
                // 10 with spacing 3 gives 4 copies, at 0, 3, 6 and 9.
                while (dst < path.length)
                {
                    Vector3 point = path.GetPointAtDistance(dst);
                    Quaternion rot = path.GetRotationAtDistance(dst);
                    Instantiate(prefab, point, rot, holder.transform);
                    dst += spacing;
                }
            }
        }

        void DestroyObjects()
        {
            int numChildren = holder.transform.childCount;
            // Runs backwards because each immediate destroy removes a child and shifts the later
            // indices down.
            for (int i = numChildren - 1; i >= 0; i--)
            {
                DestroyImmediate(holder.transform.GetChild(i).gameObject, false);
            }
        }

        /// <summary>
        /// Rebuilds all copies whenever the path changes.
        /// </summary>
        protected override void PathUpdated()
        {
            if (pathCreator != null)
            {
                Generate();
            }
        }
    }
}
