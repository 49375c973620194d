/// <summary>
/// Top, Bottom, Left and Right positions for a piece slide, with None last.
/// </summary>
enum PieceSlidePosition
{
    Top,
    Bottom,
    Left,
    Right,
    None
}
