/*
 * The sticker board background sprite, with a hit test that tells whether a point lies over the
 * board.
 */
using UnityEngine;

public class StickerBoard : SpriteElement
{
    private const float _INPUT_PADDING = -100;
    private const float _TITLE_X = -100;
    private const float _TITLE_X_FR = 10;
    private TextLocalized _text;

    public StickerBoard(float x, float y) : base(ASSET.NONE, SPRITE.stickers_bg, "StickerBoard", x, y, 0)
    {
    }

    public override void dispose()
    {
        base.dispose();
        _text = null;
    }

    public override void update(float dt)
    {
        base.update(dt);
    }

    /// <summary>
    /// The negative padding shrinks the accepted area by 50 on every side. For example, a board 600
    /// wide centred at x 0 accepts only -250 &lt; x &lt; 250, and points exactly on the edge are
    /// rejected.
    /// </summary>
    public bool contains(float x, float y)
    {
        if (x > this.x - (width + _INPUT_PADDING) * 0.5f && x < this.x + (width + _INPUT_PADDING) * 0.5f
            && y > this.y - (height + _INPUT_PADDING) * 0.5f && y < this.y + (height + _INPUT_PADDING) * 0.5f)
        {
            return true;
        }
        
        return false;
    }
}
