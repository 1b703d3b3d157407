/*
 * Contract for generating submeshed meshes: GenerateInstruction turns a skeleton into an
 * instruction that GenerateMesh accepts to produce meshes with materials.
 */
#define SPINE_CHECK_RENDER_SEPARATORS
#define SPINE_DEBUG

using System.Collections.Generic;
using UnityEngine;

namespace Spine.Unity.MeshGeneration {
	
	/// <summary>
	/// Interface for a submeshed mesh generator.
	/// </summary>
	public interface ISubmeshedMeshGenerator {
		SubmeshedMeshInstruction GenerateInstruction (Skeleton skeleton);
		MeshAndMaterials GenerateMesh (SubmeshedMeshInstruction wholeMeshInstruction);
		List<Slot> Separators { get; }
	}
}
