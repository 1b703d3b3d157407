/// <summary>
/// Holds one recipe's preview data: number and name strings, a start voice clip and the recipe
/// whose steps it exposes. Subclasses set every field in their constructors, and this class only
/// reads them back.
/// </summary>
public class RecipePreviewBase
{
	protected string _recipeNumber;
	protected string _recipeName;
	protected SOUND _startVO;
	protected RecipeBase _recipe;
	
	public RecipePreviewBase()
	{}

	/// <summary>
	/// The owned recipe is disposed before its reference is dropped, so the recipe is released
	/// along with its preview.
	/// </summary>
	public virtual void dispose()
	{
		_recipeNumber = null;
		_recipeName = null;
		_recipe.dispose();
		_recipe = null;
	}
	
	public string getRecipeNumber()
	{
		return _recipeNumber;
	}
	
	public string getRecipeName()
	{
		return _recipeName;
	}
	
	public RecipeBase getRecipe()
	{
		return _recipe;
	}
	
	public RecipeStepBase[] getRecipeSteps()
	{
		return _recipe.getRecipeSteps();
	}
	
	public SOUND getStartVO()
	{
		return _startVO;
	}

}
