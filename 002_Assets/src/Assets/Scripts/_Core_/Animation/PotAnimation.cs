/*
 * Spine animation for the pot asset that adds no behaviour of its own; its dispose only defers to
 * the base element.
 */
using UnityEngine;

public class PotAnimation : SpineAnimatedElement 
{
	public PotAnimation(string id = "PotAnimation", float x = 0, float y = 0, float z = 0, float rotX = 0, float rotY = 0, float rotZ = 0, float scale = 1, float scaleX = 0, float scaleY = 0, float scaleZ = 0) : base(ASSET.Pot, id, x, y, z, rotX, rotY, rotZ, scale, scaleX, scaleY, scaleZ)
	{
	}

	public override void dispose()
	{
		base.dispose();
	}
}
