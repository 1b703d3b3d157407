/*
 * Plays a tomato intro with no stages. The constructor clears the hardware's foods, bounces a
 * tomato in, dims the background and calls `doAction`. `doAction` queues a voice line, starts the
 * tomato character's sequence and arms a 4.5s timer. When the timer runs out, `_update` calls
 * `hide`, which stops the voice and shrinks the character to nothing over 0.2s. The finish
 * callback runs when that tween completes.
 */
using System.Collections.Generic;

public class ScriptFreePlayFunFactIntroTomato1 : ScriptFreePlayFunFactIntroFoodBase
{
	private TomatoCharacter _tomatoCharacter;

	private WMTweener _tweener;

	private float _timer;

	public ScriptFreePlayFunFactIntroTomato1(WorldMode pWorld) : base(pWorld)
	{
		if (base.isComplete)
		{
			return;
		}
		// The character is built at (0, 150) and hidden. It is rendered only after `doAction` has
		// started its sequence.
		this._tomatoCharacter = this._world.addElement<TomatoCharacter>(new TomatoCharacter(this._world.getTweener(), "TomatoCharacter", 0f, 150f, -4.1f, 0f, 0f, 0f, 0.65f, 0f, 0f, 0f));
		this._tweener = this._world.getTweener();
		this._tomatoCharacter.visible = false;
		this._timer = 0f;
		this.removeAllFoodsFling(this._hardware);
		this._hardware.requestTomato().enterBounceScale(0f, -25f, -0.1f, 1f, true);
		this._setScriptQueueEvents();
		WMTweener tweener = this._world.getTweener();
		SpriteElement background = this._background;
		float duration = 0.4f;
		Dictionary<string, float> properties = new Dictionary<string, float>();
		properties.Add("alpha", 0.75f);
		tweener.tween(background, duration, properties, true, EASE.LINEAR, 0f, string.Empty);
		this.doAction();
		this._tomatoCharacter.render();
	}

	protected override SCRIPT _cbResolutionScript
	{
		get
		{
			return SCRIPT.SCRIPT_FREE_PLAY_CUTTING_BOARD_TOMATO_BRANCH;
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
		// The character's tweens, including the shrink from `hide`, are stopped before it is
		// flagged for deletion, so `_onFinish` cannot fire from that tween after disposal.
		this._tweener.stop(this._tomatoCharacter);
		base.dispose();
		this._tomatoCharacter.doDelete = true;
		this._tomatoCharacter = null;
		this._tweener = null;
	}

	protected override void _update(float dt)
	{
		if (this._timer > 0f)
		{
			this._timer -= dt;
			if (this._timer <= 0f)
			{
				// This fires once, since `_timer` then stays at or below zero.
				this.hide();
			}
		}
	}

	private void hide()
	{
		this._stopVO();
		WMTweener tweener = this._tweener;
		TomatoCharacter character = this._tomatoCharacter;
		float duration = 0.2f;
		Dictionary<string, float> properties = new Dictionary<string, float>();
		properties.Add("scaleX", 0f);
		properties.Add("scaleY", 0f);
		// The script ends from this tween's completion, 0.2s after the timer ran out.
		tweener.tween(character, duration, properties, true, EASE.EASE_QUAD, 0f, string.Empty).onComplete(this._onFinish);
	}

	private void _stopVO()
	{
		VOManager.instance.stopQueue(VO_QUEUE_ID.DEFAULT);
	}

	public void doAction()
	{
		// Unlike the other scripts' actions, this one does not clear the voice queue before
		// queueing.
		VOManager.instance.queueClip(SOUND.VO_103, VO_QUEUE_ID.DEFAULT, 1f, null);
		this._tomatoCharacter.startGameGuessTSequence();
		this._timer = 4.5f;
	}
}
