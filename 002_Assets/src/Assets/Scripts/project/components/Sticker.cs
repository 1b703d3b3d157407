/*
 * A sticker sprite that is either fixed from saved data or a blank that takes its look from a type
 * it is given. A sticker built from StickerData starts locked with its type's sprite. The blank
 * one starts unlocked with type None and no sprite, and until placeAt locks it, updateType swaps
 * its sprite, pops it and plays a sound. placeAt and drop run scale and position tweens through
 * the shared tweener. getSpriteFromStickerType maps each type to its sprite for this class and for
 * other callers.
 */
using System.Collections.Generic;
using UnityEngine;

public class Sticker : SpriteElement
{
    /// <summary>
    /// The number of sparkle children added each time placeAt runs.
    /// </summary>
    private const int _NUMBER_SPARKLES = 10;
    
    private WMTweener _tweener;
    /// <summary>
    /// While this is true, updateType ignores every call. Only the blank constructor leaves it
    /// false, and placeAt sets it to true.
    /// </summary>
    private bool _flagIsLocked;
    private StickerType _type;
    public StickerType type { get { return _type; } }

    /// <summary>
    /// A sticker made from saved data is locked at once, so updateType can never change its type.
    /// </summary>
    public Sticker(WMTweener tweener, StickerData stickerData) : base(ASSET.BasicSprite, getSpriteFromStickerType(stickerData.type), "Sticker", stickerData.x, stickerData.y, stickerData.z)
    {
        _tweener = tweener;
        _type = stickerData.type;
        _flagIsLocked = true;
    }

    /// <summary>
    /// A blank sticker starts with no sprite and stays unlocked until placeAt, so updateType can
    /// change it freely meanwhile.
    /// </summary>
    public Sticker(WMTweener tweener, float x, float y, float z) : base(ASSET.BasicSprite, SPRITE.NONE, "Sticker", x, y, z)
    {
        _tweener = tweener;
        _type = StickerType.None;
        _flagIsLocked = false;
    }

    public override void dispose()
    {
        // Stops the tweens on this sticker first, so no placeAt, drop or updateType animation
        // keeps running on it after disposal.
        _tweener.stop(this);

        base.dispose();

        _tweener = null;
    }

    public override void update(float dt)
    {
        base.update(dt);
    }

    /// <summary>
    /// Locks the sticker and flies it to (x, y) over 0.2 s while stretching it to 1.25 by 1.2. The
    /// thud sound plays when that tween completes, and the scale then settles back to 1 over a
    /// further 0.05 s.
    /// </summary>
    public void placeAt(float x, float y)
    {
        // The sparkles are spawned at the start of the move, as children of the sticker.
        _spawnSparkles();
        // Locking here means later updateType calls can no longer change a placed sticker.
        _flagIsLocked = true;
        _tweener.tween(this, 0.2f, new Dictionary<string, float>()
                        {
                            { "scaleX", 1.25f},
                            { "scaleY", 1.2f },
                            { "x", x },
                            { "y", y }
                        }, true, EASE.EASE_QUAD_OUT).onComplete(_playPlaceSound);
        _tweener.tween(this, 0.05f, new Dictionary<string, float>()
                        {
                            {"scaleX", 1},
                            {"scaleY", 1}
                        }, false, EASE.EASE_QUAD_IN);
    }

    /// <summary>
    /// The signature matches the tween onComplete callback; the parameters are ignored.
    /// </summary>
    private void _playPlaceSound(params object[] pParameters)
    {
        ConstantsLocalization.playSound(SOUND.A_thud);
    }

    /// <summary>
    /// Shrinks the sticker to zero scale over 0.1 s. It is neither removed nor unlocked here.
    /// </summary>
    public void drop()
    {
        _tweener.tween(this, 0.1f, new Dictionary<string, float>()
                        {
                            { "scaleX", 0},
                            { "scaleY", 0 }
                        }, true, EASE.EASE_QUAD_IN);
    }

    /// <summary>
    /// Ignored on a locked sticker. The pop to 1.1 and back to 1 runs only when a blank sticker
    /// first gets a real type: None to Apple pops, but Apple to Pear only swaps the sprite. The
    /// select sound plays for any result that is not None, including setting the same type again.
    /// </summary>
    public void updateType(StickerType stickerType)
    {
        if (_flagIsLocked) return;

        if (_type == StickerType.None && stickerType != StickerType.None)
        {
            _tweener.tween(this, 0.1f, new Dictionary<string, float>()
                        {
                            { "scaleX", 1.1f},
                            { "scaleY", 1.1f }
                        }, true, EASE.EASE_QUAD_OUT);
            _tweener.tween(this, 0.1f, new Dictionary<string, float>()
                        {
                            {"scaleX", 1},
                            {"scaleY", 1}
                        }, false, EASE.EASE_QUAD);
        }

        _type = stickerType;
        // Passing None gives SPRITE.NONE, the same sprite the blank constructor starts with.
        setSprite(getSpriteFromStickerType(_type), false);

        if (_type != StickerType.None)
        {
            ConstantsLocalization.playSound(SOUND.A_select);
        }
    }

