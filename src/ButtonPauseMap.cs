using UnityEngine;
using UnityEngine.UI;

public class ButtonPauseMap : MonoBehaviour
{
    // Shared Variables
    bool gameIsPaused = true;

    void Start()
    {
        gameIsPaused = true;

        GetComponent<Button>().onClick.AddListener(() => { Play(); });
    }

    /// <summary>
    /// The event is static, so unsubscribing in OnDisable keeps disabled or destroyed buttons from
    /// being called.
    /// </summary>
    void OnEnable()
    {
        nMapManager.OnProcessingPathEnd += Pause;
    }

    void OnDisable()
    {
        nMapManager.OnProcessingPathEnd -= Pause;
    }

    void Pause()
    {
        gameIsPaused = true;
        GetComponent<Button>().interactable = true;

        GameManager.instance.Pause();

        // Quando ele terminar de desenhar o caminho traçado, eu
        // devo dar PAUSE Cara, no Timescale do jogo. Então eu
        // posso utilizar os OnMouseDown normalmente, já que o
        // caminho terá sido traçado
    }

    /// <summary>
    /// The button stays disabled while the path is drawn and is re-enabled by Pause when drawing
    /// ends.
    /// </summary>
    void Play()
    {
        gameIsPaused = false;
        GetComponent<Button>().interactable = false;
        nMapManager.instance.StartPath();
    }
}
