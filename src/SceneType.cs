/// <summary>
/// Five scene categories, with Normal last rather than at zero.
/// </summary>
public enum SceneType
{
    PointClick,
    MapLevel,
    GameIntro,
    GameEnd,
    Normal
}
