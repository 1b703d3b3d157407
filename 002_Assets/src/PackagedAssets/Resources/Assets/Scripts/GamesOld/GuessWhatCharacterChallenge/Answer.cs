public abstract class Answer : SpriteElement
{
	protected const float _LETTER_SCALE = 0.75f;
	
	protected WorldGamesGuess _world;
	protected WMTweener _tweener;

	public abstract void hide();
	public abstract void handleCorrectAnswer(bool wasCorrect);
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
	
	protected void _completeQuestion(params object[] parameters)
	{
		// Complete the game question.
		_world.completeQuestion();
	}
}
