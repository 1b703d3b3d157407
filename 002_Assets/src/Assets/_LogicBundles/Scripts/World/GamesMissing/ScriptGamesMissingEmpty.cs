/*
 * Passes a WorldGamesMissing to the base Script and adds no behavior of its own.
 */
using UnityEngine;

public class ScriptGamesMissingEmpty : Script
{
	public ScriptGamesMissingEmpty(WorldGamesMissing pWorld): base(pWorld)
	{}
}
