/// <summary>
/// The gallery's windows, one canvas group a frame, opened through MainMenu.EnableCanvasGroup.
/// </summary>
public class QuadroManager : MainMenu
{
    public static QuadroManager instance;

    void Awake()
    {
        instance = this;
    }
}
