/*
 * Plays an apple character fun fact over a dimmed background. The constructor clears the
 * hardware's foods, bounces an apple in, and starts the voice line and the character sequence.
 * Then a 4.5 second countdown in _update shrinks the character away and calls _onFinish.
 */
using System.Collections.Generic;

public class ScriptFreePlayFunFactIntroApple1 : ScriptFreePlayFunFactIntroFoodBase
{
	// MEMBERS
	private AppleCharacter _appleCharacter;
	private WMTweener _tweener;
	private float _timer;

	public ScriptFreePlayFunFactIntroApple1(WorldMode pWorld) : base(pWorld)
	{
		if(isComplete)
		{
			return;
		}

		// The character is added hidden and rendered once before its sequence starts.
		_appleCharacter = _world.addElement(new AppleCharacter(_world.getTweener(), "AppleCharacter",
			0, 150, -4.1f, 0, 0, 0, 0.65f, 0, 0, 0
			));

		_tweener = _world.getTweener();

		_appleCharacter.visible = false;
		_appleCharacter.render();

		_timer = 0;

		removeAllFoodsFling(_hardware);
		_hardware.requestApple().enterBounceScale(0f, -25, -0.1f, 1.0f, true);
		_setScriptQueueEvents();

		_world.getTweener().tween(_background, 0.4f, new Dictionary<string, float>{ {"alpha", 0.75f} }, true, EASE.LINEAR);

		doAction();
	}

	protected override SCRIPT _cbResolutionScript
	{
		get { return SCRIPT.SCRIPT_FREE_PLAY_CUTTING_BOARD_APPLE_BRANCH; }
	}

	protected override SCRIPT _stoveResolutionScript
	{
		get { return SCRIPT.NONE; }
	}

	public override void dispose()
	{
		// Tweens on the character are stopped before base disposal and the delete flag, so the
		// shrink tween is not left running on a deleted element.
		_tweener.stop(_appleCharacter);

		base.dispose();

		// Dispose own elements
		_appleCharacter.doDelete = true;
		_appleCharacter = null;

		_tweener = null;
	}

	protected override void _update(float dt)
	{
		// The timer counts down only while positive, so hide runs once: after it the timer stays
		// at or below zero.
		if (_timer > 0f)
		{
			_timer -= dt;
			if (_timer <= 0f)
			{
				hide();
			}
		}
	}

	private void hide()
	{
		_stopVO();

		_tweener.tween(_appleCharacter, 0.2f, new Dictionary<string, float> { { "scaleX", 0 }, {"scaleY", 0} }, true, EASE.EASE_QUAD)
			.onComplete(_onFinish);
	}

	private void _stopVO()
	{
		VOManager.instance.stopQueue(VO_QUEUE_ID.DEFAULT);
	}

	public void doAction()
	{
		VOManager.instance.queueClip(SOUND.VO_097, VO_QUEUE_ID.DEFAULT);
		_appleCharacter.startGameGuessASequence();

		_timer = 4.5f;
	}
}
