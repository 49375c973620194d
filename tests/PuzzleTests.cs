/*
 * Scene tests for the puzzles: drag puzzles, where pieces laid out by RandomizePieces are dropped
 * into slots, rotate puzzles turned a quarter turn per click, and a slide puzzle. Score builds the
 * ScoreManager that counts right fits, and Solved reads the outcome as an end window at alpha 1
 * with time stopped. Drag and rotate boards first show a loading canvas, so tests run the loop
 * about five seconds before input counts. Input comes from the SceneTest press, release, click and
 * touch helpers, with EngineLoop frames between steps.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PuzzleTests : SceneTest
{
    static ScoreManager Score(int pieces)
    {
        Make<GameManager>("GameManager");
        Sound();
        ScoreManager score = Make<ScoreManager>("Score");
        // Each test passes the number of pieces that must fit right; the end window appears only
        // after that many.
        score.numberOfPieces = pieces;
        score.colorRight = new Color(0, 1, 0);
        score.colorWrong = new Color(1, 0, 0);
        score.endWindow = Make<CanvasGroup>("End Window");
        // The window starts hidden so Solved passes only once the score shows it.
        score.endWindow.alpha = 0;
        return score;
    }

    static bool Solved(ScoreManager score) => score.endWindow.alpha == 1 && Time.timeScale == 0;

    // Pieces of a drag puzzle, laid out by RandomizePieces; columns at x -12, -10, 10, 12.
    static Piece[] DragPieces(int count, PuzzleMode mode, PuzzleType type)
    {
        RandomizePieces group = Make<RandomizePieces>("Pieces");
        group.puzzleMode = mode;
        group.puzzleType = type;
        group.colunasEsquerda = new Vector2(-12, -10);
        group.colunasDireita = new Vector2(10, 12);
        group.positionYRange = new Vector2(-6, 6);
        group.canvasLoading = new GameObject("Loading");
        Piece[] pieces = new Piece[count];
        for (int i = 0; i < count; i++)
        {
            pieces[i] = Make<Piece>("Piece " + i, group.transform);
            // id i makes slot i, whose piece_id is i, the right slot for piece i.
            pieces[i].id = i;
            pieces[i].tag = "Piece";
            pieces[i].gameObject.layer = LayerMask.NameToLayer("Piece_Normal");
            Add<SpriteRenderer>(pieces[i]);
            Add<Rigidbody2D>(pieces[i]);
            Add<BoxCollider2D>(pieces[i]);
        }
        return pieces;
    }

    // A board of four units a side with a slot for each piece, and the dragger.
    static Slot[] Board(int count)
    {
        Make<DragPiece>("Dragger");
        // The board spans -4 to 4 on both axes; slots at x = 2i - 3 (-3, -1, 1, 3 for four) all
        // lie on it, and the origin is on the board but in no slot.
        BoxCollider2D board = ColliderAt(Make<Transform>("Board"), 0, 0);
        board.size = new Vector2(8, 8);
        board.tag = "Board";
        Slot[] slots = new Slot[count];
        for (int i = 0; i < count; i++)
        {
            slots[i] = Make<Slot>("Slot " + i);
            ColliderAt(slots[i], i * 2 - 3, 0).tag = "EmptySlot";
            slots[i].piece_id = i;
        }
        return slots;
    }

    static void Drag(Component piece, Component to)
    {
        // Three frames follow the press and move and three more the release, so pick-up, follow
        // and drop each run before the next check.
        Press(piece.transform.position);
        Input.mousePosition = to.transform.position;
        EngineLoop.Run(3);
        Release();
        EngineLoop.Run(3);
    }

    [Fact]
    public void DragPuzzleFitsPiecesIntoSlotsUntilSolved()
    {
        ScoreManager score = Score(4);
        Slot[] slots = Board(4);
        Piece[] pieces = DragPieces(4, PuzzleMode.AllPieces, PuzzleType.Swap);
        EngineLoop.Frame();
        // The loading canvas is still up after the first frame and gone within five seconds;
        // laid-out pieces stand at half scale.
        Assert.True(GameObject.FindObjectOfType<RandomizePieces>().canvasLoading.activeSelf);
        EngineLoop.RunFor(5);
        Assert.False(GameObject.FindObjectOfType<RandomizePieces>().canvasLoading.activeSelf);
        Assert.All(pieces, p => Assert.Equal(0.5f, p.transform.localScale.x));

        // Over the board a dragged piece shows at full size.
        Press(pieces[0].transform.position);
        Input.mousePosition = Vector3.zero;
        EngineLoop.Run(3);
        Assert.True(pieces[0].beingDragged);
        Assert.Equal(1, pieces[0].transform.localScale.x);
        Release();
        EngineLoop.Run(3);

        // Piece 0 in slot 1 is a wrong fit: it snaps to the slot, turns colorWrong and marks the
        // slot FilledSlot.
        Drag(pieces[0], slots[1]);
        SpriteRenderer sprite = pieces[0].GetComponent<SpriteRenderer>();
        Assert.Equal(score.colorWrong, sprite.color);
        Assert.Equal("FilledSlot", slots[1].tag);
        Assert.Equal(slots[1].transform.position, pieces[0].transform.position);

        // A fitted piece can be lifted again.
        Drag(pieces[0], slots[0]);
        // Moving it on frees slot 1 again, and in slot 0 it is right.
        Assert.Equal("EmptySlot", slots[1].tag);
        Assert.Equal(score.colorRight, sprite.color);
        // A right piece stays fixed through a pause.
        GameManager.instance.Pause();
        GameManager.instance.Play();
        // Pause then Play leaves the right piece's collider off, and its gotRightClip is the
        // latest one-shot on the sound object.
        Assert.False(pieces[0].GetComponent<Collider2D>().enabled);
        Assert.Same(pieces[0].gotRightClip, SoundObject.instance.soundArray.Last().oneShotClip);

        // Pieces 1 to 3 each go into their own slot; only after the fourth right fit does the end
        // window show.
        for (int i = 1; i < 4; i++)
        {
            Assert.False(Solved(score));
            Drag(pieces[i], slots[i]);
        }
        Assert.True(Solved(score));
    }

    [Fact]
    public void OneByOneShowsTheNextPieceAfterARightFit()
    {
        Score(3);
        Slot[] slots = Board(3);
        Piece[] pieces = DragPieces(3, PuzzleMode.OneByOne, PuzzleType.Swap);
        EngineLoop.RunFor(5);
        // One-by-one mode shows a single piece at full scale; its right fit keeps it active, shows
        // the next and moves it to the scene root.
        Piece shown = pieces.Single(p => p.gameObject.activeSelf);
        Assert.Equal(1, shown.transform.localScale.x);

        Drag(shown, slots[shown.id]);

        Assert.Equal(2, pieces.Count(p => p.gameObject.activeSelf));
        Assert.Null(shown.transform.parent);
    }

    [Fact]
    public void PiecesAreLaidOutInColumnsByPuzzleType()
    {
        Score(7);
        Piece[] traditional = DragPieces(7, PuzzleMode.AllPieces, PuzzleType.traditional);
        Piece[] tangram = DragPieces(4, PuzzleMode.AllPieces, PuzzleType.Tangram);
        Piece[] oneRow = DragPieces(2, PuzzleMode.AllPieces, PuzzleType.Swap);
        EngineLoop.RunFor(5);

        // Seven pieces in four columns take two rows, each at its own place.
        Vector3[] places = traditional.Select(p => p.transform.position).ToArray();
        Assert.All(places, v => Assert.Contains(v.x, new[] { -12f, -10f, 10f, 12f }));
        Assert.All(places, v => Assert.Contains(v.y, new[] { -6f, 6f }));
        Assert.Equal(7, places.Distinct().Count());
        // Tangram pieces sit midway in each column pair: (-12 + -10) / 2 = -11 and (10 + 12) / 2 =
        // 11; the two swap pieces fit one row, at the low end, -6.
        Assert.All(tangram, p => Assert.Contains(p.transform.position.x, new[] { -11f, 11f }));
        Assert.All(oneRow, p => Assert.Equal(-6f, p.transform.position.y));

        // A traditional piece fitted right goes back to where it was before the layout.
        Slot slot = Board(1)[0];
        // Board(1) gives a single slot at x -3 with piece_id 0, which matches traditional[0].
        Drag(traditional[0], slot);
        Assert.Equal(Vector3.zero, traditional[0].transform.position);
    }

    // A rotate puzzle whose pieces stand two units apart.
    static RotatePiece[] RotateBoard(int count, out BoardRotate board)
    {
        board = Make<BoardRotate>("Board");
        // rotationTime 0.5 is shorter than the 0.6 s waits after each click, so every turn has
        // ended before the next check.
        board.rotationTime = 0.5f;
        board.canvasLoading = new GameObject("Loading");
        RotatePiece[] pieces = new RotatePiece[count];
        for (int i = 0; i < count; i++)
        {
            pieces[i] = Make<RotatePiece>("Piece " + i, board.transform);
            ColliderAt(pieces[i], i * 2, 0).tag = "Piece";
        }
        return pieces;
    }

    static float Angle(RotatePiece piece) => Quaternion.Angle(piece.transform.rotation, piece.initialRotation);

    static void TurnUpright(RotatePiece piece)
    {
        // Up to four clicks, each followed by 0.6 s, until the piece is within 15 degrees of
        // initialRotation; four quarter turns reach any orientation a multiple of 90 degrees away.
        for (int turns = 0; turns < 4 && Angle(piece) > 15; turns++)
        {
            MouseClick(piece.transform.position);
            EngineLoop.RunFor(0.6f);
        }
    }

    [Fact]
    public void RotatePuzzleTurnsClickedPiecesAfterLoadingUntilAllStandUpright()
    {
        ScoreManager score = Score(2);
        RotatePiece[] pieces = RotateBoard(2, out BoardRotate board);
        EngineLoop.Frame();
        Quaternion start = pieces[0].transform.rotation;

        // A click before loading ends is ignored; the loading canvas is still up at 3.4 s and down
        // by 5.1 s.
        MouseClick(pieces[0].transform.position);
        Assert.False(pieces[0].rotating);
        EngineLoop.RunFor(3.4f);
        Assert.True(board.canvasLoading.activeSelf);
        EngineLoop.RunFor(1.7f);
        Assert.False(board.canvasLoading.activeSelf);

        // A second click while the piece turns is dropped: the turn stays 90 degrees.
        MouseClick(pieces[0].transform.position);
        Assert.True(pieces[0].rotating);
        MouseClick(pieces[0].transform.position);
        EngineLoop.RunFor(0.6f);
        Assert.False(pieces[0].rotating);
        // Precision 2 compares the turn with 90 degrees to two decimal places.
        Assert.Equal(90, Quaternion.Angle(start, pieces[0].transform.rotation), 2);

        TurnUpright(pieces[0]);
        Assert.False(Solved(score));
        TurnUpright(pieces[1]);
        Assert.True(Solved(score));
    }

    [Fact]
    public void TurningAnUprightPieceAwayTakesItsScoreBack()
    {
        ScoreManager score = Score(2);
        RotatePiece[] pieces = RotateBoard(2, out _);
        EngineLoop.RunFor(5.1f);

        // Turning piece 0 away after it counted takes its count back, so piece 1 alone does not
        // solve the puzzle until piece 0 is upright again.
        TurnUpright(pieces[0]);
        MouseClick(pieces[0].transform.position);
        EngineLoop.RunFor(0.6f);
        TurnUpright(pieces[1]);
        Assert.False(Solved(score));

        TurnUpright(pieces[0]);
        Assert.True(Solved(score));
    }

    [Fact]
    public void OnAndroidOnlyATouchThatBeginsTurnsAPiece()
    {
        Application.platform = RuntimePlatform.Android;
        Score(2);
        RotatePiece piece = RotateBoard(1, out _)[0];
        EngineLoop.RunFor(5.1f);

        // A Moved touch on the piece does nothing; only a Began touch starts the turn.
        Input.SetTouches(new Touch { position = piece.transform.position, phase = TouchPhase.Moved });
        EngineLoop.Frame();
        Assert.False(piece.rotating);
        Input.SetTouches(new Touch { position = piece.transform.position, phase = TouchPhase.Began });
        EngineLoop.Frame();
        Assert.True(piece.rotating);
    }

    [Fact]
    public void SlidePuzzleSwapsOnlyAPieceBesideTheGap()
    {
        BoardSlideFit board = Make<BoardSlideFit>("Board");
        // 2 rows by 3 columns, 2 units apart with colliders of the same size, give six cells; one
        // piece becomes the gap, board.slotPiece, tagged EmptySlot with its sprite hidden.
        board.numberOfRows = 2;
        board.numberOfCols = 3;
        board.offset = new Vector2(2, 2);
        for (int i = 0; i < 6; i++)
        {
            SlidePiece piece = Make<SlidePiece>("Piece " + i, board.transform);
            piece.tag = "Piece";
            Add<SpriteRenderer>(piece);
            Add<BoxCollider2D>(piece).size = new Vector2(2, 2);
        }
        EngineLoop.Frame();
        SlidePiece gap = board.slotPiece;
        SlidePiece[] pieces = board.transform.Cast<Transform>().Select(t => t.GetComponent<SlidePiece>()).ToArray();
        // row * 3 + col numbers the cells 0 to 5, so six distinct numbers mean no two pieces share
        // a cell.
        Assert.Equal(6, pieces.Select(p => p.row * 3 + p.col).Distinct().Count());
        Assert.Equal("EmptySlot", gap.tag);
        Assert.False(gap.GetComponent<SpriteRenderer>().enabled);

        // In a 2 by 3 grid some piece always differs from the gap in both row and column; clicking
        // it leaves every cell unchanged.
        SlidePiece far = pieces.First(p => p.row != gap.row && p.col != gap.col);
        (int, int)[] cells = pieces.Select(p => (p.row, p.col)).ToArray();
        MouseClick(far.transform.position);
        Assert.Equal(cells, pieces.Select(p => (p.row, p.col)).ToArray());

        // With three columns a piece one column from the gap in its row always exists; clicking it
        // swaps its cell and place with the gap's.
        SlidePiece beside = pieces.First(p => p.row == gap.row && System.Math.Abs(p.col - gap.col) == 1);
        (int row, int col) gapCell = (gap.row, gap.col), besideCell = (beside.row, beside.col);
        Vector3 gapPlace = gap.transform.position;
        MouseClick(beside.transform.position);
        Assert.Equal(gapCell, (beside.row, beside.col));
        Assert.Equal(besideCell, (gap.row, gap.col));
        Assert.Equal(gapPlace, beside.transform.position);
    }
}
