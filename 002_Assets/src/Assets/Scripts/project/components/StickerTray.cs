/*
 * Builds a tray holding a vertical column of five randomly chosen sticker icons over a background
 * and resolves which sticker a mouse pointer is over. Both input methods convert the pointer into
 * a viewport point and test it against the tray's bounds, widened by padding. Only then do they
 * look at individual icons.
 */
using UnityEngine;

public class StickerTray : UIImageElement
{
    // PRIVATE STATIC CONST
    private const float _STICKER_SPACING = 80;
    private const int _STICKER_COUNT = 5;
    private const float _INPUT_PADDING = 150;

    /// <summary>
    /// Scratch point reused for every pointer query, so each call overwrites its value.
    /// </summary>
    private WMPoint _workPoint1;
    private SpriteElement _background;
    private StickerIcon[] _stickers;
    private WMTweener _tweener;

    public StickerTray(WMTweener tween, float x, float y) : base(ASSET.NONE, SPRITE.NONE, "StickerTray", x, y, 0)
    {
        _tweener = tween;
        _workPoint1 = new WMPoint(0, 0, 0);

        _background = addElement(new SpriteElement(ASSET.NONE, SPRITE.stickers_scrolldown_bg, "StickerTrayBackground", 0, 0, 0.1f));
        width = _background.width;
        height = _STICKER_SPACING * _STICKER_COUNT;

        // a column of random stickers to pick from
        StickerType[] types = WMUtils.getEnumArray<StickerType>();
        _stickers = new StickerIcon[_STICKER_COUNT];
        for (int i = 0; i < _STICKER_COUNT; i++)
        {
            StickerType stickerType = types[SoltaRa.instance.random.getRandomInt(1, types.Length - 1)];
            // Offsets run (i - 2) * 80, so the five stickers sit at -160, -80, 0, 80 and 160,
            // centred on the tray.
            _stickers[i] = addElement(new StickerIcon(_tweener, stickerType, 0, (i - (_STICKER_COUNT - 1) * 0.5f) * _STICKER_SPACING, -0.1f));
        }
    }

    public override void dispose()
    {
        base.dispose();

        for (int i = 0; i < _stickers.Length; i++)
        {
            _stickers[i] = null;
        }

        _stickers = null;
        _workPoint1 = null;
        _tweener = null;
    }

    public override void update(float dt)
    {
        base.update(dt);
    }

    public void handleInput(INPUT_TYPE inputType, INPUT_PHASE inputPhase, WMPointer pointer)
    {
        if (inputType != INPUT_TYPE.MOUSE) return;

        // The point is computed and tested against the tray, but no input phase acts on it yet.
        _workPoint1.toPoint(pointer.viewportAtXYZ(pointer.currentPos.x, pointer.currentPos.y, pointer.currentPos.z));

        if (contains(_workPoint1.x, _workPoint1.y))
        {
            switch (inputPhase)
            {
                case INPUT_PHASE.DOWN:
                case INPUT_PHASE.MOVE:
                    break;
                case INPUT_PHASE.UP:
                    break;
            }
        }
    }

    public StickerType getStickerTypeOfIconThatContainsInput(WMPointer pointer)
    {
        StickerType stickerType = StickerType.None;
        _workPoint1.toPoint(pointer.viewportAtXYZ(pointer.currentPos.x, pointer.currentPos.y, pointer.currentPos.z));
        if (contains(_workPoint1.x, _workPoint1.y))
        {
            // Subtracting the tray position turns the point into tray-local coordinates, the space
            // the stickers were placed in. If several icons contain the point, the last one in the
            // array wins. The method returns None when no icon matches.
            _workPoint1.subtractPoint(pos);
            for (int i = 0; i < _stickers.Length; i++)
            {
                if (_stickers[i].contains(_workPoint1.x, _workPoint1.y))
                {
                    stickerType = _stickers[i].type;
                }
            }
            return stickerType;
        }
        return StickerType.None;
    }

    public bool contains(float x, float y)
    {
        // The padding adds 75 on each side; for a 300-wide tray, x must lie strictly within 225 of
        // the centre. Points exactly on the edge count as outside.
        if (x > this.x - (width + _INPUT_PADDING) * 0.5f && x < this.x + (width + _INPUT_PADDING) * 0.5f
            && y > this.y - (height + _INPUT_PADDING) * 0.5f && y < this.y + (height + _INPUT_PADDING) * 0.5f)
        {
            return true;
        }
        
        return false;
    }
}
