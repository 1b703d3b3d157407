/*
 * Declares a texture load/unload contract and three texture wrap modes.
 */
using System;
using RGB = System.UInt32;
using RGBA = System.UInt32;

namespace Spine {
	public interface TextureLoader {
		void Load (AtlasPage page, string path);
		void Unload (object texture);
	}

	public enum TextureWrap {
		MirroredRepeat,
		ClampToEdge,
		Repeat
	}
}
