/*
 * Tracks whether an element is off stage, entering, on stage or leaving, and forwards the enter
 * and leave moves to the IStageElement. The element's performEnter or performLeave runs the move,
 * and the owner is expected to call completeEnter or completeLeave once it finishes. The state
 * starts at NONE.
 */
using UnityEngine;

public class StageManager  {


  protected enum STATE_STAGE { NONE, ON_STAGE, OFF_STAGE, ENTERING, LEAVING }

  protected STATE_STAGE _stateStage;

  IStageElement _stageElement;

  public StageManager(IStageElement stageElement){
    _stateStage = STATE_STAGE.NONE;
    _stageElement = stageElement;
  }

  /// <summary>
  /// Only ENTERING and LEAVING call the element; the two completed states just record the state.
  /// The target defaults to the zero vector when none is given.
  /// </summary>
  private void _setStateStage(STATE_STAGE state, Vector3 to = default(Vector3)){
    _stateStage = state;

    switch(_stateStage){
        case STATE_STAGE.ENTERING:
            _stageElement.performEnter(to);
            break;
        case STATE_STAGE.LEAVING:
            _stageElement.performLeave(to);
            break;
        case STATE_STAGE.ON_STAGE:
            break;
        case STATE_STAGE.OFF_STAGE:
            break;
    }
  }

  //__________________________________________________________ PUBLIC

  public void enter(Vector3 to){
    _setStateStage(STATE_STAGE.ENTERING, to);
  }

  public void leave(Vector3 to){
    _setStateStage(STATE_STAGE.LEAVING, to);
  }

  public void completeEnter(){
    _setStateStage(STATE_STAGE.ON_STAGE);
  }

  public void completeLeave(){
    _setStateStage(STATE_STAGE.OFF_STAGE);
  }
}
