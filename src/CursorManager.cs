/*
 * Keeps the first CursorManager that wakes as the static instance; later copies leave the existing
 * instance in place.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CursorManager : MonoBehaviour
{
    public static CursorManager instance;

    void Awake()
    {
        if (instance == null)
            instance = this;
    }
}
