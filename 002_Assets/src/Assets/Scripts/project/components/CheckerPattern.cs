/*
 * Tiles one checker sprite with a 4-by-4 grid of apple and carrot icons and keeps the tile
 * wrapping across the stage as it moves. The tile also makes those icons pulse in a
 * squash-and-stretch pattern. The constructor lays out the icons in checkerboard order and sets
 * the first pulse interval for the chosen pattern. Each update first shifts the position by a
 * whole grid when the tile leaves the stage, then derives the tile's global grid index from that
 * position and counts down the pulse timer. When the timer fires, one group of icons is chosen and
 * each gets three scale tweens.
 */
using UnityEngine;
using System.Collections.Generic;

public class CheckerPattern : SpriteElement
{
    // PRIVATE STATIC CONST
    private const int _ICON_W = 4;
    private const int _ICON_H = 4;
    private const float _PULSE_ALTERNATE = 1.25f;
    private const float _PULSE_ALTERNATE_HALF = _PULSE_ALTERNATE * 0.5f;
    private const float _PULSE_CASCADE = 0.04f;
    /// <summary>
    /// Number of diagonal steps in one cascade cycle (32 here); at 0.04 s per step, a full sweep
    /// takes 1.28 s.
    /// </summary>
    private const int _PULSE_CASCADE_MOD = 8 * _ICON_W;
    private const float _PULSE_PHASE_TIME = 0.2f;
    private const float _PULSE_WIDE = 1.13f;
    private const float _PULSE_THIN = 0.87f;

    // PRIVATE MEMBERS
    private Element[] _icons;
    private Dictionary<string, float> _pulseDict1;
    private Dictionary<string, float> _pulseDict2;
    private Dictionary<string, float> _pulseDict3;
    private WMTweener _tween;
    private SpriteElement _checker;
    private PULSE_PATTERN _pulse;
    private float _pulseTimer;
    private int _cascadeValue;
    private int _cascadeDir;
    private float _boundsX;
    private float _boundsY;
    private int _numX;
    private int _numY;
    private int _originX;
    private int _originY;

    // CONSTRUCTOR/DISPOSE
    public CheckerPattern(
        CHECKER_PATTERN pCheckerPattern,
        PULSE_PATTERN pPulsePattern,
        float pX,
        float pY,
        float pAngle,
        WMTweener pTween,
        int pNumX,
        int pNumY,
        CHECKER_COLOR pColor
        ) :
        base(ASSET.NONE, SPRITE.NONE, "CheckerPattern", pX, pY, 0, 0, 0, 0, 1, 0, 0, 0)
    {
        _tween = pTween;
        _pulse = pPulsePattern;
        _numX = pNumX;
        _numY = pNumY;

        // The checker sprite's size sets the size of one pattern tile and the icon cell size. Its
        // visibility later gates every pulse.
        _checker = addElement(new SpriteElement(ASSET.NONE, SPRITE.test_triangles, "Checker", 0, 0, 0, 0, 0, 0, 1, 0, 0, 0));
        _boundsX = _checker.width;
        _boundsY = _checker.height;

        // icons: white on a coloured background, grey on the white one
        // the one pattern, CHECKER_PATTERN.APPLE_CARROT
        bool whiteIcons = pColor != CHECKER_COLOR.WHITE_ORIGINAL;
        // Index 0 goes to squares where i+j is even and index 1 to odd squares, which are the same
        // two groups the alternate pulse uses.
        SPRITE[] iconSprites = whiteIcons
            ? new SPRITE[] { SPRITE.veg_white_apple_big, SPRITE.veg_white_carrot_big }
            : new SPRITE[] { SPRITE.ui_bg_apple_big_grey, SPRITE.ui_bg_carrot_big_grey };

        // one type on the even squares, the other on the odd ones
        _icons = new Element[_ICON_W * _ICON_H];
        float cellW = _boundsX / _ICON_W;
        float cellH = _boundsY / _ICON_H;
        for (int i = 0; i < _ICON_H; i++)
        {
            for (int j = 0; j < _ICON_W; j++)
            {
                // Icons are centred in their cells around the tile's origin; with a 400-wide
                // checker, cellW is 100, so j=0 sits at -150 and j=3 at 150.
                _icons[i * _ICON_W + j] = addElement(new SpriteElement(ASSET.NONE, iconSprites[(i + j) % 2], "Icon",
                    (j + 0.5f) * cellW - _boundsX * 0.5f, (i + 0.5f) * cellH - _boundsY * 0.5f, -0.1f, 0, 0, -pAngle, 1, 0, 0, 0));
            }
        }

        _pulseDict1 = new Dictionary<string, float>() { { "scaleX", _PULSE_WIDE }, { "scaleY", _PULSE_THIN } };
        _pulseDict2 = new Dictionary<string, float>() { { "scaleX", _PULSE_THIN }, { "scaleY", _PULSE_WIDE } };
        _pulseDict3 = new Dictionary<string, float>() { { "scaleX", 1f }, { "scaleY", 1f } };

        _cascadeValue = 0;
        // The first cascade fires after 0.04 s and the alternate pattern's first pulse after 1.25
        // s. Left patterns step the cascade forward and right patterns step it backward. The
        // default branch covers ALTERNATE_TYPE, where _cascadeDir is never read.
        switch (_pulse)
        {
            case PULSE_PATTERN.CASCADE_TOP_LEFT:
            case PULSE_PATTERN.CASCADE_BOTTOM_LEFT:
                _cascadeDir = 1;
                _pulseTimer = _PULSE_CASCADE;
                break;
            case PULSE_PATTERN.CASCADE_TOP_RIGHT:
            case PULSE_PATTERN.CASCADE_BOTTOM_RIGHT:
                _cascadeDir = -1;
                _pulseTimer = _PULSE_CASCADE;
                break;
            default:
                _cascadeDir = 1;
                _pulseTimer = _PULSE_ALTERNATE;
                break;
        }
    }

