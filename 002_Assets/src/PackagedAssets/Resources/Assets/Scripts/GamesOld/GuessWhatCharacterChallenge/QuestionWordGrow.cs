// The "it grows" question (apple, carrot and corn grow clues).
public class QuestionWordGrow
{
	// Seconds the answer plays before the question completes.
	public float performQuestionCompleteTime { get { return 6f; } }
}
