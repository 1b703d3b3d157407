/// <summary>
/// Shows a splash animation tinted by pot skin. setOn plays the splash sound, runs the splash clip
/// and tints it with the skin's colour at full alpha, while setOff switches to the no-splash clip.
/// </summary>
internal class Splash : AnimatedElement
{
	public Splash(float x, float y, float z = 0f) : base(ASSET.Splash, "Splash", x, y, z, 0f, 0f, 0f, 1f, 0f, 0f, 0f)
	{
	}

	public void setOn(PotCookware.POT_SKIN pSkin)
	{
		ConstantsLocalization.playSound(SOUND.A_splash, 1f, 1f, true, false);
		base.animate(ANIM.Splash_splash);
		UnityEngine.Color color = skinColor(pSkin);
		base.setColor(color.r, color.g, color.b, 1f);
	}

	/// <summary>The colour of each pot skin, for the splash and the boil's bubbles.</summary>
	public static UnityEngine.Color skinColor(PotCookware.POT_SKIN pSkin)
	{
		switch (pSkin)
		{
		case PotCookware.POT_SKIN.TOMATO:
			return new UnityEngine.Color(0.83f, 0.27f, 0.24f);
		case PotCookware.POT_SKIN.APPLE:
			return new UnityEngine.Color(1f, 0.86f, 0.48f);
		case PotCookware.POT_SKIN.VEGETABLE:
			return new UnityEngine.Color(0.95f, 0.8f, 0.6f);
		// Any skin without its own case gets this colour.
		default:
			return new UnityEngine.Color(0.59f, 0.91f, 0.99f);
		}
	}

	public void setOff()
	{
		base.animate(ANIM.Splash_no_splash);
	}
}
