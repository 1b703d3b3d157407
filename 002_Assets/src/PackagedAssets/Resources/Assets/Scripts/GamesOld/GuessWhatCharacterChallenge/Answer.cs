public abstract class Answer : SpriteElement
{
	protected const float _LETTER_SCALE = 0.75f;
	
	protected WorldGamesGuess _world;
	protected WMTweener _tweener;

	// The question the world asked (its clue), which says how long the answer plays.
	protected object question { get { return _world.question; } }

	protected Answer(WorldGamesGuess world, WMTweener tweener, string id, float x, float y, float z, float rotX, float rotY, float rotZ, float scale, float scaleX, float scaleY, float scaleZ) : base(ASSET.NONE, SPRITE.NONE, id, x, y, z, rotX, rotY, rotZ, scale, scaleX, scaleY, scaleZ)
	{
		_world = world;
		_tweener = tweener;
	}

	public abstract void hide();
	public abstract void handleCorrectAnswer(bool wasCorrect);
	public abstract void stopVO();
	
	public void handleCorrectAnswer()
	{
		// Guessed right: the answer plays with its reward.
		handleCorrectAnswer(true);
	}
	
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
	
	protected void _completeQuestion(params object[] parameters)
	{
		// Complete the game question.
		_world.completeQuestion();
	}
}
