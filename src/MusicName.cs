/// <summary>
/// Names music tracks, with None first at value zero.
/// </summary>
public enum MusicName
{
    None,
    Intro,
    DialogueOne,
    Puzzle,
    MapLevel,
    PointClick,
    Gallery,
    Credits
}
