/*
 * Maps each SCRIPT enum value to a concrete class and builds instances of that class on request. A
 * single shared object is created the first time instance is read, and its constructor fills the
 * map once. buildScript then looks up the class for a value and calls its constructor with the
 * given WorldMode. A value missing from the map yields null and a log line instead of an
 * exception.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ConstantsScript {
    #region fields

    private static ConstantsScript __instance;
    /// <summary>
    /// Holds one Type per SCRIPT value. Each type is created by reflection with a WorldMode
    /// argument and the result is cast to Script, so each class needs a public constructor
    /// accepting that argument.
    /// </summary>
    private Dictionary<SCRIPT, Type> _scriptTypes;

    #endregion fields

    #region functions

    /// <summary>
    /// Registration order does not matter because lookup goes through the dictionary. A SCRIPT
    /// value listed twice makes Dictionary.Add throw, and since this constructor runs inside the
    /// instance getter, that first read of instance would fail.
    /// </summary>
    public ConstantsScript() {
        _scriptTypes = new Dictionary<SCRIPT, Type>();
        // Free-play scripts begin with the branching start, then the random cutting-board variants
        // keyed NONE, 1, 3 and 5.
        _addScript(SCRIPT.SCRIPT_FREE_PLAY_BRANCHING_START, typeof(ScriptFreePlayBranchingStart));
        _addScript(SCRIPT.SCRIPT_FREE_PLAY_RANDOM_CUTTING_BOARD_NONE, typeof(ScriptFreePlayRandomCuttingBoardNone));
        _addScript(SCRIPT.SCRIPT_FREE_PLAY_RANDOM_CUTTING_BOARD_1, typeof(ScriptFreePlayRandomCuttingBoard1));
        _addScript(SCRIPT.SCRIPT_FREE_PLAY_RANDOM_CUTTING_BOARD_3, typeof(ScriptFreePlayRandomCuttingBoard3));
        _addScript(SCRIPT.SCRIPT_FREE_PLAY_RANDOM_CUTTING_BOARD_5, typeof(ScriptFreePlayRandomCuttingBoard5));
        _addScript(SCRIPT.SCRIPT_FREE_PLAY_CUTTING_BOARD_LOVE, typeof(ScriptFreePlayCuttingBoardLove));
        // Stove and oven scripts follow, each key with its own class.
        _addScript(SCRIPT.SCRIPT_FREE_PLAY_RANDOM_STOVE_NONE, typeof(ScriptFreePlayRandomStoveNone));
        _addScript(SCRIPT.SCRIPT_FREE_PLAY_RANDOM_STOVE_1, typeof(ScriptFreePlayRandomStove1));
        _addScript(SCRIPT.SCRIPT_FREE_PLAY_STOVE_HIGH_INTRO, typeof(ScriptFreePlayStoveHighIntro));
        _addScript(SCRIPT.SCRIPT_FREE_PLAY_OVEN_OPEN, typeof(ScriptFreePlayOvenOpen));
        _addScript(SCRIPT.SCRIPT_FREE_PLAY_OVEN_CLOSE, typeof(ScriptFreePlayOvenClose));
        // One intro script per food; the same foods recur in the fun-fact, cutting-board and
        // guessing groups below.
        _addScript(SCRIPT.SCRIPT_FREE_PLAY_INTRO_PIZZA, typeof(ScriptFreePlayIntroPizza));
        _addScript(SCRIPT.SCRIPT_FREE_PLAY_INTRO_PIE, typeof(ScriptFreePlayIntroPie));
        _addScript(SCRIPT.SCRIPT_FREE_PLAY_INTRO_APPLE, typeof(ScriptFreePlayIntroApple));
        _addScript(SCRIPT.SCRIPT_FREE_PLAY_INTRO_CARROT, typeof(ScriptFreePlayIntroCarrot));
        _addScript(SCRIPT.SCRIPT_FREE_PLAY_INTRO_BROCCOLI, typeof(ScriptFreePlayIntroBroccoli));
        _addScript(SCRIPT.SCRIPT_FREE_PLAY_INTRO_CORN, typeof(ScriptFreePlayIntroCorn));
        _addScript(SCRIPT.SCRIPT_FREE_PLAY_INTRO_HAMBURGER, typeof(ScriptFreePlayIntroHamburger));
        _addScript(SCRIPT.SCRIPT_FREE_PLAY_INTRO_TOMATO, typeof(ScriptFreePlayIntroTomato));
        _addScript(SCRIPT.SCRIPT_FREE_PLAY_INTRO_CHEESE, typeof(ScriptFreePlayIntroCheese));
        _addScript(SCRIPT.SCRIPT_FREE_PLAY_INTRO_EGG, typeof(ScriptFreePlayIntroEgg));
        // Fun facts: a general intro and a food base class, then numbered facts per food. The
        // numbering has gaps, for example corn has 1, 2 and 4 plus a separate 1_UK entry, and only
        // the numbers listed here resolve.
        _addScript(SCRIPT.SCRIPT_FREE_PLAY_FUN_FACT_INTRO, typeof(ScriptFreePlayFunFactIntro));
        _addScript(SCRIPT.SCRIPT_FREE_PLAY_FUN_FACT_INTRO_FOOD_BASE, typeof(ScriptFreePlayFunFactIntroFoodBase));
        _addScript(SCRIPT.SCRIPT_FREE_PLAY_FUN_FACT_INTRO_APPLE_1, typeof(ScriptFreePlayFunFactIntroApple1));
        _addScript(SCRIPT.SCRIPT_FREE_PLAY_FUN_FACT_INTRO_APPLE_2, typeof(ScriptFreePlayFunFactIntroApple2));
        _addScript(SCRIPT.SCRIPT_FREE_PLAY_FUN_FACT_INTRO_APPLE_3, typeof(ScriptFreePlayFunFactIntroApple3));
        _addScript(SCRIPT.SCRIPT_FREE_PLAY_FUN_FACT_INTRO_APPLE_4, typeof(ScriptFreePlayFunFactIntroApple4));
        _addScript(SCRIPT.SCRIPT_FREE_PLAY_FUN_FACT_INTRO_TOMATO_1, typeof(ScriptFreePlayFunFactIntroTomato1));
        _addScript(SCRIPT.SCRIPT_FREE_PLAY_FUN_FACT_INTRO_TOMATO_2, typeof(ScriptFreePlayFunFactIntroTomato2));
        _addScript(SCRIPT.SCRIPT_FREE_PLAY_FUN_FACT_INTRO_TOMATO_3, typeof(ScriptFreePlayFunFactIntroTomato3));
        _addScript(SCRIPT.SCRIPT_FREE_PLAY_FUN_FACT_INTRO_TOMATO_4, typeof(ScriptFreePlayFunFactIntroTomato4));
        _addScript(SCRIPT.SCRIPT_FREE_PLAY_FUN_FACT_INTRO_CORN_1, typeof(ScriptFreePlayFunFactIntroCorn1));
        _addScript(SCRIPT.SCRIPT_FREE_PLAY_FUN_FACT_INTRO_CORN_1_UK, typeof(ScriptFreePlayFunFactIntroCorn1UK));
        _addScript(SCRIPT.SCRIPT_FREE_PLAY_FUN_FACT_INTRO_CORN_2, typeof(ScriptFreePlayFunFactIntroCorn2));
        _addScript(SCRIPT.SCRIPT_FREE_PLAY_FUN_FACT_INTRO_CORN_4, typeof(ScriptFreePlayFunFactIntroCorn4));
        _addScript(SCRIPT.SCRIPT_FREE_PLAY_FUN_FACT_INTRO_CARROT_1, typeof(ScriptFreePlayFunFactIntroCarrot1));
        _addScript(SCRIPT.SCRIPT_FREE_PLAY_FUN_FACT_INTRO_CARROT_2, typeof(ScriptFreePlayFunFactIntroCarrot2));
        _addScript(SCRIPT.SCRIPT_FREE_PLAY_FUN_FACT_INTRO_CARROT_3, typeof(ScriptFreePlayFunFactIntroCarrot3));
        _addScript(SCRIPT.SCRIPT_FREE_PLAY_FUN_FACT_INTRO_CARROT_4, typeof(ScriptFreePlayFunFactIntroCarrot4));
        _addScript(SCRIPT.SCRIPT_FREE_PLAY_FUN_FACT_INTRO_CHEESE_1, typeof(ScriptFreePlayFunFactIntroCheese1));
        _addScript(SCRIPT.SCRIPT_FREE_PLAY_FUN_FACT_INTRO_CHEESE_2, typeof(ScriptFreePlayFunFactIntroCheese2));
        _addScript(SCRIPT.SCRIPT_FREE_PLAY_FUN_FACT_INTRO_EGG_1, typeof(ScriptFreePlayFunFactIntroEgg1));
        _addScript(SCRIPT.SCRIPT_FREE_PLAY_FUN_FACT_INTRO_EGG_2, typeof(ScriptFreePlayFunFactIntroEgg2));
        _addScript(SCRIPT.SCRIPT_FREE_PLAY_FUN_FACT_INTRO_BROCCOLI_1, typeof(ScriptFreePlayFunFactIntroBroccoli1));
        _addScript(SCRIPT.SCRIPT_FREE_PLAY_FUN_FACT_INTRO_BROCCOLI_2, typeof(ScriptFreePlayFunFactIntroBroccoli2));
        _addScript(SCRIPT.SCRIPT_FREE_PLAY_FUN_FACT_INTRO_BROCCOLI_3, typeof(ScriptFreePlayFunFactIntroBroccoli3));
        _addScript(SCRIPT.SCRIPT_FREE_PLAY_FUN_FACT_INTRO_BROCCOLI_4, typeof(ScriptFreePlayFunFactIntroBroccoli4));
        _addScript(SCRIPT.SCRIPT_FREE_PLAY_FUN_FACT_INTRO_PIE_1, typeof(ScriptFreePlayFunFactIntroPie1));
        _addScript(SCRIPT.SCRIPT_FREE_PLAY_FUN_FACT_INTRO_PIE_2, typeof(ScriptFreePlayFunFactIntroPie2));
        _addScript(SCRIPT.SCRIPT_FREE_PLAY_FUN_FACT_INTRO_PIZZA_1, typeof(ScriptFreePlayFunFactIntroPizza1));
        _addScript(SCRIPT.SCRIPT_FREE_PLAY_FUN_FACT_INTRO_PIZZA_2, typeof(ScriptFreePlayFunFactIntroPizza2));
        _addScript(SCRIPT.SCRIPT_FREE_PLAY_FUN_FACT_INTRO_HAMBURGER_1, typeof(ScriptFreePlayFunFactIntroHamburger1));
        _addScript(SCRIPT.SCRIPT_FREE_PLAY_FUN_FACT_INTRO_HAMBURGER_2, typeof(ScriptFreePlayFunFactIntroHamburger2));
        // Cutting-board scripts come in BRANCH and KNIFE pairs per food. Class names may differ
        // from the key, as BROCCOLI_KNIFE maps to ScriptFreePlayCuttingBoardBroccoliKnifeChop,
        // because buildScript only looks at the enum value.
        _addScript(SCRIPT.SCRIPT_FREE_PLAY_CUTTING_BOARD_PIZZA_BRANCH, typeof(ScriptFreePlayCuttingBoardPizzaBranch));
        _addScript(SCRIPT.SCRIPT_FREE_PLAY_CUTTING_BOARD_PIE_BRANCH, typeof(ScriptFreePlayCuttingBoardPieBranch));
        _addScript(SCRIPT.SCRIPT_FREE_PLAY_CUTTING_BOARD_APPLE_BRANCH, typeof(ScriptFreePlayCuttingBoardAppleBranch));
        _addScript(SCRIPT.SCRIPT_FREE_PLAY_CUTTING_BOARD_APPLE_KNIFE, typeof(ScriptFreePlayCuttingBoardAppleKnife));
        _addScript(SCRIPT.SCRIPT_FREE_PLAY_CUTTING_BOARD_CARROT_BRANCH, typeof(ScriptFreePlayCuttingBoardCarrotBranch));
        _addScript(SCRIPT.SCRIPT_FREE_PLAY_CUTTING_BOARD_CARROT_KNIFE, typeof(ScriptFreePlayCuttingBoardCarrotKnife));
        _addScript(SCRIPT.SCRIPT_FREE_PLAY_CUTTING_BOARD_BROCCOLI_BRANCH, typeof(ScriptFreePlayCuttingBoardBroccoliBranch));
        _addScript(SCRIPT.SCRIPT_FREE_PLAY_CUTTING_BOARD_BROCCOLI_KNIFE, typeof(ScriptFreePlayCuttingBoardBroccoliKnifeChop));
        _addScript(SCRIPT.SCRIPT_FREE_PLAY_CUTTING_BOARD_CORN_BRANCH, typeof(ScriptFreePlayCuttingBoardCornBranch));
        _addScript(SCRIPT.SCRIPT_FREE_PLAY_CUTTING_BOARD_CORN_KNIFE, typeof(ScriptFreePlayCuttingBoardCornKnife));
        _addScript(SCRIPT.SCRIPT_FREE_PLAY_CUTTING_BOARD_HAMBURGER_BRANCH, typeof(ScriptFreePlayCuttingBoardHamburgerBranch));
        _addScript(SCRIPT.SCRIPT_FREE_PLAY_CUTTING_BOARD_HAMBURGER_KNIFE, typeof(ScriptFreePlayCuttingBoardHamburgerKnife));
        _addScript(SCRIPT.SCRIPT_FREE_PLAY_CUTTING_BOARD_TOMATO_BRANCH, typeof(ScriptFreePlayCuttingBoardTomatoBranch));
        _addScript(SCRIPT.SCRIPT_FREE_PLAY_CUTTING_BOARD_TOMATO_KNIFE, typeof(ScriptFreePlayCuttingBoardTomatoKnife));
        _addScript(SCRIPT.SCRIPT_FREE_PLAY_CUTTING_BOARD_CHEESE_BRANCH, typeof(ScriptFreePlayCuttingBoardCheeseBranch));
        _addScript(SCRIPT.SCRIPT_FREE_PLAY_CUTTING_BOARD_CHEESE_KNIFE, typeof(ScriptFreePlayCuttingBoardCheeseKnife));
        _addScript(SCRIPT.SCRIPT_FREE_PLAY_CUTTING_BOARD_EGG_BRANCH, typeof(ScriptFreePlayCuttingBoardEggBranch));
        _addScript(SCRIPT.SCRIPT_FREE_PLAY_CUTTING_BOARD_EGG_KNIFE, typeof(ScriptFreePlayCuttingBoardEggKnife));
        // POT and PAN are registered for both the cutting board and the stove, as separate keys
        // with separate classes.
        _addScript(SCRIPT.SCRIPT_FREE_PLAY_CUTTING_BOARD_POT, typeof(ScriptFreePlayCuttingBoardPot));
        _addScript(SCRIPT.SCRIPT_FREE_PLAY_CUTTING_BOARD_PAN, typeof(ScriptFreePlayCuttingBoardPan));
        _addScript(SCRIPT.SCRIPT_FREE_PLAY_STOVE_POT, typeof(ScriptFreePlayStovePot));
        _addScript(SCRIPT.SCRIPT_FREE_PLAY_STOVE_PAN, typeof(ScriptFreePlayStovePan));
        // Guessing game: a start script and one script per food; the hamburger entry uses the key
        // SCRIPT_GAMES_GUESS_BURGER.
        _addScript(SCRIPT.SCRIPT_GAMES_GUESS_START, typeof(ScriptGamesGuessStart));
        _addScript(SCRIPT.SCRIPT_GAMES_GUESS_APPLE, typeof(ScriptGamesGuessApple));
        _addScript(SCRIPT.SCRIPT_GAMES_GUESS_TOMATO, typeof(ScriptGamesGuessTomato));
        _addScript(SCRIPT.SCRIPT_GAMES_GUESS_PIZZA, typeof(ScriptGamesGuessPizza));
        _addScript(SCRIPT.SCRIPT_GAMES_GUESS_PIE, typeof(ScriptGamesGuessPie));
        _addScript(SCRIPT.SCRIPT_GAMES_GUESS_CARROT, typeof(ScriptGamesGuessCarrot));
        _addScript(SCRIPT.SCRIPT_GAMES_GUESS_CORN, typeof(ScriptGamesGuessCorn));
        _addScript(SCRIPT.SCRIPT_GAMES_GUESS_CHEESE, typeof(ScriptGamesGuessCheese));
        _addScript(SCRIPT.SCRIPT_GAMES_GUESS_BROCCOLI, typeof(ScriptGamesGuessBroccoli));
        _addScript(SCRIPT.SCRIPT_GAMES_GUESS_EGG, typeof(ScriptGamesGuessEgg));
        _addScript(SCRIPT.SCRIPT_GAMES_GUESS_BURGER, typeof(ScriptGamesGuessBurger));
        // Planting game: a start script, then the same five foods (apple, broccoli, carrot, corn,
        // tomato) under each of WASH, PAN and POT.
        _addScript(SCRIPT.SCRIPT_GAMES_PLANT_START, typeof(ScriptGamesPlantStart));
        _addScript(SCRIPT.SCRIPT_GAMES_PLANT_WASH_APPLE, typeof(ScriptGamesPlantWashApple));
        _addScript(SCRIPT.SCRIPT_GAMES_PLANT_WASH_BROCCOLI, typeof(ScriptGamesPlantWashBroccoli));
        _addScript(SCRIPT.SCRIPT_GAMES_PLANT_WASH_CARROT, typeof(ScriptGamesPlantWashCarrot));
        _addScript(SCRIPT.SCRIPT_GAMES_PLANT_WASH_CORN, typeof(ScriptGamesPlantWashCorn));
        _addScript(SCRIPT.SCRIPT_GAMES_PLANT_WASH_TOMATO, typeof(ScriptGamesPlantWashTomato));
        _addScript(SCRIPT.SCRIPT_GAMES_PLANT_PAN_APPLE, typeof(ScriptGamesPlantPanApple));
        _addScript(SCRIPT.SCRIPT_GAMES_PLANT_PAN_BROCCOLI, typeof(ScriptGamesPlantPanBroccoli));
        _addScript(SCRIPT.SCRIPT_GAMES_PLANT_PAN_CARROT, typeof(ScriptGamesPlantPanCarrot));
        _addScript(SCRIPT.SCRIPT_GAMES_PLANT_PAN_CORN, typeof(ScriptGamesPlantPanCorn));
        _addScript(SCRIPT.SCRIPT_GAMES_PLANT_PAN_TOMATO, typeof(ScriptGamesPlantPanTomato));
        _addScript(SCRIPT.SCRIPT_GAMES_PLANT_POT_APPLE, typeof(ScriptGamesPlantPotApple));
        _addScript(SCRIPT.SCRIPT_GAMES_PLANT_POT_BROCCOLI, typeof(ScriptGamesPlantPotBroccoli));
        _addScript(SCRIPT.SCRIPT_GAMES_PLANT_POT_CARROT, typeof(ScriptGamesPlantPotCarrot));
        _addScript(SCRIPT.SCRIPT_GAMES_PLANT_POT_CORN, typeof(ScriptGamesPlantPotCorn));
        _addScript(SCRIPT.SCRIPT_GAMES_PLANT_POT_TOMATO, typeof(ScriptGamesPlantPotTomato));
        _addScript(SCRIPT.SCRIPT_GAMES_MISSING_PRESCHOOL, typeof(ScriptGamesMissingPreschool));
        _addScript(SCRIPT.SCRIPT_GAMES_MISSING_TODDLER, typeof(ScriptGamesMissingToddler));
        _addScript(SCRIPT.SCRIPT_GAMES_MISSING_EMPTY, typeof(ScriptGamesMissingEmpty));
        // Recipes: a menu start, the shared ScriptRecipeBase, which can itself be built through
        // SCRIPT_RECIPE_BASE, then one class per recipe.
        _addScript(SCRIPT.SCRIPT_RECIPES_MENU_START, typeof(ScriptRecipesMenuStart));
        _addScript(SCRIPT.SCRIPT_RECIPE_BASE, typeof(ScriptRecipeBase));
        _addScript(SCRIPT.SCRIPT_RECIPE_VEGETABLE_SOUP, typeof(ScriptRecipeVegetableSoup));
        _addScript(SCRIPT.SCRIPT_RECIPE_APPLE_PIE, typeof(ScriptRecipeApplePie));
        _addScript(SCRIPT.SCRIPT_RECIPE_PIZZA, typeof(ScriptRecipePizza));
        _addScript(SCRIPT.SCRIPT_RECIPE_HAMBURGER, typeof(ScriptRecipeHamburger));
        _addScript(SCRIPT.SCRIPT_RECIPE_EGG_BACON, typeof(ScriptRecipeEggAndBacon));
        _addScript(SCRIPT.SCRIPT_RECIPE_TOMATO_SAUCE, typeof(ScriptRecipeTomatoSauce));
        _addScript(SCRIPT.SCRIPT_RECIPE_FRIED_TOMATO_SANDWICH, typeof(ScriptRecipeFriedTomatoSandwich));
        _addScript(SCRIPT.SCRIPT_RECIPE_APPLE_SAUCE, typeof(ScriptRecipeAppleSauce));
        _addScript(SCRIPT.SCRIPT_RECIPE_GRILLED_CHEESE_SANDWICH, typeof(ScriptRecipeGrilledCheeseSandwich));
        // Music: a menu start and songs 01 to 10 without 06. Any SCRIPT value that has no line in
        // this constructor takes the null path in buildScript.
        _addScript(SCRIPT.SCRIPT_MUSIC_MENU_START, typeof(ScriptMusicMenuStart));
        _addScript(SCRIPT.SCRIPT_MUSIC_SONG_01, typeof(ScriptMusicSong01));
        _addScript(SCRIPT.SCRIPT_MUSIC_SONG_02, typeof(ScriptMusicSong02));
        _addScript(SCRIPT.SCRIPT_MUSIC_SONG_03, typeof(ScriptMusicSong03));
        _addScript(SCRIPT.SCRIPT_MUSIC_SONG_04, typeof(ScriptMusicSong04));
        _addScript(SCRIPT.SCRIPT_MUSIC_SONG_05, typeof(ScriptMusicSong05));
        _addScript(SCRIPT.SCRIPT_MUSIC_SONG_07, typeof(ScriptMusicSong07));
        _addScript(SCRIPT.SCRIPT_MUSIC_SONG_08, typeof(ScriptMusicSong08));
        _addScript(SCRIPT.SCRIPT_MUSIC_SONG_09, typeof(ScriptMusicSong09));
        _addScript(SCRIPT.SCRIPT_MUSIC_SONG_10, typeof(ScriptMusicSong10));
    }

    #endregion functions

    #region properties

    /// <summary>
    /// Created on first read and kept in a static field for the rest of the run, so the map is
    /// built only once.
    /// </summary>
    public static ConstantsScript instance {
        get {
            if (__instance == null) {
                __instance = new ConstantsScript();
            }

            return __instance;
        }
    }

    #endregion properties

    #region helper functions

    /// <summary>
    /// Uses Add rather than the indexer, so a duplicate key throws instead of quietly replacing the
    /// earlier class.
    /// </summary>
    private void _addScript(SCRIPT pScript, Type pType) { _scriptTypes.Add(pScript, pType); }

    /// <summary>
    /// Returns a new object on every call; nothing built here is cached.
    /// </summary>
    public Script buildScript(SCRIPT pScript, WorldMode pWorld) {
        if (!_scriptTypes.ContainsKey(pScript)) {
            // Logged rather than thrown, so callers must handle a null Script.
            Debug.Log("[ConstantsScript](buildScript) No Type defined for script: \"" + pScript.ToString() + "\"");
            return null;
        }

        // The object array passes pWorld as the only constructor argument. Activator throws
        // MissingMethodException if the class has no matching public constructor, and the as cast
        // returns null if the class does not derive from Script.
        return Activator.CreateInstance(_scriptTypes[pScript], new object[] { pWorld }) as Script;
    }

    #endregion helper functions
}
