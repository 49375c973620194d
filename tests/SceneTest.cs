/*
 * Gives the xUnit tests a base that resets engine and game state before each test, plus helpers to
 * build objects and drive input. The constructor resets the loop, clears preferences and the
 * current game, points saves at a new temporary folder and reloads the slots, then loads a scene
 * holding a tagged main camera. Press and Release each set the mouse button and then run one
 * frame, so MouseClick gives a down frame followed by an up frame.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// The engine and the game keep their state in statics, so tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// Each test starts a fresh scene with a main camera, no game and an empty save folder.
public abstract class SceneTest
{
    protected SceneTest()
    {
        EngineLoop.Reset();
        PlayerPrefs.DeleteAll();
        Game.current = null;
        // The new folder holds no save file, so the next Load replaces any slots cached by an
        // earlier test with three new games that don't exist yet.
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString());
        SaveLoad.Load();
        UnityEngine.Random.InitState(1);
        SceneManager.LoadScene("Test");
        // Camera.main finds the camera by this tag, and nMapManager casts its click ray from it.
        Make<Camera>("Main Camera").tag = "MainCamera";
    }

    protected static string ActiveScene => SceneManager.GetActiveScene().name;

    protected static T Make<T>(string name = "Object", Transform parent = null) where T : Component
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent;
        return go.AddComponent<T>();
    }

    protected static T Add<T>(Component on) where T : Component => on.gameObject.AddComponent<T>();

    // A script whose Start reads the Button on its object.
    protected static T OnButton<T>() where T : Component => Add<T>(Make<Button>(typeof(T).Name));

    protected static void Click(Component c) => c.GetComponent<Button>().onClick.Invoke();

    protected static BoxCollider2D ColliderAt(Component c, float x, float y)
    {
        c.transform.position = new Vector3(x, y, 0);
        return Add<BoxCollider2D>(c);
    }

    protected static void Press(Vector3 at)
    {
        Input.mousePosition = at;
        Input.SetMouseButton(0, true);
        EngineLoop.Frame();
    }

    protected static void Release()
    {
        Input.SetMouseButton(0, false);
        EngineLoop.Frame();
    }

    protected static void MouseClick(Vector3 at)
    {
        Press(at);
        Release();
    }

    protected static SoundObject Sound()
    {
        SoundObject sound = Make<SoundObject>("SoundObject");
        sound.soundArray = new[] { Add<AudioSource>(sound), Add<AudioSource>(sound), Add<AudioSource>(sound) };
        sound.musicSourceOne = Add<AudioSource>(sound);
        sound.musicSourceTwo = Add<AudioSource>(sound);
        return sound;
    }

    /// <summary>
    /// At 1000 samples a second, the length in samples is seconds times 1000, so Clip(0.5f) makes
    /// 500 samples.
    /// </summary>
    protected static AudioClip Clip(float seconds) => AudioClip.Create("clip", (int)(seconds * 1000), 1, 1000, false);
}
