// The "made from milk" question.
public class QuestionWordCheese
{
	// Seconds the answer plays before the question completes.
	public float performQuestionCompleteTime { get { return 10f; } }
}
