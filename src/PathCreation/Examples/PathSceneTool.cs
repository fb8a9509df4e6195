using System;
using UnityEngine;

namespace PathCreation.Examples {
	/// Base class for scripts which edit an existing PathCreator's path.
	[ExecuteInEditMode]
	public abstract class PathSceneTool : MonoBehaviour {

		public event Action onDestroyed;

		public PathCreator pathCreator;
		public bool autoUpdate = true;

		/// <summary>
		/// Throws NullReferenceException if pathCreator is unset.
		/// </summary>
		protected VertexPath path {
			get {
				return pathCreator.path;
			}
		}

		// No editor here to drive the tool: it builds when it starts, and again on each path change while autoUpdate is on.
		void Start () {
			pathCreator.pathUpdated += () => { if (autoUpdate) TriggerUpdate (); };
			TriggerUpdate ();
		}

		/// <summary>
		/// Lets other code force a rebuild without a path change.
		/// </summary>
		public void TriggerUpdate () {
			PathUpdated ();
		}

		protected abstract void PathUpdated ();

		/// <summary>
		/// Subclasses overriding this must call base, or onDestroyed is not raised.
		/// </summary>
		protected virtual void OnDestroy () {
			if (onDestroyed != null) {
				onDestroyed ();
			}
		}
	}
}
