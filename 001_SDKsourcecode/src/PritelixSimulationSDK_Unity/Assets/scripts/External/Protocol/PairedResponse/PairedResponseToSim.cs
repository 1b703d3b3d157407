/*
 * Serializable holder for a pairing reply with a paired flag, a simulation session ID and an error
 * message, each a plain get/set property over its own private field.
 */
namespace Com.Pritelix.Platform.Creator.Protocol {
  [global::System.Serializable]
  public partial class PairedResponseToSim  {
    /// <summary>
    /// Leaves the flag false and both strings null until they are set.
    /// </summary>
    public PairedResponseToSim() {}
        
    private bool _IsPaired;
    public bool IsPaired
    {
      get { return _IsPaired; }
      set { _IsPaired = value; }
    }
    private string _SimulationSessionID;
    public string SimulationSessionID
    {
      get { return _SimulationSessionID; }
      set { _SimulationSessionID = value; }
    }
    private string _ErrorMessage;
    public string ErrorMessage
    {
      get { return _ErrorMessage; }
      set { _ErrorMessage = value; }
    }
  }
  
}
