using System.Collections.Generic;

/// <summary>
/// Base for sprites tied to one toy item. It tracks an OFF/ON/LEAVING stage and reports enter and
/// leave completion for that item.
/// </summary>
public class RFIDElement : SpriteElement
{
	#region Protected enums
	protected enum RFID_STAGE_STATE
	{
		OFF,
		ON,
		LEAVING
	}
	#endregion Protected enums
	
	#region Protected vars
	protected List<RFID_ACTION> _actionQueue;
	protected RFID_STAGE_STATE _rfidStageState;
	protected Hardware _hardware;
	protected TOY_ITEM _toyItem;
	#endregion Protected vars
	
	#region Life cycle
	/// <summary>
	/// Initializes a new instance of the <see cref="RFIDElement"/> class.
	/// </summary>
	/// <param name="hardware">The RFID hardware.</param>
	/// <param name="toyItem">The toy item.</param>
	/// <param name="asset">Asset.</param>
	/// <param name="sprite">Sprite.</param>
	/// <param name="id">Identifier.</param>
	/// <param name="x">The x coordinate.</param>
	/// <param name="y">The y coordinate.</param>
	/// <param name="z">The z coordinate.</param>
	/// <param name="rotX">The x coordinate rotation relative to this object's registration point, in degrees.</param>
	/// <param name="rotY">The y coordinate rotation relative to this object's registration point, in degrees.</param>
	/// <param name="rotZ">The z coordinate rotation relative to this object's registration point, in degrees.</param>
	/// <param name="scale">The amount of uniform scaling applied to the display object. This sets both <c>sceleX</c> and <c>scaleY</c> to the same value. <c>scaleZ</c> is unaffected.</param>
	/// <param name="scaleX">The horizontal scale of the display object.</param>
	/// <param name="scaleY">The vertical scale of the display object.</param>
	/// <param name="scaleZ">The z-axis scale of the display object.</param>
	public RFIDElement(Hardware hardware, TOY_ITEM toyItem, ASSET asset, SPRITE sprite, string id = "RFIDElement", float x = 0, float y = 0, float z = 0, float rotX = 0, float rotY = 0, float rotZ = 0, float scale = 1, float scaleX = 1, float scaleY = 1, float scaleZ = 1) : base(asset, sprite, id, x, y, z, rotX, rotY, rotZ, scale, scaleX, scaleY, scaleZ)
	{
		_hardware = hardware;
		_toyItem = toyItem;
		// Every instance starts OFF and hidden. Only the completion handlers move it to ON or back
		// to OFF.
		_rfidStageState = RFID_STAGE_STATE.OFF;
		
		visible = false;
	}
	
	/// <summary>
	/// Releases the resources used by this <see cref="RFIDElement"/> object.
	/// </summary>
	public override void dispose()
	{
		base.dispose(); // Sprite disposed

		_hardware = null;
	}
	#endregion Life cycle
	
	#region Public API
	/// <summary>
	/// Determines whether this <see cref="RFIDElement"/> is turned on.
	/// </summary>
	/// <returns><c>true</c> if this <see cref="RFIDElement"/> is on; otherwise, <c>false</c>.</returns>
	public bool isOn
    {
		get { return _rfidStageState == RFID_STAGE_STATE.ON; }
    }
	
	/// <summary>
	/// Determines whether this <see cref="RFIDElement"/> is in the leaving stage.
	/// </summary>
	/// <returns><c>true</c> if this <see cref="RFIDElement"/> is in the leaving state; otherwise, <c>false</c>.</returns>
	public bool isLeaving
    {
		// LEAVING is never assigned in this class; only a subclass can put the element in that
		// stage.
		get { return _rfidStageState == RFID_STAGE_STATE.LEAVING; }
    }
	
	/// <summary>
	/// Determines whether this <see cref="RFIDElement"/> is turned off.
	/// </summary>
	/// <returns><c>true</c> if this <see cref="RFIDElement"/> is off; otherwise, <c>false</c>.</returns>
	public bool isOff
    {
		get { return _rfidStageState == RFID_STAGE_STATE.OFF; }
    }
	
	public TOY_ITEM toyItem
	{
		get { return _toyItem; }
	}
	#endregion Public API

	#region Event handlers
	/// <summary>
	/// An override that skips base must set ON and raise itemEnterComplete itself, or isOn stays
	/// false and listeners are never told.
	/// </summary>
	protected virtual void _handleEnterComplete(params System.Object[] parameters)
	{
		// The stage changes before the event fires, so listeners that read isOn already see true.
		_rfidStageState = RFID_STAGE_STATE.ON;

        ConstantsEvent.itemEnterComplete(_toyItem);
    }

    /// <summary>
    /// An override that skips base must set OFF and raise itemLeaveComplete itself.
    /// </summary>
    protected virtual void _handleLeaveComplete(params System.Object[] parameters)
    {
		// The stage changes before the event fires, so listeners already see isOff as true.
		_rfidStageState = RFID_STAGE_STATE.OFF;

        ConstantsEvent.itemLeaveComplete(_toyItem);
    }
	#endregion Event handlers

}