    public override void dispose()
    {
        // Base disposal runs first; afterwards only references are dropped, so no tween or element
        // is reached after this.
        base.dispose();

        _icons = null;
        _tween = null;
        _pulseDict1 = null;
        _pulseDict2 = null;
        _pulseDict3 = null;
        _checker = null;
    }

    public override void update(float dt)
    {
        base.update(dt);

        // tile
        if (_rootTransform.position.x > ConstantsApp.STAGE_WIDTH + _boundsX)
        {
            // Moving by the full width of _numX tiles wraps this copy to the far side of the grid,
            // so a row of copies covers the stage seamlessly.
            _pos.x -= _boundsX * _numX;
        }
        else if (_rootTransform.position.x < -ConstantsApp.STAGE_WIDTH - _boundsX)
        {
            _pos.x += _boundsX * _numX;
        }
        if (-_rootTransform.position.y > 560f + _boundsY)
        {
            _pos.y -= _boundsY * _numY;
        }
        else if (-_rootTransform.position.y < -560f - _boundsY)
        {
            _pos.y += _boundsY * _numY;
        }

        // pulse
        _originX = Mathf.FloorToInt(_pos.x / _boundsX);
        _originY = Mathf.FloorToInt(_pos.y / _boundsY);

        float oldTimer = _pulseTimer;
        _pulseTimer -= dt;

        switch (_pulse)
        {
            case PULSE_PATTERN.ALTERNATE_TYPE:
                // Odd squares pulse when the timer crosses the half mark (0.625 s), and even
                // squares pulse when it drops below zero. The two groups therefore alternate every
                // 0.625 s.
                if (oldTimer > _PULSE_ALTERNATE_HALF && _pulseTimer <= _PULSE_ALTERNATE_HALF)
                {
                    _checkAlternatePulse(1);
                }
                if (_pulseTimer < 0)
                {
                    _checkAlternatePulse(0);
                    _pulseTimer = _PULSE_ALTERNATE;
                }
                break;
            case PULSE_PATTERN.CASCADE_TOP_LEFT:
            case PULSE_PATTERN.CASCADE_TOP_RIGHT:
            case PULSE_PATTERN.CASCADE_BOTTOM_RIGHT:
            case PULSE_PATTERN.CASCADE_BOTTOM_LEFT:
                if (_pulseTimer < 0)
                {
                    _cascadePulse();
                    _pulseTimer = _PULSE_CASCADE;
                }
                break;
        }
    }

