/*
 * Shows the carrot character next to a letter chosen by the device language while two voice clips
 * play, then removes both and finishes. The constructor builds the character and letter hidden,
 * flings foods off the hardware, bounces a cheese in, fades the background and then calls
 * doAction. doAction arms a single 4.5 s countdown. When _update drains it, hide shrinks the
 * character over 0.2 s and calls _onFinish from that tween's completion.
 */
using System.Collections.Generic;

public class ScriptFreePlayFunFactIntroCheese1 : ScriptFreePlayFunFactIntroFoodBase
{
	protected const float _LETTER_SCALE = 0.75f;

	private CarrotCharacterGameplay _carrotCharacter;
	private LetterC _letterC;
	private WMTweener _tweener;
	private float _timer;

	public ScriptFreePlayFunFactIntroCheese1(WorldMode pWorld) : base(pWorld)
	{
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

		removeAllFoodsFling(_hardware);
		_hardware.requestCheese().enterBounceScale(0.0f, -30.0f, -0.1f, 1.0f);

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
		get { return SCRIPT.SCRIPT_FREE_PLAY_CUTTING_BOARD_CHEESE_BRANCH; }
	}

	override protected SCRIPT _stoveResolutionScript
	{
		get { return SCRIPT.NONE; }
	}

	public override void dispose()
	{
		// Tweens on the character are stopped before it and the letter are flagged for deletion.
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
		// Fires hide only once, because after crossing zero the timer stays non-positive.
		if (_timer > 0f) {
			_timer -= dt;
			if (_timer <= 0f) {
				hide();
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
		VOManager.instance.stopQueue(VO_QUEUE_ID.DEFAULT);;
	}

	public void doAction()
	{
		// Both clips go on the character queue, one after the other.
		VOManager.instance.queueClip(SOUND.VO_104, VO_QUEUE_ID.CHARACTER_CARROT, 1f, null);
		VOManager.instance.queueClip(SOUND.VO_108, VO_QUEUE_ID.CHARACTER_CARROT, 1f, null);

		_carrotCharacter.performLetterC(165f);
		// A French system language shows the F letter; any other language shows C.
		switch(UnityEngine.Application.systemLanguage) {
			case UnityEngine.SystemLanguage.French:
				_letterC.enterF(_LETTER_SCALE);
				break;
			default:
				_letterC.enterC(_LETTER_SCALE);
				break;
		}

		_timer = 4.5f;
	}
}
