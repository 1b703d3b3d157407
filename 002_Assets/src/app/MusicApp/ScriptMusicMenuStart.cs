/*
 * Music menu start script that queues its events right after base construction.
 */
using UnityEngine;

public class ScriptMusicMenuStart : Script
{
	public ScriptMusicMenuStart(WorldMode pWorld)
		: base(pWorld)
	{
		_setScriptQueueEvents();
	}
}
