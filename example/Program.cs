// Does the engine's part for one scene: builds what the rotate puzzle's scene would hold, runs
// frames, clicks each piece until it stands upright and prints how the puzzle ends.
using UnityEngine;
using UnityEngine.SceneManagement;

// Seeds Random, loads the puzzle scene and builds its camera, sound object, managers, board and
// four collider pieces by hand. One frame runs every Start, more frames wait out the loading
// screen, and then each piece is clicked through EngineLoop's mouse path until it is within 15
// degrees of its initialRotation. The exit code is 0 only if the end window shows and time is
// paused.
Random.InitState(3);
SceneManager.LoadScene("Rotate Puzzle");

GameObject mainCamera = new GameObject("Main Camera") { tag = "MainCamera" };
mainCamera.AddComponent<Camera>();
mainCamera.transform.position = new Vector3(0, 0, -10);

SoundObject sound = new GameObject("SoundObject").AddComponent<SoundObject>();
sound.soundArray = new[] { sound.gameObject.AddComponent<AudioSource>(), sound.gameObject.AddComponent<AudioSource>() };
sound.musicSourceOne = sound.gameObject.AddComponent<AudioSource>();
sound.musicSourceTwo = sound.gameObject.AddComponent<AudioSource>();

new GameObject("GameManager").AddComponent<GameManager>();

const int pieceCount = 4;
ScoreManager score = new GameObject("ScoreManager").AddComponent<ScoreManager>();
score.numberOfPieces = pieceCount;
score.endWindow = new GameObject("End Window").AddComponent<CanvasGroup>();
// CanvasGroup alpha starts at 1, so without this the solved check would pass before any click.
score.endWindow.alpha = 0;

GameObject loading = new GameObject("Canvas Loading");
BoardRotate board = new GameObject("Board").AddComponent<BoardRotate>();
board.rotationTime = 0.5f;
board.canvasLoading = loading;

RotatePiece[] pieces = new RotatePiece[pieceCount];
for (int i = 0; i < pieceCount; i++)
{
    GameObject piece = new GameObject("Piece " + i) { tag = "Piece" };
    piece.transform.parent = board.transform;
    piece.transform.localPosition = new Vector3(i * 2, 0, 0);
    // Pieces sit 2 units apart, so colliders 1.8 wide leave a 0.2 gap between neighbours and a
    // click lands on one piece only.
    piece.AddComponent<BoxCollider2D>().size = new Vector2(1.8f, 1.8f);
    pieces[i] = piece.AddComponent<RotatePiece>();
    // 4410 samples at 44100 Hz make a clip 0.1 s long.
    pieces[i].clip1 = AudioClip.Create("rotate", 4410, 1, 44100, false);
}

EngineLoop.Frame();
foreach (RotatePiece piece in pieces)
    System.Console.WriteLine($"{piece.name} starts at {Angle(piece):F0} degrees");

while (loading.activeSelf)
    EngineLoop.Frame();
System.Console.WriteLine($"Loading screen gone after {Time.time:F1} s");

foreach (RotatePiece piece in pieces)
{
    while (Angle(piece) > 15)
    {
        Input.mousePosition = piece.transform.position;
        // The button is down for one frame. OnMouseDown goes out in that frame, and the release is
        // seen as an up in the next frame, which the rotating loop runs.
        Input.SetMouseButton(0, true);
        EngineLoop.Frame();
        Input.SetMouseButton(0, false);
        while (piece.rotating)
            EngineLoop.Frame();
        System.Console.WriteLine($"Click on {piece.name}: now {Angle(piece):F0} degrees");
    }
}

bool solved = score.endWindow.alpha == 1 && Time.timeScale == 0;
System.Console.WriteLine(solved ? "Puzzle solved: the end window shows and the game is paused" : "Puzzle not solved");
return solved ? 0 : 1;

static float Angle(RotatePiece piece) => Quaternion.Angle(piece.transform.rotation, piece.initialRotation);
