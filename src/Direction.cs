/// <summary>
/// Four compass directions, then Total, whose value 4 equals their count.
/// </summary>
public enum Direction
{
    East,
    North,
    West,
    South,
    Total
}
