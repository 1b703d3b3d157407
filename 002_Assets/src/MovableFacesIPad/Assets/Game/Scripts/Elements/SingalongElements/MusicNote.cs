/*
 * Spine-animated music note that pops in from zero scale, plays a float animation on request, and
 * shrinks away before hiding. The tweener handles the entrance and exit, while performFloat is the
 * only path that starts an animation.
 */
using System.Collections.Generic;

public class MusicNote : SpineAnimatedElement
{
	private enum STATE_MUSIC_NOTE
	{
		NONE,
		FLOAT
	}

	private MusicNote.STATE_MUSIC_NOTE _stateMusicNote;

	private WMTweener _tweener;

	public MusicNote(WMTweener tweener, string id = "Music Note", float x = 0f, float y = 0f, float z = 0f, float rotX = 0f, float rotY = 0f, float rotZ = 0f, float scale = 1f, float scaleX = 0f, float scaleY = 0f, float scaleZ = 0f) : base(ASSET.MusicNote, id, x, y, z, rotX, rotY, rotZ, scale, scaleX, scaleY, scaleZ)
	{
		this._stateMusicNote = MusicNote.STATE_MUSIC_NOTE.NONE;
		this._tweener = tweener;
	}

	public override void dispose()
	{
		// Stops this note's tweens before the base teardown, while the tweener reference is still
		// set.
		this._tweener.stop(this);
		base.dispose();
		this._tweener = null;
	}

	private void _setStateMusicNote(MusicNote.STATE_MUSIC_NOTE state)
	{
		this._stateMusicNote = state;
		// The NONE check is already covered by the FLOAT test, so only FLOAT starts an animation.
		if (this._stateMusicNote != MusicNote.STATE_MUSIC_NOTE.NONE && this._stateMusicNote == MusicNote.STATE_MUSIC_NOTE.FLOAT)
		{
			// Passes true as the fourth argument, where the one-shot animations in the other
			// elements pass false.
			base.setAnimation(0, SPINE_ANIM.MusicNote_float, 1.5f, true, true);
		}
	}

	private void _onLeaveComplete(params object[] parameters)
	{
		base.visible = false;
	}

	public void enterScaleIn(float scale = 1f)
	{
		// Scale is zeroed first so that easePopIn grows the note from nothing up to the given
		// scale, not from whatever size it had before.
		this.scaleX = (this.scaleY = 0f);
		base.visible = true;
		WMTweenUtils.easePopIn(this, this._tweener, 0.5f, scale, 0.4f, 0f);
	}

	public void leaveScaleOut()
	{
		// Shrinks both axes to zero over 0.2 seconds, then _onLeaveComplete hides the note.
		this._tweener.tween(this, 0.2f, new Dictionary<string, float>
		{
			{
				"scaleX",
				0f
			},
			{
				"scaleY",
				0f
			}
		}, true, EASE.EASE_QUAD, 0f, string.Empty).onComplete(new WMTweenDef.TweenCompleteDelegate(this._onLeaveComplete));
	}

	public void performFloat()
	{
		this._setStateMusicNote(MusicNote.STATE_MUSIC_NOTE.FLOAT);
	}
}
