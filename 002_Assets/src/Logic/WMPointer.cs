/*
 * Tracks one touch or mouse pointer through a press. Callers feed screen coordinates into begin,
 * move and end, which update the origin, current, previous and per-event delta points and the
 * lines drawn from them. Each move classifies a swipe direction from the offset to the origin
 * unless the pointer is marked consumed. update must run each frame with the elapsed time so
 * deltaLine spans only recent movement. The same point and line objects are kept for the pointer's
 * life, and accessors hand out those shared instances.
 */
using UnityEngine;

public class WMPointer 
{ 
	#region members
	private const float _DELTA_ALLOWANCE = 50f;
	/// <summary>
	/// Seconds between moves of the delta line's start point in update.
	/// </summary>
	private const float _DELTA_TIMEOUT = 0.2f;

	private WMPoint _origin = 				new WMPoint(0, 0, 0);
	private WMPoint _last = 				new WMPoint(0, 0, 0);
	private WMPoint _delta = 				new WMPoint(0, 0, 0);
	private WMPoint _current = 				new WMPoint(0, 0, 0);
	/// <summary>
	/// Scratch point reused by the viewport conversions and by the swipe test.
	/// </summary>
	private WMPoint _workPoint = 			new WMPoint(0, 0, 0);
	private WMLine _motionDelta = 				new WMLine(0, 0, 0, 0);
	private WMLine _line =					new WMLine(0, 0, 0, 0);
	private WMLine _deltaLine =				new WMLine(0, 0, 0, 0);
	private INPUT_PHASE _phase;
	private POINTER_SWIPE _swipe;
	private float _timer = 					_DELTA_TIMEOUT;
	/// <summary>
	/// Set by each update so that the next deltaLine read snaps the line's end to the current point
	/// once.
	/// </summary>
	private bool _resetDeltaLine =			true;

	private string _id;
	private int _index;
	private bool _consumed;
	private bool _down;

	/// <summary>
	/// Shared by all pointers and found once, by the GameObject name UICamera, on the first
	/// construction.
	/// </summary>
	static private Camera _uiCamera = null;
	#endregion 

	#region constructor
	public WMPointer(string pId, int pIndex)
	{
		_id = pId;
		_index = pIndex;
		_phase = INPUT_PHASE.UP;
		_swipe = POINTER_SWIPE.NONE;
		_consumed = false;
		_down = false;

		if (_uiCamera == null)
			_uiCamera = GameObject.Find("UICamera").GetComponent<Camera>();
	}
	#endregion

	#region public API
	/// <summary>
	/// Once disposed, the fields are null, so any later begin, move or end throws a
	/// NullReferenceException.
	/// </summary>
	public void dispose()
	{
		_motionDelta.dispose();
		_motionDelta = null;

		_workPoint = null;
		_origin = null;
		_current = null;
		_last = null;
		_delta = null;

		_line.dispose();
		_line = null;

		_deltaLine.dispose();
		_deltaLine = null;
	}

	#region accessors


	public INPUT_PHASE phase
	{ get { return _phase; } }

	public WMPoint originPos
	{ get { return _origin; } }
	public WMPoint currentPos
	{ get { return _current; } }
	public WMPoint last
	{ get { return _last; } }
	public WMPoint deltaPos
	{ get { return _delta; } }

	public WMLine line
	{ get { return _line; } }
	public POINTER_SWIPE swipe
	{ get { return _swipe; } }

	public bool consumed
	{ 	get { return _consumed; } 
		set  { _consumed = value; }
	}
	public bool down
	{ get { return _down; } }

	public string id
	{ get { return _id; } }
	public int index
	{	get { return _index; }
		set { _index = value; }
	}

	public WMLine motionDelta
	{ get { return _motionDelta; } }

	public WMLine deltaLine
	{ 	get {
			// The snap happens at most once per update cycle, however often deltaLine is read.
			if (_resetDeltaLine)
			{
				_deltaLine.endToPoint(_current);
				_resetDeltaLine = false;
			}
			return _deltaLine;
		}
	}

	#endregion
		
