/*
 * Holds three independent lists of active states for a piece of hardware: utensil, cookware and
 * food. Each set method inserts at index 0, so each single-value getter returns the newest state
 * not yet left, or NONE when its list is empty. Leaving a state removes its first matching entry
 * wherever it sits, so an older state shows again once the newer ones are gone. After dispose()
 * clears and nulls the lists, the list getters return null and the other members throw.
 */
using System.Collections.Generic;

public class HardwareStateInformation
{
	//--------------------------------------
	// VARIABLES
	//--------------------------------------
	
	protected List<STATE_UTENSIL> _stateUtensils;
	protected List<STATE_COOKWARE> _stateCookwares;
	protected List<STATE_FOOD> _stateFoods;
	//--------------------------------------
	// CONSTRUCTOR
	//--------------------------------------
	public HardwareStateInformation()
	{
		_stateUtensils=new List<STATE_UTENSIL>();
		_stateCookwares=new List<STATE_COOKWARE>();
		_stateFoods=new List<STATE_FOOD>();
	}
	//--------------------------------------
	// GETTER/SETTERS
	//--------------------------------------
	public List<STATE_UTENSIL> stateUtensils							{get{return _stateUtensils;}}
	public List<STATE_COOKWARE> stateCookwares							{get{return _stateCookwares;}}
	public List<STATE_FOOD> stateFoods									{get{return _stateFoods;}}

	/// <summary>
	/// Example: setStateUtensil(KNIFE) then setStateUtensil(SPATULA) gives [SPATULA, KNIFE], so
	/// this returns SPATULA; leaveStateUtensil(SPATULA) makes it KNIFE again.
	/// </summary>
	public STATE_UTENSIL stateUtensil									{get{	return _stateUtensils.Count>0?_stateUtensils[0]:STATE_UTENSIL.NONE;}}
	public STATE_COOKWARE stateCookware									{get{	return _stateCookwares.Count>0?_stateCookwares[0]:STATE_COOKWARE.NONE;}}
	public STATE_FOOD stateFood											{get{	return _stateFoods.Count>0?_stateFoods[0]:STATE_FOOD.NONE;}}
	//--------------------------------------
	// PUBLIC
	//--------------------------------------
	public void dispose()
	{
		_stateFoods.Clear();
		_stateUtensils.Clear();
		_stateCookwares.Clear();
		_stateFoods=null;
		_stateCookwares=null;
		_stateUtensils=null;
	}
	//--------------------------------------
	// GETTER/SETTERS
	//--------------------------------------
	public bool hasActiveFoodState(STATE_FOOD state)			{	return _stateFoods.Contains(state);		}
	public bool hasActiveUtensilState(STATE_UTENSIL state)		{	return _stateUtensils.Contains(state);	}
	public bool hasActiveCookwareState(STATE_COOKWARE state)	{	return _stateCookwares.Contains(state);	}
	
	public bool hasNoFoodState()								{	return _stateFoods.Count==0;			}
	public bool hasNoCookwareState()							{	return _stateCookwares.Count==0;		}
	public bool hasNoUtensilState()								{	return _stateUtensils.Count==0;			}
	
	/// <summary>
	/// Duplicates are kept: setting the same state twice needs two leave calls before
	/// hasActiveFoodState returns false.
	/// </summary>
	public void setStateFood(STATE_FOOD state)					{	_stateFoods.Insert(0,state);											}
	/// <summary>
	/// List.Remove takes out only the first match and does nothing when the state is absent.
	/// </summary>
	public void leaveStateFood(STATE_FOOD state)				{	_stateFoods.Remove(state);												}
	
	public void setStateUtensil(STATE_UTENSIL state)			{	_stateUtensils.Insert(0,state);											}
	public void leaveStateUtensil(STATE_UTENSIL state)			{	_stateUtensils.Remove(state);											}
	
	public void setStateCookware(STATE_COOKWARE state)			{	_stateCookwares.Insert(0,state);										}
	public void leaveStateCookware(STATE_COOKWARE state)		{	_stateCookwares.Remove(state);											}
}
