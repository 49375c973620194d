/// <summary>
/// Three puzzle kinds, with traditional at value zero.
/// </summary>
public enum PuzzleType
{
    traditional,
    Swap,
    Tangram
}
