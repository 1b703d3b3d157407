/*
 * Shows a carrot character beside a letter while a voice clip plays, then removes both and
 * finishes the script. The constructor builds both elements hidden, flings the existing foods off
 * the hardware, bounces a carrot in, fades the background and then calls doAction. doAction arms
 * two countdowns that _update drains each frame: a sound at 0.5 s and the hide at 4.5 s. hide
 * shrinks the character and calls _onFinish when that tween ends.
 */
using System.Collections.Generic;

public class ScriptFreePlayFunFactIntroCarrot1 : ScriptFreePlayFunFactIntroFoodBase
{
	protected const float _LETTER_SCALE = 0.75f;

	private CarrotCharacterGameplay _carrotCharacter;
	private WMTweener _tweener;
	private LetterC _letterC;
	private float _timer;
	private float _sfxTimer;

	public ScriptFreePlayFunFactIntroCarrot1(WorldMode pWorld) : base(pWorld)
	{
		// Returns before any element, tween or timer is set up when isComplete is already true.
		if (isComplete) {
			return;
		}

		_tweener = _world.getTweener();
		_carrotCharacter = _world.addElement<CarrotCharacterGameplay>(new CarrotCharacterGameplay(_tweener,
			"CarrotCharacterGameplay", //pName
			0f, //pX
			125f, //pY
			-4.1f, //pZ
			0f, //pRotation
			0f, //pRotationX
			0f, //pRotationY
			0.65f, //pScaleX
			0f, //pScaleY
			0f, //pAlpha
			0f //pCenter
		));
		_letterC = _world.addElement<LetterC>(new LetterC(_tweener,
			"LetterC", //pName
			-147f, //pX
			175f, //pY
			-4.1f, //pZ
			0f, //pRotation
			0f, //pRotationX
			0f, //pRotationY
			1f,
			0f,
			0f,
			0f
		));
		_carrotCharacter.visible = false;
		_letterC.visible = false;
		_timer = 0.0f;
		_sfxTimer = 0f;

		removeAllFoodsFling(_hardware);
		_hardware.requestCarrot().enterBounceScale(0.0f, 0.0f, -0.1f, 1.0f);

		_letterC.render();
		_carrotCharacter.render();
		_setScriptQueueEvents();

		_world.getTweener().tween(_background, 0.4f, new Dictionary<string, float>{
			{ "alpha", _LETTER_SCALE }
		}, true, EASE.LINEAR);

		doAction();
	}

	override protected SCRIPT _cbResolutionScript
	{
		get { return SCRIPT.SCRIPT_FREE_PLAY_CUTTING_BOARD_CARROT_BRANCH; }
	}

	override protected SCRIPT _stoveResolutionScript
	{
		get { return SCRIPT.NONE; }
	}
	
	public override void dispose()
	{
		// Tweens that target the character are stopped before it is flagged for deletion.
		_tweener.stop(_carrotCharacter);

		base.dispose();

		_carrotCharacter.doDelete = true;
		_carrotCharacter = null;

		_letterC.doDelete = true;
		_letterC = null;

		_tweener = null;
	}

	protected override void _update(float dt)
	{
		// Each countdown fires only once, because after it crosses zero the > 0 check stays false
		// until doAction rearms it. For example, with 0.01 s left and dt 0.016 the timer drops to
		// -0.006 and hide runs; later frames skip this block.
		if (_timer > 0f) {
			_timer -= dt;
			if (_timer <= 0f) {
				hide();
			}
		}

		if (_sfxTimer > 0f) {
			_sfxTimer -= dt;
			if (_sfxTimer <= 0f) {
				ConstantsLocalization.playSound(SOUND.A_boing, 1f, 1f, true, false);
			}
		}
	}

	private void hide()
	{
		_stopVO();
		_tweener.tween(_carrotCharacter, 0.2f, new Dictionary<string, float>{
			{ "scaleX", 0f },
			{ "scaleY", 0f }
		}, true, EASE.EASE_QUAD).onComplete(_onFinish);

		_letterC.leave();
	}

	private void _stopVO()
	{
		VOManager.instance.stopQueue(VO_QUEUE_ID.DEFAULT);
	}

	public void doAction()
	{
		VOManager.instance.queueClip(SOUND.VO_099, VO_QUEUE_ID.DEFAULT, 1f, null);

		_carrotCharacter.performLetterC(165f);
		_letterC.enterC(_LETTER_SCALE);

		// Measured from this call, the boing plays at 0.5 s and hide runs at 4.5 s, both counted
		// down in _update.
		_sfxTimer = 0.5f;
		_timer = 4.5f;
	}
}
