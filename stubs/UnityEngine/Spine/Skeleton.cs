// Stand-in for the Spine runtime's skeleton types: a blank skeleton keeps its skin, colour, flips
// and pose name; the other types exist for the project's own Spine files.
using System.Collections.Generic;
using UnityEngine;

namespace Spine
{
	public class Skeleton
	{
		public bool FlipX;
		public bool FlipY;
		public float R = 1, G = 1, B = 1, A = 1;

		public string Skin { get; private set; }
		public string Pose { get; private set; }

		public void SetToSetupPose()
		{
			Pose = null;
		}

		public void SetSkin(string skinName)
		{
			Skin = skinName;
		}

		public void SetColor(Color color)
		{
			R = color.r;
			G = color.g;
			B = color.b;
			A = color.a;
		}

		public void PoseWithAnimation(string animationName, float time, bool loop)
		{
			Pose = animationName;
		}
	}

	public class Slot
	{
	}

	public class AtlasPage
	{
		public string name;
	}

	public class ExposedList<T> : List<T>
	{
	}
}

namespace Spine.Unity
{
	public interface ISkeletonAnimation
	{
	}
}

namespace Spine.Unity.MeshGeneration
{
	public class MeshAndMaterials
	{
		public Mesh mesh;
		public Material[] materials;
	}

	public class SubmeshInstruction
	{
	}

	public class SubmeshedMeshInstruction
	{
	}
}
