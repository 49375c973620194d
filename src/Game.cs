/// <summary>
/// One save slot's progress. current is the game being played.
/// </summary>
[System.Serializable]
public class Game
{
    public static Game current;

    public int currentMap;
    public int maximumMap;
    public bool existent;
    public bool started;
}
