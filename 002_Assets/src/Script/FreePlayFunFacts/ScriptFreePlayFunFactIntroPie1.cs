/*
 * Plays a pie intro with no stages. The constructor clears the hardware's foods, bounces a pie in,
 * dims the background and calls `doAction` at once. `doAction` shows a pie letter with a voice
 * line, steam and a sparkle sound, then arms a 4.5s timer. When the timer runs out, `_update`
 * calls `hide`, which stops the voice, removes the letter and ends the script 1.5s later through a
 * tweener timer.
 */
using System.Collections.Generic;

public class ScriptFreePlayFunFactIntroPie1 : ScriptFreePlayFunFactIntroFoodBase
{
	protected const float _LETTER_SCALE = 0.75f;

	private const float _PIE_FOOD_LETTER_X = -245f;

	private const float _PIE_FOOD_LETTER_Y = 125f;

	private WMTweener _tweener;

	private float _timer;

	private PieFood _pieLetter;

	public ScriptFreePlayFunFactIntroPie1(WorldMode pWorld) : base(pWorld)
	{
		if (base.isComplete)
		{
			return;
		}
		// The letter is built hidden and rendered once. `enterAppear` in `doAction` shows it at
		// (-245, 125).
		this._pieLetter = this._world.addElement<PieFood>(new PieFood(this._world.getTweener(), "Pie", 0f, 0f, -4.1f, 0f, 0f, 0f, 1f, 1f, 1f, 1f));
		this._tweener = this._world.getTweener();
		this._pieLetter.visible = false;
		this._pieLetter.render();
		// Zero means no countdown; `doAction` at the end of the constructor sets the real 4.5s.
		this._timer = 0f;
		this.removeAllFoodsFling(this._hardware);
		this._hardware.requestPie().enterBounceScale(-20f, -55f, -0.1f, 1f, true);
		this._setScriptQueueEvents();
		WMTweener tweener = this._world.getTweener();
		SpriteElement background = this._background;
		float duration = 0.4f;
		Dictionary<string, float> properties = new Dictionary<string, float>();
		properties.Add("alpha", 0.75f);
		tweener.tween(background, duration, properties, true, EASE.LINEAR, 0f, string.Empty);
		this.doAction();
	}

	protected override SCRIPT _cbResolutionScript
	{
		get
		{
			return SCRIPT.SCRIPT_FREE_PLAY_CUTTING_BOARD_PIE_BRANCH;
		}
	}

	protected override SCRIPT _stoveResolutionScript
	{
		get
		{
			return SCRIPT.NONE;
		}
	}

	public override void dispose()
	{
		base.dispose();
		this._pieLetter.doDelete = true;
		this._pieLetter = null;
		this._tweener = null;
	}

	protected override void _update(float dt)
	{
		if (this._timer > 0f)
		{
			this._timer -= dt;
			// This fires once, since `_timer` then stays at or below zero and `_update` never
			// calls `hide` again.
			if (this._timer <= 0f)
			{
				this.hide();
			}
		}
	}

	private void hide()
	{
		this._stopVO();
		this._pieLetter.leaveScaleDown();
		// The script ends through this 1.5s tweener timer, not through `_timer`, so the letter has
		// time to scale down first.
		this._tweener.timer(1.5f, 0f).onComplete(this._onFinish);
	}

	private void _stopVO()
	{
		VOManager.instance.stopQueue(VO_QUEUE_ID.DEFAULT);
	}

	public void doAction()
	{
		this._stopVO();
		VOManager.instance.queueClip(SOUND.VO_107, VO_QUEUE_ID.DEFAULT, 1f, null);
		this._pieLetter.enterAppear(_PIE_FOOD_LETTER_X, _PIE_FOOD_LETTER_Y);
		this._pieLetter.performPAnimation();
		// Steam runs for 3s, inside the 4.5s before `hide`.
		this._hardware.requestPie().performSteam(3f);
		ConstantsLocalization.playSound(SOUND.A_sparkle, 0.65f, 1f, true, false);
		this._timer = 4.5f;
	}
}
