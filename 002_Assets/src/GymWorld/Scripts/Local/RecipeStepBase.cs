/*
 * Default step whose inactive and active texts are empty; subclasses override both, and dispose
 * does nothing.
 */
using UnityEngine;

public class RecipeStepBase
{
	
	public RecipeStepBase ()
	{
		
	}
	
	public virtual string textInactive
	{
		get { return string.Empty; }
	}
	
	public virtual string textActive
	{
		get { return string.Empty; }
	}
	
	public void dispose ()
	{
		
	}
}
