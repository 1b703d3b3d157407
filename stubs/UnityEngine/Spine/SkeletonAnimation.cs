// Stand-in for spine-unity's SkeletonAnimation and SkeletonUtility components: each frame the
// engine updates the animation state by the frame's time, scaled by timeScale.
using UnityEngine;

namespace Spine.Unity
{
	public class SkeletonAnimation : MonoBehaviour, ISkeletonAnimation
	{
		public AnimationState state = new AnimationState();
		public Skeleton skeleton = new Skeleton();
		public float timeScale = 1;
		public bool loop;
		public string initialSkinName;
		public bool calculateNormals;
		public bool calculateTangents;
		public bool frontFacing;
		public bool immutableTriangles;
		public bool logErrors;
		public bool renderMeshes = true;
		public float zSpacing;

		public string AnimationName
		{
			get
			{
				TrackEntry entry = state.GetCurrent(0);
				return entry == null ? null : entry.Animation.Name;
			}
			set
			{
				if (value != AnimationName)
					state.SetAnimation(0, value, loop);
			}
		}

		public void Update()
		{
			Update(Time.deltaTime);
		}

		public void Update(float deltaTime)
		{
			state.Update(deltaTime * timeScale);
			state.Apply();
		}
	}

	public class SkeletonUtility : MonoBehaviour
	{
	}
}
