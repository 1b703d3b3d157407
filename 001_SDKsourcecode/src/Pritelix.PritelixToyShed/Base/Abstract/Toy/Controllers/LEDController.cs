/*
 * Abstract toy controller that passes its alias and toy to ToyController and leaves LED updates to
 * subclasses.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Pritelix.Platform.Toy
{
    abstract class LEDController : ToyController, ILEDController
	{
        #region Constructor
        public LEDController(string alias, PritelixToy toy) : base(alias, toy) { }
        #endregion

        /// <summary>
        /// Each string key maps to a double state value.
        /// </summary>
        public abstract void SetLEDsState(Dictionary<string, double> newLEDStates);
    }
}
