// The "it is round" question about the burger.
public class QuestionWordBurger
{
	// Seconds the answer plays before the question completes.
	public float performQuestionCompleteTime { get { return 10f; } }
}
