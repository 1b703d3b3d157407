#define SPINE_CHECK_RENDER_SEPARATORS
#define SPINE_DEBUG

using UnityEngine;

namespace Spine.Unity.MeshGeneration {
	/// <summary> Builds a single complete set of submeshes for the given instructions.</summary>
	public interface ISubmeshSetMeshGenerator {
		MeshAndMaterials GenerateMesh (ExposedList<SubmeshInstruction> instructions, int startSubmesh = 0, int endSubmesh = int.MaxValue);
		bool GenerateNormals { get; set; }
	}
}
