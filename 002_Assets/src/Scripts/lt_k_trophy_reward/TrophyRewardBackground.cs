/*
 * The backdrop behind a trophy reward. It holds a glow child element plus confetti and streamer
 * spawners that are kept here rather than added as elements, so update ticks them by hand after
 * the base update. start and stop switch all three together. dispose stops tweens on this element
 * before the base dispose.
 */
using UnityEngine;

public class TrophyRewardBackground : Element
{
	private WMTweener _tweener;
	private TrophyRewardGlow _glow;
	private TrophyRewardConfettiSpawner _confettiSpawner;
	private TrophyRewardStreamerSpawner _streamerSpawner;

	//______________________________________________________________________________________________
	public TrophyRewardBackground(WMTweener tweener, float x = 0, float y = 0, float z = 0) : base(ASSET.NONE, "TrophyRewardBackground", x, y, z, 0, 0, 0, 1, 0, 0, 0)
	{
		_tweener = tweener;

		_confettiSpawner = new TrophyRewardConfettiSpawner(this);
		_streamerSpawner = new TrophyRewardStreamerSpawner(this);
		_glow = new TrophyRewardGlow(_tweener, 50);
		this.addElement<TrophyRewardGlow>(_glow);
	}

	//______________________________________________________________________________________________
	override public void dispose()
	{
		// The spawners are disposed and this element's tweens stopped while the fields are still
		// set. The fields are cleared only after base.dispose.
		_confettiSpawner.dispose();
		_streamerSpawner.dispose();
		_tweener.stop(this);
		
		base.dispose();

		_tweener = null;
		_glow = null;
		_confettiSpawner = null;
		_streamerSpawner = null;
	}

	//______________________________________________________________________________________________
	public override void update(float dt)
	{
		base.update(dt);
		_confettiSpawner.update(dt);
		_streamerSpawner.update(dt);
	}

	//______________________________________________________________________________________________
	public void start()
	{
		_glow.doStartTween();
		_confettiSpawner.start();
		_streamerSpawner.start();
	}

	//______________________________________________________________________________________________
	public void stop()
	{
		_glow.doEndTween();
		_confettiSpawner.stop();
		_streamerSpawner.stop();
	}
}
