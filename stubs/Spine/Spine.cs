// Stand-in for the Spine runtime (Spine, Spine.Unity): no skeleton data, bones or drawing. SkeletonAnimation is a
// component whose AnimationState plays named animations on tracks: each frame a track's time advances by
// Time.deltaTime * timeScale * state.TimeScale, and Complete is raised when the animation's stand-in duration
// (AnimationState.Duration, 1 s for every animation) ends: once for a non-looping one, at every loop end for a
// looping one. Spine events come from the animation data, which the stand-in has none of: Event is never raised.
using System.Collections.Generic;
using UnityEngine;

namespace Spine {
	public delegate void CompleteDelegate (AnimationState state, int trackIndex, int loopCount);
	public delegate void EventDelegate (AnimationState state, int trackIndex, Event e);

	public class EventData { public string name; }
	public class Event { public EventData Data; }

	public class TrackEntry {
		public string Animation;
		public bool Loop;
		public float Time;
	}

	public class AnimationState {
		public const float Duration = 1f;
		public float TimeScale = 1;
		public event CompleteDelegate Complete;
#pragma warning disable 67
		public event EventDelegate Event;
#pragma warning restore 67
		readonly List<TrackEntry> tracks = new List<TrackEntry> ();

		/// <summary>
		/// Any animation name is accepted here, where the Spine runtime throws for a name the
		/// skeleton data does not hold.
		/// </summary>
		public TrackEntry SetAnimation (int trackIndex, string animationName, bool loop) {
			while (tracks.Count <= trackIndex) tracks.Add (null);
			return tracks[trackIndex] = new TrackEntry { Animation = animationName, Loop = loop };
		}

		public TrackEntry GetCurrent (int trackIndex) { return trackIndex < tracks.Count ? tracks[trackIndex] : null; }

		public void Update (float delta) {
			delta *= TimeScale;
			for (int i = 0; i < tracks.Count; i++) {
				TrackEntry e = tracks[i];
				if (e == null) continue;
				float last = e.Time;
				e.Time += delta;
				bool completed = e.Loop ? (int)(last / Duration) < (int)(e.Time / Duration) : last < Duration && e.Time >= Duration;
				if (completed && Complete != null) Complete (this, i, (int)(e.Time / Duration));
			}
		}
	}

	public class Skeleton {
		// Poses bones and slots: the stand-in has none, so there is nothing to put back.
		public void SetToSetupPose () { }
		public void SetBonesToSetupPose () { }
	}
}

namespace Spine.Unity {
	public class SkeletonDataAsset : ScriptableObject { }

	public class SkeletonAnimation : MonoBehaviour {
		public SkeletonDataAsset skeletonDataAsset;
		public float timeScale = 1;
		public Spine.AnimationState state = new Spine.AnimationState ();
		public Skeleton skeleton = new Skeleton ();

		// A fresh skeleton and state (no animation, no listeners) for the current skeletonDataAsset.
		public void Initialize (bool overwrite) {
			if (!overwrite && state != null) return;
			state = new Spine.AnimationState ();
			skeleton = new Skeleton ();
		}

		void Update () { state.Update (Time.deltaTime * timeScale); }
	}
}
