/*
 * Builds the backdrop for the world-transition screen. It reads the stored transition state, maps
 * it to a checker colour, and adds one animated checker background element unless that colour is
 * NONE. Opening and closing report completion at once, with no animation of their own.
 */
using UnityEngine;

public class ScreenWorldBackground : ScreenBase
{
	private Element _background;
	private Main.WORLD_TRANSITION_STATE _worldTransitionState;
	
	public ScreenWorldBackground(SCREEN id, Transform parent):base(id, parent){}
	
	override protected void _buildScreen()
	{
		// The stored int is cast straight to the enum, so a value outside the listed cases falls
		// through to default and gets WHITE_ORIGINAL.
		_worldTransitionState = (Main.WORLD_TRANSITION_STATE)SoltaRa.instance.getInt(CLOUD.INT_WORLD_TRANSITION_STATE);
		
		CHECKER_PATTERN pattern = CHECKER_PATTERN.APPLE_CARROT;
		PULSE_PATTERN pulsePattern = PULSE_PATTERN.ALTERNATE_TYPE;
		float pulseDis = 120f;
		float checkerSize = 10f;
		CHECKER_COLOR checkerColor;
		
		switch(_worldTransitionState)
		{
			case Main.WORLD_TRANSITION_STATE.TO_FIRST_USE:
				checkerColor = CHECKER_COLOR.BLUE;
				break;
			case Main.WORLD_TRANSITION_STATE.TO_SPLASH:
				checkerColor = CHECKER_COLOR.BLUE;
				break;
			case Main.WORLD_TRANSITION_STATE.TO_FREE_PLAY:
				checkerColor = CHECKER_COLOR.BLUE;
				break;
			case Main.WORLD_TRANSITION_STATE.TO_GAMES:
				checkerColor = CHECKER_COLOR.BLUE;
				break;
			case Main.WORLD_TRANSITION_STATE.TO_MUSIC:
				checkerColor = CHECKER_COLOR.BLUE;
				break;
			case Main.WORLD_TRANSITION_STATE.TO_RECIPES:
				checkerColor = CHECKER_COLOR.BLUE;
				break;
			case Main.WORLD_TRANSITION_STATE.TO_TROPHIES:
				checkerColor = CHECKER_COLOR.GREEN;
				break;
			case Main.WORLD_TRANSITION_STATE.TO_APP_INTRO:
				checkerColor = CHECKER_COLOR.NONE;
				break;
			case Main.WORLD_TRANSITION_STATE.TO_WORLD_CHOOSE:
			default:
				checkerColor = CHECKER_COLOR.WHITE_ORIGINAL;
				break;
		}

		// For TO_APP_INTRO no element is built, so _background stays null.
		if(checkerColor != CHECKER_COLOR.NONE)
		{
			_background = _elementManager.addElement<GameBackground>(new GameBackground(pattern, pulsePattern, checkerColor, pulseDis, checkerSize, _tween));
			// Moves the element to the layer named Default; Unity's NameToLayer returns -1 if no
			// layer has that name.
			_background.layer = LayerMask.NameToLayer("Default");
		}
	}
	
	public override void dispose()
	{
		base.dispose();
		
		_background  = null;
	}
	
	override protected void _openScreen()
	{
		_onOpenComplete();
	}

	override protected void _closeScreen()
	{
		_onCloseComplete();
	}
}
