// The carrot letter question.
public class QuestionLetterCarrot
{
	// Seconds the answer plays before the question completes.
	public float performQuestionCompleteTime { get { return 6f; } }
}
