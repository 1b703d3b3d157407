// The burger letter question.
public class QuestionLetterBurger
{
	// Seconds the answer plays before the question completes.
	public float performQuestionCompleteTime { get { return 6.5f; } }
}
