/*
 * A draggable sticker icon. addPosition moves it by a drag step and records that step, and
 * applyVelocity turns the last step into velocity when the icon is released. contains hit-tests a
 * point and wiggles the icon when the point first enters it.
 */
using UnityEngine;

public class StickerIcon : UIImageElement
{
    private const float _FRICTION = 0.9f;

    private Vector3 _lastPosition;
    private Vector3 _currentPosition;
    private WMTweener _tweener;
    private bool _flagContainsInput;
    private StickerType _type;
    public StickerType type { get { return _type; } }

    public StickerIcon(WMTweener tweener, StickerType type, float x, float y, float z) : base(ASSET.NONE, Sticker.getSpriteFromStickerType(type), "StickerIcon", x, y, z)
    {
        _tweener = tweener;
        _type = type;
        _lastPosition = _currentPosition = _pos.vector3;
    }

    public override void dispose()
    {
        _tweener.stop(this);

        base.dispose();

        _tweener = null;
    }

    public override void update(float dt)
    {
        base.update(dt);
    }

    /// <summary>
    /// Velocity is zeroed while dragging, so the icon follows only the input. For example, an icon
    /// at (10, 5) moved by (4, -3) records both positions, and a later applyVelocity sets the
    /// velocity to (4, -3, 0).
    /// </summary>
    public void addPosition(float x, float y)
    {
        _setVelocity(0, 0);
        _lastPosition = _pos.vector3;
        _pos.addTo(x, y, 0);
        _currentPosition = _pos.vector3;
    }

    private void _setVelocity(float x, float y)
    {
        _velocity.to(x, y, 0);
    }

    public void applyVelocity()
    {
        _velocity.to(_currentPosition.x - _lastPosition.x, _currentPosition.y - _lastPosition.y, 0);
    }

    public bool contains(float x, float y)
    {
        if (x > this.x - width * 0.5f && x < this.x + width * 0.5f
            && y > this.y - height * 0.5f && y < this.y + height * 0.5f)
        {
            // The wiggle fires only on entry. Any miss resets the flag, so the next entry wiggles
            // again.
            if (!_flagContainsInput)
            {
                _flagContainsInput = true;
                wiggle();
            }
            return true;
        }
        _flagContainsInput = false;
		return false;
    }

    public void wiggle()
    {
        WMTweenUtils.jiggleRotation(this, _tweener, 0.5f, 0.2f, 0);
    }
}
