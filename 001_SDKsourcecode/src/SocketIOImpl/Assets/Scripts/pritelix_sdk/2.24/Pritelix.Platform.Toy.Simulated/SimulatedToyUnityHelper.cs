/*
 * A MonoBehaviour that relays Unity's per-frame Update call as the UnityUpdate event, so code that
 * is not a MonoBehaviour can run once per frame.
 */
using System;
using Com.Pritelix.Platform.Creator.Protocol;
using UnityEngine;


namespace Pritelix.Platform.Toy.Simulated
{
	internal class SimulatedToyUnityHelper : MonoBehaviour
	{

		public SimulatedToyUnityHelper()
		{
		}

		public event EventHandler UnityUpdate;
		private void Update()
		{
			if (UnityUpdate != null)
			{
				UnityUpdate(this, EventArgs.Empty);
			}
		}
	}
}