	/// <summary>
	/// Goes through Camera.ScreenToWorldPoint on the UI camera, where pZ is the distance in front
	/// of that camera.
	/// </summary>
	public WMPoint viewportAtXYZ(float pX, float pY, float pZ)
	{
		return _workPoint.toVector3(_uiCamera.ScreenToWorldPoint(new Vector3(pX, pY, pZ)));
	}

	public WMPoint viewportAtZ(float pZ)
	{
		return _workPoint.toVector3(_uiCamera.ScreenToWorldPoint(new Vector3(_current.x, 
																			 _current.y, 
																			 pZ)));
	}
	#endregion

	#region event controlling
	public void begin(float pX, float pY)
	{
		// Stored pointer positions always have z set to 0.
		_origin.to(pX, pY, 0);
		_current.toPoint(_origin);
		_last.toPoint(_origin);
		_delta.to(0,0,0);

		_line.to(_origin, _current);
		_deltaLine.to(_origin, _current);
		_motionDelta.to(_origin, _current);
		
		// A new press clears consumed, so swipe detection resumes.
		_consumed = false;
		_down = true;

		_phase = INPUT_PHASE.DOWN;  
		_swipe = POINTER_SWIPE.NONE;
	}

	public void move(float pX, float pY)
	{
		_updateInfo(pX, pY);
		
		_phase = INPUT_PHASE.MOVE;
		_testSwipe();
		_line.endToPoint(_current);
	}

	public void end(float pX, float pY)
	{
		_down = false;
		_phase = INPUT_PHASE.UP;

		_updateInfo(pX, pY);

		// The swipe is cleared on release, so it reads NONE after end.
		_swipe = POINTER_SWIPE.NONE;
		_line.endToPoint(_current);
	}

	private void _testSwipe()
	{
		if (!_consumed)
        {
			// The offset is origin minus current, so a positive x means the pointer moved left.
			// For example, origin (100,50) and current (60,55) give (40,-5): |40| >= 25 and 5 <
			// 40, so the result is LEFT. An exact diagonal such as (30,30) fails both strict
			// comparisons and gives NONE.
			_workPoint.to(_origin.x - _current.x, _origin.y - _current.y, 0);

			if (Mathf.Abs(_workPoint.x) >= 25f &&
			    Mathf.Abs(_workPoint.y) < Mathf.Abs(_workPoint.x))
			{
				if (_workPoint.x > 0)
					_swipe = POINTER_SWIPE.LEFT;
				else 
					_swipe = POINTER_SWIPE.RIGHT;
			}
			else if (Mathf.Abs(_workPoint.y) >= 25f &&
			    Mathf.Abs(_workPoint.x) < Mathf.Abs(_workPoint.y))
			{
				if (_workPoint.y > 0)
					_swipe = POINTER_SWIPE.UP;
				else 
					_swipe = POINTER_SWIPE.DOWN;
			}
			else
				_swipe = POINTER_SWIPE.NONE;
		}
		else
			_swipe = POINTER_SWIPE.NONE;
	}

	private void _updateInfo(float pX, float pY)
	{
		// Current is copied into last before it is overwritten, so delta is the movement since the
		// previous event.
		_last.toPoint(_current);
		_current.to(pX, pY, 0);
		_delta.toPoint(_current);
		_delta.subtractPoint(_last);
		
		_deltaLine.to(_origin, _current);
		// motionDelta keeps its start point while its end follows the pointer, whereas deltaLine
		// restarts from the origin on every event.
		_motionDelta.to(_motionDelta.p1, _current);
	}
	#endregion

	#region frame update

	public void update(float dt)
	{
		_resetDeltaLine = true;
		// With dt at 0.016, the timer first drops below zero on the 13th frame (0.2 - 13 * 0.016 =
		// -0.008). The line's start then jumps to the current point and the timer resets to a full
		// 0.2.
		_timer -= dt;

		if (_timer < 0)
		{
			_timer = _DELTA_TIMEOUT;
			_deltaLine.originToPoint(_current);
		}
	}
	#endregion
}
