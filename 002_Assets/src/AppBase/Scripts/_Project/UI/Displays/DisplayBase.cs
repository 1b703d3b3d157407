/*
 * A base for sprite elements that re-render from a cloud value. Each instance listens on SoltaRa's
 * dispatcher for UPDATE_DISPLAY. It calls _refresh only when the event's value equals the CLOUD id
 * from _updateValue and the display isn't locked. Subclasses override _updateValue and _refresh,
 * and this constructor already calls _refresh once, before the subclass constructor body runs.
 */
using UnityEngine;

public class DisplayBase : SpriteElement {
    public DisplayBase(WMTweener tween, ASSET asset = ASSET.NONE, SPRITE sprite = SPRITE.NONE, string id = "DisplayBase", float x=0, float y=0, float z=0, float rotX=0, float rotY=0, float rotZ=0, float scale=1, float scaleX=0, float scaleY=0, float scaleZ=0) : base(asset, sprite, id, x, y, z, rotX, rotY, rotZ, scale, scaleX, scaleY, scaleZ) {
        _locked = false;

        _tween = tween;
        
        // This call runs the subclass override before the subclass's own fields are assigned, so
        // overrides must handle null members.
        _refresh();
	}

    public override void dispose() {
		_tween = null;
		base.dispose();
	}

    // Overrides.
    protected virtual CLOUD _updateValue() {
        return CLOUD.BOOL_AGE_GATE_LEARN_MORE;
    }

    // Event handlers.
    protected override void _addEventListeners() {
        base._addEventListeners();
        // The same handler must be removed in _removeEventListeners; otherwise it stays registered
        // on the shared dispatcher.
        SoltaRa.instance.dispatcher.addEventListener(EVENT.UPDATE_DISPLAY, _onEventUpdateDisplay);
    }
    
    // Event handlers.
    protected override void _removeEventListeners() {
        base._removeEventListeners();
        SoltaRa.instance.dispatcher.removeEventListener(EVENT.UPDATE_DISPLAY, _onEventUpdateDisplay);
    }
    
    // Cloud event handlers.
    protected void _onEventUpdateDisplay(WMEvent pEvent) {
        if (_locked) {
            return;
        }
        
        // Example: a display whose _updateValue is INT_PERCENT_DOWNLOAD refreshes only for events
        // whose value equals that id cast to int, and ignores all other ids.
        if (pEvent.data.getInt("value") == (int)_updateValue()) {
            _refresh();
        }
    }
    
	protected virtual void _refresh() {
    }

    // ========================================================================= //
    // Public methods.
    // ========================================================================= //

    public void doLock() {
        _locked = true;
    }

    /// <summary>
    /// Unlocking does not refresh by itself; the display stays as it was until the next matching
    /// event.
    /// </summary>
    public void doUnlock() {
        _locked = false;
    }

    // ========================================================================= //
    // Private properties.
    // ========================================================================= //

    protected bool _locked;

    protected WMTweener _tween;
}
