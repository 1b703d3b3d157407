// The broccoli colour question.
public class QuestionWordBroccoli
{
	// Seconds the answer plays before the question completes.
	public float performQuestionCompleteTime { get { return 6f; } }
}
