// The carrot colour question.
public class QuestionWordCarrot
{
	// Seconds the answer plays before the question completes.
	public float performQuestionCompleteTime { get { return 6f; } }
}
