/// <summary>
/// Abstract base for a clue sprite in the guess game: it keeps the world and tweener for
/// subclasses, shares the letter scale (0.75) and letter y (35) constants, and leaves hide,
/// giveClue, giveClueVO and stopVO to them; dispose drops both references after the base dispose.
/// </summary>
public abstract class Clue : SpriteElement
{
	protected const float _LETTER_SCALE = 0.75f;
	protected const float _LETTER_Y = 35;
	
	protected WorldGamesGuess  _world;
	protected WMTweener _tweener;
	
	protected Clue(WorldGamesGuess world, WMTweener tweener, string id, float x, float y, float z, float rotX, float rotY, float rotZ, float scale, float scaleX, float scaleY, float scaleZ) : base(ASSET.NONE, SPRITE.NONE, id, x, y, z, rotX, rotY, rotZ, scale, scaleX, scaleY, scaleZ)
	{
		_world = world;
		_tweener = tweener;
	}
	
	public abstract void hide(bool isGivingAnswer);
	public abstract void giveClue();
	public abstract void giveClueVO();
	public abstract void stopVO();
	
	public override void dispose()
	{
		// Dereference the fields.
		base.dispose();
		_world = null;
		_tweener = null;
	}
	
	protected override void _addEventListeners()
	{
		base._addEventListeners();
	}
	
	protected override void _removeEventListeners()
	{
		base._removeEventListeners();
	}
}
