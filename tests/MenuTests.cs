/*
 * Scene tests for the menus: scene and quit buttons, the main menu's save slots, map changes that
 * save progress, the pause menu and the settings toggles. Save data goes through SaveLoad:
 * SaveIndex writes a Game to a slot, Load reads every slot into SaveLoad.savedGames, and a start
 * button turns the chosen slot into Game.current. Pause shows up in Time.timeScale, the pause
 * panel's alpha and the enabled flags of colliders. Each setup assigns its fields, then runs
 * EngineLoop.Frame() before any click.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : SceneTest
{
    [Fact]
    public void SceneButtonsLoadTheirScene()
    {
        // A button whose sceneName is the scene already open, Test, comes out non-interactable
        // after the frame.
        ButtonPuzzleSpecial here = OnButton<ButtonPuzzleSpecial>();
        here.sceneName = "Test";
        ButtonPuzzleSpecial special = OnButton<ButtonPuzzleSpecial>();
        special.sceneName = "Puzzle Special";
        EngineLoop.Frame();

        Assert.False(here.GetComponent<Button>().interactable);
        Click(special);
        Assert.Equal("Puzzle Special", ActiveScene);
        // Loading the scene destroyed the old button, and Unity's == reports a destroyed object as
        // null.
        Assert.True(special == null);

        ButtonChangeScene change = OnButton<ButtonChangeScene>();
        change.sceneName = "Credits";
        EngineLoop.Frame();
        Click(change);
        Assert.Equal("Credits", ActiveScene);

        AnimatorChangeScene animated = Make<AnimatorChangeScene>();
        animated.sceneName = "Map Selector";
        // SendMessage reaches ChangeScene by name, and the new scene is already active when it
        // returns.
        animated.SendMessage("ChangeScene");
        Assert.Equal("Map Selector", ActiveScene);
    }

    [Fact]
    public void QuitEndsTheHostLoop()
    {
        ButtonQuit quit = OnButton<ButtonQuit>();
        EngineLoop.Frame();

        Click(quit);
        // Once quit is set, Run(10) runs no frames, so frameCount stays where it was.
        int before = EngineLoop.frameCount;
        EngineLoop.Run(10);

        Assert.True(EngineLoop.quit);
        Assert.Equal(before, EngineLoop.frameCount);
    }

    // Builds the main menu: three slots, each with a start and an erase button.
    static (ButtonGameStart[], ButtonGameErase[], MainMenu) MainMenuScene()
    {
        MainMenu menu = Make<MainMenu>("Menu");
        // canvasGroups[0] is the new-game panel and [1] the slot panel; starting an empty slot
        // swaps which one shows.
        menu.canvasGroups = new[] { Make<CanvasGroup>("New Game"), Make<CanvasGroup>("Slots") };
        LoadSlotManager slots = Make<LoadSlotManager>("Slots");
        slots.gameStartButtons = new ButtonGameStart[3];
        slots.gameEraseButtons = new ButtonGameErase[3];
        for (int i = 0; i < 3; i++)
        {
            slots.gameStartButtons[i] = OnButton<ButtonGameStart>();
            slots.gameStartButtons[i].gameIndex = i;
            slots.gameStartButtons[i].menuManager = menu;
            slots.gameEraseButtons[i] = OnButton<ButtonGameErase>();
            slots.gameEraseButtons[i].gameIndex = i;
        }
        EngineLoop.Frame();
        return (slots.gameStartButtons, slots.gameEraseButtons, menu);
    }

    [Fact]
    public void MainMenuSlotsContinueSavedGamesAndStartNewOnes()
    {
        // An earlier run saved a started game in slot 1.
        SaveLoad.SaveIndex(new Game { existent = true, started = true, currentMap = 4, maximumMap = 4 }, 1);
        // Load fills SaveLoad.savedGames before the scene is built, so the slot buttons see slot 1
        // as used.
        SaveLoad.Load();

        (ButtonGameStart[] start, ButtonGameErase[] erase, MainMenu menu) = MainMenuScene();

        // Erase is off for empty slot 0 and on for slot 1, which holds the saved game.
        Assert.False(erase[0].GetComponent<Button>().interactable);
        Assert.True(erase[1].GetComponent<Button>().interactable);
        Click(erase[1]);
        Assert.Same(SaveLoad.savedGames[1], Game.current);

        // Slot 2 is empty, so starting it records index 2 and brings the new-game panel up over
        // the hidden slot panel.
        Click(start[2]);
        Assert.Equal(2, LoadSlotManager.instance.currentGameIndex);
        Assert.Equal(1, menu.canvasGroups[0].alpha);
        Assert.True(menu.canvasGroups[0].blocksRaycasts);
        Assert.Equal(0, menu.canvasGroups[1].alpha);
        Assert.False(menu.canvasGroups[1].interactable);

        // Game.current is cleared so the check can pass only if starting slot 1 loads its saved
        // game; that game was started, so the map selector opens instead of the intro.
        Game.current = null;
        Click(start[1]);
        Assert.Equal(4, Game.current.currentMap);
        Assert.Equal("Map Selector", ActiveScene);
    }

    [Fact]
    public void ContinuingAGameNotStartedReplaysTheIntro()
    {
        // This slot's game has started false, so starting it replays the intro.
        SaveLoad.SaveIndex(new Game { existent = true }, 0);
        (ButtonGameStart[] start, _, _) = MainMenuScene();

        Click(start[0]);

        Assert.Equal("Game Intro", ActiveScene);
    }

    [Fact]
    public void MapChangeKeepsProgressAndSavesTheLoadedSlot()
    {
        // Slots 0 and 1 are both saved so the reload can show that only the loaded slot, 1, is
        // rewritten.
        SaveLoad.SaveIndex(new Game { existent = true, currentMap = 6 }, 0);
        SaveLoad.SaveIndex(new Game { existent = true, started = true, currentMap = 2, maximumMap = 2 }, 1);
        (ButtonGameStart[] start, _, _) = MainMenuScene();
        Click(start[1]);
        ButtonMapChange next = OnButton<ButtonMapChange>();
        // index 1 moves one map forward, from 2 to 3, raising maximumMap to 3, and the result is
        // saved to slot 1.
        next.index = 1;
        next.sceneName = "Map 3";
        EngineLoop.Frame();

        Click(next);
        Assert.Equal("Map 3", ActiveScene);

        // A later start reads the same saves back.
        SaveLoad.Load();
        Game saved = SaveLoad.savedGames[1];
        Assert.Equal((3, 3, true, true), (saved.currentMap, saved.maximumMap, saved.started, saved.existent));
        Assert.Equal(6, SaveLoad.savedGames[0].currentMap);
        Assert.False(SaveLoad.savedGames[2].existent);

        // Going back a map keeps the furthest map reached.
        ButtonMapChange back = OnButton<ButtonMapChange>();
        // index -1 steps back to map 2 while maximumMap keeps 3.
        back.index = -1;
        EngineLoop.Frame();
        Click(back);
        Assert.Equal((2, 3), (Game.current.currentMap, Game.current.maximumMap));
    }

    // A piece, a set and an unset point-click object, and a shown gallery frame, all with colliders.
    static Collider2D[] PausableObjects(out Collider2D unsetObject)
    {
        Piece piece = Make<Piece>("Piece");
        Add<SpriteRenderer>(piece);
        Add<Rigidbody2D>(piece);
        PointClickObject set = Make<PointClickObject>("Set");
        Add<Animator>(set);
        set.SetObject(1, true);
        PointClickObject unset = Make<PointClickObject>("Unset");
        // The unset object at x 20 is returned apart, because pausing leaves its collider on.
        unsetObject = ColliderAt(unset, 20, 0);
        QuadroGaleria frame = Make<QuadroGaleria>("Frame");
        Add<Animator>(frame);
        frame.starAnimation = Add<Animator>(Make<Transform>("Star"));
        // Piece at x 0, set object at 5, frame at 10: these three colliders go off on pause and on
        // again on resume.
        return new Collider2D[] { ColliderAt(piece, 0, 0), ColliderAt(set, 5, 0), ColliderAt(frame, 10, 0) };
    }

    [Fact]
    public void EscapeTogglesPauseAndTheCollidersOfPausableObjects()
    {
        Make<GameManager>("GameManager");
        PauseMenu menu = Make<PauseMenu>("Pause Menu");
        menu.pause = Add<CanvasGroup>(menu);
        menu.settings = new GameObject("Settings");
        menu.mainOptions = new GameObject("Options");
        Collider2D[] colliders = PausableObjects(out Collider2D unset);
        EngineLoop.Frame();
        Assert.Equal(0, menu.pause.alpha);

        // The press is read on the next frame, which stops time, shows the panel and turns off the
        // pausable colliders.
        Input.PressKey(KeyCode.Escape);
        EngineLoop.Frame();
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(1, menu.pause.alpha);
        Assert.All(colliders, c => Assert.False(c.enabled));
        Assert.True(unset.enabled);

        // Settings are opened first, so the second Escape also puts the menu back on its main
        // options.
        menu.EnableSettings();
        Input.PressKey(KeyCode.Escape);
        EngineLoop.Frame();
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(0, menu.pause.alpha);
        Assert.All(colliders, c => Assert.True(c.enabled));
        Assert.True(menu.mainOptions.activeSelf);
        Assert.False(menu.settings.activeSelf);
    }

    [Fact]
    public void PauseButtonsResumeCloseAndLeave()
    {
        Make<GameManager>("GameManager");
        ButtonPlayGame play = OnButton<ButtonPlayGame>();
        ButtonCloseWindow close = OnButton<ButtonCloseWindow>();
        close.window = Make<CanvasGroup>("Window");
        PauseMenu menu = Make<PauseMenu>("Pause Menu");
        menu.pause = Add<CanvasGroup>(menu);
        menu.settings = new GameObject("Settings");
        menu.mainOptions = new GameObject("Options");
        EngineLoop.Frame();

        // Each resume is checked from a fresh Pause: first the play button, then the close button,
        // which also destroys its window.
        GameManager.instance.Pause();
        Click(play);
        Assert.Equal(1, Time.timeScale);

        GameManager.instance.Pause();
        Click(close);
        Assert.Equal(1, Time.timeScale);
        Assert.True(close.window == null);

        menu.EnableSettings();
        Assert.True(menu.settings.activeSelf);
        Assert.False(menu.mainOptions.activeSelf);
        menu.BackToMainMenu();
        Assert.Equal("Main Menu", ActiveScene);
    }

    [Fact]
    public void SettingsMuteSoundAndCycleTheColourBlindFilter()
    {
        ButtonGameSettingsSounds settings = Make<ButtonGameSettingsSounds>("Settings");
        settings.soundImage = Make<Image>("Sound");
        settings.daltonismImage = Make<Image>("Daltonism");
        settings.soundOnSprite = new Sprite();
        settings.soundOffSprite = new Sprite();
        settings.daltOnSprite = new Sprite();
        settings.daltOffSprite = new Sprite();
        ColorBlindFilter filter = Add<ColorBlindFilter>(Camera.main);
        EngineLoop.Frame();

        // EnableSoundTrack toggles: the first call mutes with the off sprite, the second restores
        // volume 1 and the on sprite.
        settings.EnableSoundTrack();
        Assert.Equal(0, AudioListener.volume);
        Assert.Same(settings.soundOffSprite, settings.soundImage.sprite);
        settings.EnableSoundTrack();
        Assert.Equal(1, AudioListener.volume);
        Assert.Same(settings.soundOnSprite, settings.soundImage.sprite);

        // Each press moves the filter to the next mode and stores its int value under
        // DaltonismIndex; the fourth lands on Normal, which shows the off sprite.
        foreach (ColorBlindMode expected in new[] { ColorBlindMode.Protanomaly, ColorBlindMode.Deuteranopia, ColorBlindMode.Deuteranomaly, ColorBlindMode.Normal })
        {
            settings.EnableDaltonismMode();
            Assert.Equal(expected, filter.mode);
            Assert.Equal((int)expected, PlayerPrefs.GetInt("DaltonismIndex"));
        }
        Assert.Same(settings.daltOffSprite, settings.daltonismImage.sprite);
    }
}