    /// <summary>
    /// Types without a case, StickerType.None among them, fall through to SPRITE.NONE rather than
    /// throwing.
    /// </summary>
    public static SPRITE getSpriteFromStickerType(StickerType stickerType)
    {
        SPRITE sprite = SPRITE.NONE;
        switch (stickerType)
        {
            case StickerType.Apple:
                sprite = SPRITE.sticker_apple;
                break;
            case StickerType.AppleSlice:
                sprite = SPRITE.sticker_apple_slice;
                break;
			case StickerType.BoardKnife:
				sprite = SPRITE.sticker_board_knife;
				break;
			case StickerType.Boat:
				sprite = SPRITE.sticker_boat;
				break;
            case StickerType.Broccoli:
                sprite = SPRITE.sticker_broccoli;
                break;
            case StickerType.CharacterApple:
                sprite = SPRITE.sticker_character_apple;
                break;
            case StickerType.CharacterBroccoli:
                sprite = SPRITE.sticker_character_broccoli;
                break;
            case StickerType.CharacterCarrot:
                sprite = SPRITE.sticker_character_carrot;
                break;
            case StickerType.CharacterCorn:
                sprite = SPRITE.sticker_character_corn;
                break;
            case StickerType.CharacterTomato:
                sprite = SPRITE.sticker_character_tomato;
                break;
            case StickerType.CheeseSlice:
                sprite = SPRITE.sticker_cheese_slice;
                break;
            case StickerType.CheeseWheel:
                sprite = SPRITE.sticker_cheese_wheel;
                break;
            case StickerType.Chicken:
                sprite = SPRITE.sticker_chicken;
                break;
            case StickerType.Cloud:
                sprite = SPRITE.sticker_cloud;
                break;
            case StickerType.Corn:
                sprite = SPRITE.sticker_corn;
                break;
            case StickerType.CornStalk:
                sprite = SPRITE.sticker_corn_stalk;
                break;
            case StickerType.Cow:
                sprite = SPRITE.sticker_cow;
                break;
            case StickerType.EggBacon:
                sprite = SPRITE.sticker_egg_bacon;
                break;
            case StickerType.Eggplant:
                sprite = SPRITE.sticker_eggplant;
                break;
			case StickerType.Grapes:
				sprite = SPRITE.sticker_grapes;
				break;
            case StickerType.GreenPepper:
                sprite = SPRITE.sticker_green_pepper;
                break;
			case StickerType.GroceryBag:
				sprite = SPRITE.sticker_grocery_bag;
				break;
            case StickerType.Ketchup:
                sprite = SPRITE.sticker_ketchup;
                break;
            case StickerType.Lemon:
                sprite = SPRITE.sticker_lemon;
                break;
            case StickerType.Lemonade:
                sprite = SPRITE.sticker_lemonade;
                break;
			case StickerType.Lettuce:
				sprite = SPRITE.sticker_lettuce;
				break;
            case StickerType.MilkCarton:
                sprite = SPRITE.sticker_milk_carton;
                break;
            case StickerType.Mouse:
                sprite = SPRITE.sticker_mouse;
                break;
            case StickerType.Nest:
                sprite = SPRITE.sticker_nest;
                break;
            case StickerType.Onion:
                sprite = SPRITE.sticker_onion;
                break;
            case StickerType.Orange:
                sprite = SPRITE.sticker_orange;
                break;
            case StickerType.OrangeJuice:
                sprite = SPRITE.sticker_orange_juice;
                break;
            case StickerType.Pan:
                sprite = SPRITE.sticker_pan;
                break;
            case StickerType.PeanutButter:
                sprite = SPRITE.sticker_peanut_butter;
                break;
            case StickerType.Peanuts:
                sprite = SPRITE.sticker_peanuts;
                break;
            case StickerType.Peapod:
                sprite = SPRITE.sticker_peapod;
                break;
            case StickerType.Pear:
                sprite = SPRITE.sticker_pear;
                break;
            case StickerType.PieSlice:
                sprite = SPRITE.sticker_pie_slice;
                break;
            case StickerType.PieWhole:
                sprite = SPRITE.sticker_pie_whole;
                break;
            case StickerType.Popcorn:
                sprite = SPRITE.sticker_popcorn;
                break;
            case StickerType.Pot:
                sprite = SPRITE.sticker_pot;
                break;
            case StickerType.PotEmpty:
                sprite = SPRITE.sticker_pot_empty;
                break;
            case StickerType.Potato:
                sprite = SPRITE.sticker_potato;
                break;
			case StickerType.SaladBowl:
				sprite = SPRITE.sticker_salad_bowl;
				break;
            case StickerType.SaltPepper:
                sprite = SPRITE.sticker_salt_pepper;
                break;
            case StickerType.Silverware:
                sprite = SPRITE.sticker_silverware;
                break;
            case StickerType.Spatula:
                sprite = SPRITE.sticker_spatula;
                break;
            case StickerType.Sun:
                sprite = SPRITE.sticker_sun;
                break;
            case StickerType.Sundae:
                sprite = SPRITE.sticker_sundae;
                break;
            case StickerType.Tomato:
                sprite = SPRITE.sticker_tomato;
                break;
            case StickerType.WheatBread:
                sprite = SPRITE.sticker_wheat_bread;
                break;
            case StickerType.WheatGrass:
                sprite = SPRITE.sticker_wheat_grass;
                break;
        }
        return sprite;
    }

    /// <summary>
    /// Each sparkle starts at the sticker's local origin with z 0.01; StickerRewardSparkle decides
    /// how it moves from there.
    /// </summary>
    private void _spawnSparkles()
    {
        for (int i = 0; i < _NUMBER_SPARKLES; i++)
        {
            addElement(new StickerRewardSparkle(0, 0, 0.01f));
        }
    }
}
