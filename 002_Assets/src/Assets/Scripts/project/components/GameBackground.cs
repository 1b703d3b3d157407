/*
 * Draws the gameplay backdrop: a flat coloured square with a rotated holder in front of it, and
 * the holder is filled with a grid of CheckerPattern tiles. The constructor first picks the fill
 * colour. It then sizes the grid from a sample tile sprite that it creates and flags for deletion,
 * centres the holder on the origin and fills the holder with tiles. After that, update only
 * offsets the holder, so every tile scrolls together as one block along a fixed velocity.
 */
using UnityEngine;
using System;

public class GameBackground : Element
{
    // PRIVATE STATIC CONST
    private const float _ANGLE = 17;
    private const float _PULSE_RATE = 0.2f;

    // PRIVATE MEMBERS
    private SpriteElement _checkerHolder;
    private WMTweener _tween;
    private WMPoint _scrollRate;
    private float _checkerBoundsX;
    private float _checkerBoundsY;
    private int _checkerNumX;
    private int _checkerNumY;

    [AutoDoc("Background used in gameplay. Moves in a checkered pattern in a defined direction.")]
    public GameBackground(
        CHECKER_PATTERN pCheckerPattern,
        PULSE_PATTERN pPulsePattern,
        CHECKER_COLOR pColor,
        float pScrollAngle,
        float pScrollRate,
        WMTweener pTween
        ) : 
        base(ASSET.NONE, "Element", 0, 0, 0, 0, 0, 0, 1, 0, 0, 0)
    {
        _tween = pTween;

        Color color;

        // Any colour other than these three throws, so a new CHECKER_COLOR value needs its own
        // case here before a background can use it.
        switch (pColor)
        {
            case CHECKER_COLOR.BLUE:
                color = new Color(119f / 255f, 220f / 255f, 223f / 255f);
                break;
            case CHECKER_COLOR.GREEN:
                color = new Color(106f / 255f, 174f / 255f, 63f / 255f);
                break;
            case CHECKER_COLOR.WHITE_ORIGINAL:
                color = new Color(1, 1, 1);
                break;
            default:
                throw new System.Exception("[GameBackground] (new) Unhandled Color " + pColor);
        }

        addElement(new SpriteElement(ASSET.NONE, SPRITE.white_square, "Element", 0, 0, 2, 0, 0, 0, 1, 498, 280, 0))
                                                    .setColor(color.r, color.g, color.b, 1);

        _checkerHolder = addElement(new SpriteElement(ASSET.NONE, SPRITE.NONE, "CheckerHolder", 0, 0, 1, 0, 0, _ANGLE, 1, 0, 0, 0));

        // The velocity starts along +x with length pScrollRate and is then turned by pScrollAngle;
        // update scales it by dt each frame.
        _scrollRate = new WMPoint(pScrollRate, 0, 0);
        _scrollRate.rotate(pScrollAngle);

        // A sample tile is added only to read its width and height. doDelete then flags it for
        // removal, so it never stays in the grid.
        SpriteElement asset = addElement(new SpriteElement(ASSET.NONE, SPRITE.test_triangles, "Element", 0, 0, 0, 0, 0, 0, 1, 0, 0, 0));
        _checkerBoundsX = asset.width;
        _checkerBoundsY = asset.height;
        asset.doDelete = true; asset = null;

        // The extra columns and rows give slack beyond the visible area. For example, a tile 100
        // wide on a stage 1000 wide gives 10 + 3 = 13 columns.
        _checkerNumX = Mathf.CeilToInt(ConstantsApp.STAGE_WIDTH / _checkerBoundsX) + 3;
        _checkerNumY = Mathf.CeilToInt(560f / _checkerBoundsY) + 2;

        // Centres the grid on the origin. With 13 columns 100 wide, the last tile sits at 1200, so
        // the holder starts at x -600.
        _checkerHolder.x = -(_checkerBoundsX * (_checkerNumX - 1)) * .5f;
        _checkerHolder.y = -(_checkerBoundsY * (_checkerNumY - 1)) * .5f;

        int i; int j;
        for (i = 0; i < _checkerNumX; i++)
        {
            for (j = 0; j < _checkerNumY; j++)
            {
                _checkerHolder.addElement(new CheckerPattern(pCheckerPattern, pPulsePattern, _checkerBoundsX * i, _checkerBoundsY * j, _ANGLE, _tween, _checkerNumX, _checkerNumY, pColor));
            }
        }
    }

	public override void dispose()
	{
		base.dispose();

        _checkerHolder = null;
		_tween = null;
		_scrollRate = null;
	}
	
	public override void update(float dt)
	{
		base.update(dt);

        _checkerHolder.x += _scrollRate.x * dt;
        _checkerHolder.y += _scrollRate.y * dt;
    }
}
