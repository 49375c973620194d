/*
 * Scene tests for the map selector, the map and gallery buttons, the gallery frames and the route
 * screen. Each test builds its objects with the SceneTest helpers, assigns every field, then calls
 * EngineLoop.Frame() before any input, so the first frame runs on fully wired objects. Tests then
 * click by mouse or button and check Game.current, ActiveScene and Time.timeScale. Game.current
 * and singletons such as MapSelectorDisplay.instance, QuadroManager.instance and
 * GameManager.instance carry state between the steps of one test.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MapTests : SceneTest
{
    // Maps 0 to 4 in a row, two units apart, with the selector's display and the sound object.
    static bChooseMap[] MapSelector()
    {
        Sound();
        MapSelectorDisplay display = Make<MapSelectorDisplay>("Display");
        display.display = Add<Image>(display);
        // Ten separate sprites let each check tell by reference which one the display picked:
        // icons[1] while map 1 is hovered, icons[9] when the pointer is over no map.
        display.icons = new Sprite[10];
        for (int i = 0; i < 10; i++) display.icons[i] = new Sprite();
        bChooseMap[] maps = new bChooseMap[5];
        for (int i = 0; i < 5; i++)
        {
            maps[i] = Make<bChooseMap>("Map " + i);
            Add<Animator>(maps[i]);
            ColliderAt(maps[i], i * 2, 0);
            Make<SpriteRenderer>("Sprite", maps[i].transform);
            maps[i].mapIndex = i;
            // Each map gets its own clip, so the sound check can tell by reference which map was
            // opened.
            maps[i].clip = Clip(0.5f);
        }
        EngineLoop.Frame();
        return maps;
    }

    [Fact]
    public void MapSelectorUnlocksMapsBelowTheMaximumAndOpensAClickedOne()
    {
        // maximumMap 3 must be set before MapSelector() runs its frame; with it, maps 0 to 2 come
        // out unlocked and maps 3 and 4 locked.
        Game.current = new Game { existent = true, maximumMap = 3 };
        bChooseMap[] maps = MapSelector();

        Assert.Equal(new[] { true, true, true, false, false }, System.Array.ConvertAll(maps, m => m.unlocked));
        Assert.Equal(2, maps[2].GetComponent<Animator>().GetInteger("CurrentState"));

        // x 2 is map 1, so the display shows icons[1]; the point (3, 5) is above the row and gives
        // icons[9].
        Input.mousePosition = new Vector3(2, 0, 0);
        EngineLoop.Frame();
        Assert.Same(MapSelectorDisplay.instance.icons[1], MapSelectorDisplay.instance.display.sprite);
        Input.mousePosition = new Vector3(3, 5, 0);
        EngineLoop.Frame();
        Assert.Same(MapSelectorDisplay.instance.icons[9], MapSelectorDisplay.instance.display.sprite);

        // Clicks on locked map 4 (x 8) and map 3 (x 6) change nothing, so the scene stays Test.
        MouseClick(new Vector3(8, 0, 0));
        MouseClick(new Vector3(6, 0, 0));
        Assert.Equal("Test", ActiveScene);
        maps[3].Spin();
        Assert.True(maps[3].GetComponent<Animator>().GetBool("Spin"));

        // After Spin, the same click on map 3 is taken: it becomes the current map, its clip is
        // the first one-shot on the sound object, and the intro scene loads.
        MouseClick(new Vector3(6, 0, 0));
        Assert.Equal(3, Game.current.currentMap);
        Assert.Same(maps[3].clip, SoundObject.instance.soundArray[0].oneShotClip);
        Assert.Equal("Map Intro", ActiveScene);
    }

    [Fact]
    public void WithNoGameEveryMapBelowEightIsOpenAndAClickMakesAGame()
    {
        // Game.current is left unset here, and map 4 still comes out unlocked, so the click at x 8
        // can choose it.
        bChooseMap[] maps = MapSelector();
        Assert.True(maps[4].unlocked);

        MouseClick(new Vector3(8, 0, 0));

        Assert.True(Game.current.existent);
        Assert.Equal(4, Game.current.currentMap);
        Assert.Equal("Map Intro", ActiveScene);
    }

    [Fact]
    public void ChooseMapButtonSetsTheMapAndLoadsItsIntro()
    {
        Game.current = new Game { existent = true };
        ButtonChooseMap choose = OnButton<ButtonChooseMap>();
        choose.mapIndex = 5;
        EngineLoop.Frame();

        // The click writes mapIndex 5 into Game.current.currentMap and loads the intro.
        Click(choose);

        Assert.Equal(5, Game.current.currentMap);
        Assert.Equal("Map Intro", ActiveScene);
    }

    [Fact]
    public void GalleryButtonShowsTheEndingFromMapEight()
    {
        Make<GameManager>("GameManager");
        Game.current = new Game { existent = true, currentMap = 8 };
        ButtonGallery gallery = OnButton<ButtonGallery>();
        gallery.sceneName = "Gallery";
        gallery.ending = new GameObject("Ending");
        gallery.ending.SetActive(false);
        gallery.canvasGallery = Make<CanvasGroup>("Gallery");
        EngineLoop.Frame();

        // From map 8 the click stays in this scene: the ending shows, the gallery canvas goes to
        // alpha 0 and time stops.
        Click(gallery);
        Assert.True(gallery.ending.activeSelf);
        Assert.Equal(0, gallery.canvasGallery.alpha);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal("Test", ActiveScene);

        Game.current.currentMap = 7;
        // A fresh button is built after currentMap drops to 7, and its click loads its sceneName
        // instead.
        ButtonGallery before = OnButton<ButtonGallery>();
        before.sceneName = "Gallery";
        EngineLoop.Frame();
        Click(before);
        Assert.Equal("Gallery", ActiveScene);
    }

    // Frames 0 to 3 in a row, with the gallery's windows.
    static QuadroGaleria[] Gallery()
    {
        Make<GameManager>("GameManager");
        QuadroManager windows = Make<QuadroManager>("Windows");
        // One window per frame; canvasGroups[i] is the window frame i opens, as the click on frame
        // 1 checks.
        windows.canvasGroups = new CanvasGroup[4];
        QuadroGaleria[] frames = new QuadroGaleria[4];
        for (int i = 0; i < 4; i++)
        {
            windows.canvasGroups[i] = Make<CanvasGroup>("Window " + i);
            frames[i] = Make<QuadroGaleria>("Frame " + i);
            Add<Animator>(frames[i]);
            frames[i].starAnimation = Add<Animator>(Make<Transform>("Star"));
            ColliderAt(frames[i], i * 2, 0);
            frames[i].mapIndex = i;
        }
        EngineLoop.Frame();
        return frames;
    }

    [Fact]
    public void GalleryHidesLockedFramesAndOpensAClickedOne()
    {
        Game.current = new Game { existent = true, maximumMap = 3 };
        QuadroGaleria[] frames = Gallery();

        // With maximumMap 3, frame 3 is locked: its collider is off and it is set invisible, while
        // frame 2 gets its star shining.
        Assert.False(frames[3].GetComponent<Collider2D>().enabled);
        Assert.True(frames[3].GetComponent<Animator>().GetBool("TurnInvisible"));
        Assert.True(frames[2].starAnimation.GetBool("Shine"));

        // x 2 is frame 1: only window 1 shows, time stops and frame 0's collider goes off while
        // the window is open.
        MouseClick(new Vector3(2, 0, 0));

        Assert.Equal(new[] { 0f, 1f, 0f, 0f }, System.Array.ConvertAll(QuadroManager.instance.canvasGroups, g => g.alpha));
        Assert.Equal(0, Time.timeScale);
        Assert.False(frames[0].GetComponent<Collider2D>().enabled);
        // Resuming through GameManager does not bring back the locked frame's collider.
        GameManager.instance.Play();
        Assert.False(frames[3].GetComponent<Collider2D>().enabled);
    }

    [Fact]
    public void WithNoGameTheGalleryShowsFramesBelowSeven()
    {
        // With no game set, all four frames, 0 to 3, are below seven, so every collider stays
        // enabled.
        QuadroGaleria[] frames = Gallery();

        Assert.All(frames, f => Assert.True(f.GetComponent<Collider2D>().enabled));
    }

    [Fact]
    public void RoutesArePickedCleanedAndDrawnInOrder()
    {
        Make<GameManager>("GameManager");
        nMapManager map = Make<nMapManager>("Map");
        // With raiseSpeed 2 and maximumValue 1, the timed checks below fit a fill of 2 per second,
        // so each line takes 0.5 s to draw.
        map.raiseSpeed = 2;
        SelectorPathLine[] lines = new SelectorPathLine[2];
        for (int i = 0; i < 2; i++)
        {
            lines[i] = Make<SelectorPathLine>("Line " + i);
            Add<Image>(lines[i]).fillAmount = 0;
            ColliderAt(lines[i], i * 2, 0);
            lines[i].maximumValue = 1;
        }
        ButtonCleanLast cleanLast = OnButton<ButtonCleanLast>();
        ButtonCleanAll cleanAll = OnButton<ButtonCleanAll>();
        ButtonPauseMap pause = OnButton<ButtonPauseMap>();
        EngineLoop.Frame();
        Image first = lines[0].GetComponent<Image>(), second = lines[1].GetComponent<Image>();

        MouseClick(new Vector3(0, 0, 0));
        MouseClick(new Vector3(2, 0, 0));
        Assert.Equal((1f, 1f), (first.fillAmount, second.fillAmount));
        Click(cleanLast);
        Assert.Equal((1f, 0f), (first.fillAmount, second.fillAmount));
        MouseClick(new Vector3(2, 0, 0));
        Click(cleanAll);
        Assert.Equal((0f, 0f), (first.fillAmount, second.fillAmount));

        MouseClick(new Vector3(2, 0, 0));
        MouseClick(new Vector3(0, 0, 0));
        GameManager.instance.Pause();
        Click(pause);
        Assert.False(pause.GetComponent<Button>().interactable);
        EngineLoop.RunFor(0.25f);
        Assert.True(second.fillAmount > 0.4f && first.fillAmount == 0);
        EngineLoop.RunFor(0.5f);
        Assert.Equal(1, second.fillAmount);
        Assert.True(first.fillAmount > 0 && first.fillAmount < 1);
        Assert.Equal(1, Time.timeScale);
        EngineLoop.RunFor(0.5f);
        Assert.Equal((1f, 1f), (first.fillAmount, second.fillAmount));
        Assert.True(pause.GetComponent<Button>().interactable);
        Assert.Equal(0, Time.timeScale);
    }
}
