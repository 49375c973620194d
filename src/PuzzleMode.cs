/// <summary>
/// Two puzzle modes: all pieces at once, or one by one.
/// </summary>
public enum PuzzleMode
{
    AllPieces,
    OneByOne
}
