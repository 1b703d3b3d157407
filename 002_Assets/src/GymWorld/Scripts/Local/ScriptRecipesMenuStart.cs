
/// <summary>
/// Script whose only work of its own is calling _setScriptQueueEvents when it is constructed.
/// </summary>
public class ScriptRecipesMenuStart : Script
{
    // Constructor
    public ScriptRecipesMenuStart( WorldMode pWorld ) : base( pWorld )
    {
		 _setScriptQueueEvents();
    }
}
