// The broccoli letter question.
public class QuestionLetterBroccoli
{
	// Seconds the answer plays before the question completes.
	public float performQuestionCompleteTime { get { return 6f; } }
}