    /// <summary>
    /// pNum 0 selects squares with even i+j, and pNum 1 selects squares with odd i+j. The early
    /// return skips the tweens while the tile is off screen.
    /// </summary>
    private void _checkAlternatePulse(int pNum)
    {
        if (!_checker.spriteRenderer.isVisible) return;

        bool shouldBounce;
        for (int i = 0; i < _ICON_H; i++)
        {
            for (int j = 0; j < _ICON_W; j++)
            {
                shouldBounce = false;
                if (i % 2 == 0)
                {
                    if (j % 2 == 0 && pNum == 0)
                    {
                        shouldBounce = true;
                    }
                    else if (j % 2 != 0 && pNum == 1)
                    {
                        shouldBounce = true;
                    }
                }
                else
                {
                    if (j % 2 == 0 && pNum == 1)
                    {
                        shouldBounce = true;
                    }
                    else if (j % 2 != 0 && pNum == 0)
                    {
                        shouldBounce = true;
                    }
                }
                if (shouldBounce)
                {
                    _startBounce(_icons[i * _ICON_W + j]);
                }
            }
        }
    }

    private void _cascadePulse()
    {
        // In C#, % keeps the sign of the dividend, so stepping back from 0 gives -1; the loop
        // lifts it to 31.
        _cascadeValue = (_cascadeValue + _cascadeDir) % _PULSE_CASCADE_MOD;
        while (_cascadeValue < 0) { _cascadeValue += _PULSE_CASCADE_MOD; }
        // The cascade value advances before the visibility check, so an off-screen tile stays in
        // phase with visible ones.
        if (!_checker.spriteRenderer.isVisible) return;

        int tileGlobalX = 0;
        int tileGlobalY = 0;
        int sum = 0;
        for (int i = 0; i < _ICON_H; i++)
        {
            for (int j = 0; j < _ICON_W; j++)
            {
                tileGlobalX = _originX * _ICON_W + j;
                tileGlobalY = _originY * _ICON_H + i;
                switch (_pulse)
                {
                    case PULSE_PATTERN.CASCADE_TOP_LEFT:
                    case PULSE_PATTERN.CASCADE_BOTTOM_RIGHT:
                        // Both patterns in each pair use the same diagonal sum, and _cascadeDir
                        // decides which way the wave travels. For example, _originX=2, j=1 gives
                        // 9, and _originY=-1, i=0 gives -4, so x+y is 5 and x−y is 13.
                        sum = (tileGlobalX + tileGlobalY);
                        break;
                    case PULSE_PATTERN.CASCADE_TOP_RIGHT:
                    case PULSE_PATTERN.CASCADE_BOTTOM_LEFT:
                        sum = (tileGlobalX - tileGlobalY);
                        break;
                }
                // Negative sums are lifted into range first so they match the non-negative
                // _cascadeValue.
                while (sum < 0) { sum += _PULSE_CASCADE_MOD; }
                if (sum % _PULSE_CASCADE_MOD == _cascadeValue)
                {
                    _startBounce(_icons[i * _ICON_W + j]);
                }
            }
        }
    }

    /// <summary>
    /// The three target sets go to wide-and-thin (1.13/0.87), then thin-and-wide, then back to unit
    /// scale, each over 0.2 s.
    /// </summary>
    private void _startBounce(Element pElement)
    {
        _tween.tween(pElement, _PULSE_PHASE_TIME, _pulseDict1, true, EASE.EASE_OUT);
        _tween.tween(pElement, _PULSE_PHASE_TIME, _pulseDict2, false, EASE.EASE_OUT);
        _tween.tween(pElement, _PULSE_PHASE_TIME, _pulseDict3, false, EASE.EASE_OUT);
    }
}
