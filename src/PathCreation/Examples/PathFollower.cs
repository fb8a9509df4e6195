using UnityEngine;

namespace PathCreation.Examples {

	// Moves along a path at constant speed.
	// Depending on the end of path instruction, will either loop, reverse, or stop at the end of the path.
	public class PathFollower : MonoBehaviour {
		/// <summary>
		/// While this is null the follower never moves.
		/// </summary>
		public PathCreator pathCreator;
		public EndOfPathInstruction endOfPathInstruction;
		public float speed = 5;
		/// <summary>
		/// Grows without bound; the end-of-path instruction decides whether this maps to a loop, a
		/// reverse or a stop at the end.
		/// </summary>
		float distanceTravelled;

		void Start () {
			if (pathCreator != null) {
				// Subscribed to the pathUpdated event so that we're notified if the path changes during the game
				pathCreator.pathUpdated += OnPathChanged;
			}
		}

		void OnDestroy () {
			if (pathCreator != null) {
				pathCreator.pathUpdated -= OnPathChanged;
			}
		}

		/// <summary>
		/// Moves speed units of path length per second, independent of frame rate.
		/// </summary>
		void Update () {
			if (pathCreator != null) {
				distanceTravelled += speed * Time.deltaTime;
				transform.position = pathCreator.path.GetPointAtDistance (distanceTravelled, endOfPathInstruction);
				transform.rotation = pathCreator.path.GetRotationAtDistance (distanceTravelled, endOfPathInstruction);
			}
		}

		// If the path changes during the game, update the distance travelled so that the follower's position on the new path
		// is as close as possible to its position on the old path
		void OnPathChanged() {
			// Snaps to the point on the new path nearest the current position, so the follower
			// does not jump when the path is edited.
			distanceTravelled = pathCreator.path.GetClosestDistanceAlongPath(transform.position);
		}
	}
}
