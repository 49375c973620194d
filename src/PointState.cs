/// <summary>
/// Locked is zero, so any point state left unset starts Locked.
/// </summary>
public enum PointState
{
    Locked, //Imposible visitar
    Unlocked, //Visitable
    Explored //Explorado
}
