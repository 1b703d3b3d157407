internal class Splash : AnimatedElement
{
	public Splash(float x, float y, float z = 0f) : base(ASSET.Splash, "Splash", x, y, z, 0f, 0f, 0f, 1f, 0f, 0f, 0f)
	{
	}

	public void setOn(PotCookware.POT_SKIN pSkin)
	{
		ConstantsLocalization.playSound(SOUND.A_splash, 1f, 1f, true, false);
		base.animate(ANIM.Splash_splash);
		switch (pSkin)
		{
		case PotCookware.POT_SKIN.WATER:
			base.setColor(0.59f, 0.91f, 0.99f, 1f);
			break;
		case PotCookware.POT_SKIN.TOMATO:
			base.setColor(0.83f, 0.27f, 0.24f, 1f);
			break;
		case PotCookware.POT_SKIN.APPLE:
			base.setColor(1f, 0.86f, 0.48f, 1f);
			break;
		case PotCookware.POT_SKIN.VEGETABLE:
			base.setColor(0.95f, 0.8f, 0.6f, 1f);
			break;
		}
	}

	public void setOff()
	{
		base.animate(ANIM.Splash_no_splash);
	}
}
