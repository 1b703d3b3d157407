/*
 * Shows the recipe picker: _buildScreen lays WMCheck.RECIPE_COUNT recipe buttons in two rows,
 * offset by WMG.HEIGHT and disabled until _onScreenOpen. After opening, a spoken prompt plays and
 * a wiggle timer shakes a random button every _WIGGLE_TIME, while the repeat timer that replays
 * the prompt is armed only by input. A click stores the recipe, disables every button, plays the
 * recipe name and logs the choice; the name clip's callback dispatches the close flow, and
 * _onCloseComplete enters the recipes flow if a recipe is stored.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScreenMenuRecipes:ScreenBase {
    /// <summary>
    /// Seconds after the last input before the prompt replays with the attention sound.
    /// </summary>
    private const float _REPEAT_TIME = 12;

    private const float _TOP_ROW_START_X = -230;
    private const float _BOTTOM_ROW_START_X = -300;

    private const float _TOP_ROW_Y = -40;
    private const float _BOTTOM_ROW_Y = 110;

    private const float _ROW_WIDTH_SPACE = 150;

    private const float _WIGGLE_TIME = 4f;
    /// <summary>
    /// Values 1 to 9 are stored under CLOUD.INT_SELECTED_RECIPE and logged; 0 (NONE) means no
    /// recipe chosen.
    /// </summary>
    public enum RECIPE_TYPE {
        NONE = 0,
        RECIPE_01 = 1,
        RECIPE_02 = 2,
        RECIPE_03 = 3,
        RECIPE_04 = 4,
        RECIPE_05 = 5,
        RECIPE_06 = 6,
        RECIPE_07 = 7,
        RECIPE_08 = 8,
        RECIPE_09 = 9
    }
    
    // --------------------------------------------------
    // VARIABLES
    // --------------------------------------------------
    private Element _tray;
    private ButtonRecipeMenu[] _recipeButtons;
    
    private float 					_timer;
    private float					_wiggleTimer;
    private int						_lastWiggleIndex;
    
    private StickerType				_dragStickerType;
    
    /// <summary>
    /// Set on the first recipe click; stops further wiggles in update.
    /// </summary>
    private bool 					_isClosing;
    
    public ScreenMenuRecipes(SCREEN id, Transform parent)
        : base(id, parent) {
            _isClosing = false;
            _lastWiggleIndex = -1;
        }
    
    
    // --------------------------------------------------
    // DISPOSE
    // --------------------------------------------------
    public override void dispose() {
        VOManager.instance.stopQueue(VO_QUEUE_ID.DEFAULT);
        base.dispose();

        for (int i = 0; i < _recipeButtons.Length; i++) {
            _recipeButtons[i] = null;
        }
        _recipeButtons = null;

        _tray = null;
    }
    
    // --------------------------------------------------
    // CREATION
    // --------------------------------------------------
    // CREATION: ELEMENTS
    protected override void _buildScreen() {
        _timer = 0;

        _tray = _elementManager.addElement<Element>(new Element());
        
        _recipeButtons = new ButtonRecipeMenu[WMCheck.RECIPE_COUNT];
        RECIPE_TYPE type;
        float startX = _TOP_ROW_START_X;
        float startXAlt = _BOTTOM_ROW_START_X;
        
        for (int i = 0; i < WMCheck.RECIPE_COUNT; i++) {
            // Index i becomes value i + 1: 0 gives RECIPE_01 and 8 gives RECIPE_09.
            type = (RECIPE_TYPE)(i + 1);
            
            // Indexes 0 to 3 fill the top row at x -230, -80, 70, 220; later ones fill the bottom
            // row at -300, -150, 0 and so on.
            if (i < 4) {
                // The top row's y has WMG.HEIGHT subtracted and the bottom row's has it added.
                _recipeButtons[i] = new ButtonRecipeMenu(_tween, type, startX, _TOP_ROW_Y - WMG.HEIGHT, -1);
                startX += _ROW_WIDTH_SPACE;
            } else {
                _recipeButtons[i] = new ButtonRecipeMenu(_tween, type, startXAlt, _BOTTOM_ROW_Y + WMG.HEIGHT, -1);
                startXAlt += _ROW_WIDTH_SPACE;
            }
            _tray.addElement(_recipeButtons[i]);
            _recipeButtons[i].dispatcher.addEventListener(EVENT.CLICK, _onEventClickRecipeButton );
            
            _recipeButtons[i].disable();
        }
        
        // Force update of all objects to prevent single frame jumping
        _elementManager.update(0);
    }
    
    
    // --------------------------------------------------
    // TRANSITIONS: OPEN
    // --------------------------------------------------
    // screen has animated in
    protected override void _onOpenComplete(params System.Object[] parameters) {
        base._onOpenComplete(parameters);
        
        // Plays the prompt without the attention sound and starts the wiggle countdown; the repeat
        // countdown waits for input.
        _triggerResponse(false);
        
        _wiggleTimer = _WIGGLE_TIME;
    }
    
    // screen has animated in
    protected override void _onScreenOpen() {
        foreach (ButtonRecipeMenu button in _recipeButtons) button.enable();
    }
    
    // screen has animated out completely
    protected override void _onCloseComplete(params System.Object[] parameters) {
        if (SoltaRa.instance.getInt(CLOUD.INT_SELECTED_RECIPE) != 0) {
            ConstantsEvent.dispatchFlowEvent(FLOW.ENTER_RECIPES);
        }
        base._onCloseComplete(parameters);
    }
    
    
    // --------------------------------------------------
    // UPDATE
    // --------------------------------------------------
    public override void update(float dt)						{
        // Runs only once input has armed it; at zero it replays the prompt once and stays idle
        // until the next input.
        if (_timer > 0) {
            _timer -= dt;
            if (_timer <= 0) {
                _triggerResponse(true);
            }
        }
        
        // Once a recipe is clicked the wiggle countdown freezes; otherwise a wiggle fires every 4
        // s.
        if (!_isClosing && _wiggleTimer > 0) {
            _wiggleTimer -= dt;
            if (_wiggleTimer <= 0) {
                _wiggleRandomButton();
                _wiggleTimer = _WIGGLE_TIME;
            }
        }
        
        base.update(dt);
    }
    
    
    // --------------------------------------------------
    // TIMER: VO
    // --------------------------------------------------
    private void _resetRepeatTimer(params System.Object[] parameters) {
        _timer = _REPEAT_TIME;
    }
    
    
    // --------------------------------------------------
    // VO & GLOW
    // --------------------------------------------------
    private void _triggerResponse(bool attention = false) {
        if (attention) {
            ConstantsLocalization.playSound(SOUND.A_attention);
        }
        VOManager.instance.clearQueueAndPlay(SOUND.VO_377, VO_QUEUE_ID.DEFAULT);
    }
    
    // using your wonderful knowledge of current gaming trends, how many times will a
    // 6 month old child just randomly segmash keyboard buttons while playing an educational game?
    protected override void _handleInputEvent(INPUT_TYPE inputType, INPUT_PHASE inputPhase, WMPointer pointer) {
        // Input before the screen is open does not arm the repeat prompt.
        if (_state != SCREEN_STATE.OPEN) {
            return;
        }

        _resetRepeatTimer();
    }
    
    
    // --------------------------------------------------
    // EVENT: BUTTON
    // --------------------------------------------------
    private void _onEventClickRecipeButton(WMEvent wmEvent) {
        // The clicked button is read from the event data under the button key.
        ButtonRecipeMenu target = wmEvent.data["button"] as ButtonRecipeMenu;
        
        SoltaRa.instance.setInt(CLOUD.INT_SELECTED_RECIPE, (int)target.type);
        
        // disable everything else
        foreach ( ButtonRecipeMenu button in _recipeButtons) {
            // Every button, the clicked one included, is disabled before the name clip plays.
            button.disable();
        }
        
        // Closing is left to this clip's callback, _dispatchCloseFlowEvent.
        _playRecipeNameIntro(target.type);
		
		// Track
		string type = "" + (int) target.type;
		var conv = ConstantsApp.requestAnalytics();
		string eventName = "RecipeSelect";
		Dictionary<string, string> eventParams = new Dictionary<string, string>();
		// Logs the enum value as text, e.g. "9" for RECIPE_09.
		eventParams.Add("Recipe Number", type);
		conv.LogEvent(eventName, eventParams);
        
        _isClosing = true;
    }
    
    private void _wiggleRandomButton() {
        int index = 0;
        // _lastWiggleIndex starts at -1, so the first call skips the loop and wiggles button 0;
        // later calls redraw until the index differs from the last one.
        while (index == _lastWiggleIndex) {
            index = SoltaRa.instance.random.getRandomInt(0, WMCheck.RECIPE_COUNT - 1);
        }
        
        _lastWiggleIndex = index;
        
        _recipeButtons[index].wiggle();
    }
    
    private void _playRecipeNameIntro(RECIPE_TYPE type) {
        SOUND sound;
        // Each recipe maps to its name clip; any other value falls back to the RECIPE_01 clip.
        switch (type) {
            case RECIPE_TYPE.RECIPE_01: { sound = SOUND.VO_306; } break;
            case RECIPE_TYPE.RECIPE_02: { sound = SOUND.VO_305; } break;
            case RECIPE_TYPE.RECIPE_03: { sound = SOUND.VO_307; } break;
            case RECIPE_TYPE.RECIPE_04: { sound = SOUND.VO_313; } break;
            case RECIPE_TYPE.RECIPE_05: { sound = SOUND.VO_401; } break;
            case RECIPE_TYPE.RECIPE_06: { sound = SOUND.VO_402; } break;
            case RECIPE_TYPE.RECIPE_07: { sound = SOUND.VO_341; } break;
            case RECIPE_TYPE.RECIPE_08: { sound = SOUND.VO_308; } break;
            case RECIPE_TYPE.RECIPE_09: { sound = SOUND.VO_303; } break;
            default: { sound = SOUND.VO_306; } break;
        }
        
        VOManager.instance.clearQueueAndPlay(sound, VO_QUEUE_ID.DEFAULT, 1, _dispatchCloseFlowEvent);
    }
    
    private void _dispatchCloseFlowEvent(params System.Object[] pParam) {
        ConstantsEvent.dispatchFlowEvent(FLOW.CLOSE_MENU_RECIPES);
    }
}
