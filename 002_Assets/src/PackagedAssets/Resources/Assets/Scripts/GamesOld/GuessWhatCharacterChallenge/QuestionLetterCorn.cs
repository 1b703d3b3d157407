// The corn letter question.
public class QuestionLetterCorn
{
	// Seconds the answer plays before the question completes.
	public float performQuestionCompleteTime { get { return 6f; } }
}
