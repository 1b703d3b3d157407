#define SPINE_CHECK_RENDER_SEPARATORS
#define SPINE_DEBUG

using UnityEngine;

namespace Spine.Unity.MeshGeneration {
	/// <summary>
	/// Interface for a simple mesh generator.
	/// </summary>
	public interface ISimpleMeshGenerator {
		float Scale { set; }
		Mesh GenerateMesh (Skeleton skeleton);
		Mesh LastGeneratedMesh { get; } /// <summary>Returns the last generated mesh.</summary>
	}
}
