/*
 * Builds one path with its own follower at each spawn point when the scene starts.
 */
using UnityEngine;

namespace PathCreation.Examples
{
    // Spawns path creator + path follower.
    public class PathSpawner : MonoBehaviour
    {
        public PathCreator pathPrefab;
        public PathFollower followerPrefab;
        public Transform[] spawnPoints;

        void Start()
        {
            foreach (Transform point in spawnPoints)
            {

                // The path copy takes the spawn point's position and rotation. Setting its parent
                // afterwards keeps that world pose.
                PathCreator instance = Instantiate(pathPrefab, point.position, point.rotation);
                // The follower gets the new path, so it tracks that path rather than one it was
                // given before.
                PathFollower follower = Instantiate(followerPrefab);
                follower.pathCreator = instance;
                instance.transform.parent = point;
            }
        }
    }
}
