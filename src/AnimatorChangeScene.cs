/*
 * Loads the scene named in the inspector when ChangeScene is called, for example from an animation
 * event or a UI event.
 */
using UnityEngine;

public class AnimatorChangeScene : MonoBehaviour
{
    public string sceneName;

    public void ChangeScene()
    {
        SceneInteractions.GoToSceneString(sceneName);
    }
}
