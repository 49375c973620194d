/*
 * Adds a full-screen colour filter that runs on the camera image. Each mode is a row of three
 * colours, which are passed to the "Hidden/ChannelMixer" shader as _R, _G and _B. The mode is read
 * from PlayerPrefs, where the settings button stores it. Mode 0 copies the image unchanged, and
 * ExecuteInEditMode lets the filter run in the editor as well.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ColorBlindFilter : MonoBehaviour {
    public ColorBlindMode mode;
    /// <summary>
    /// Remembers which row was last sent to the material, so the shader colours are set again only
    /// when the mode changes.
    /// </summary>
    ColorBlindMode previousMode;
    public bool showDifference = false;

    Material material;

    /// <summary>
    /// Row 0 is the identity mix, with pure red, green and blue, and matches the pass-through mode;
    /// the row index is the mode cast to int.
    /// </summary>
    static Color[,] RGB = new Color[,] {
        {new Color(1f, 0, 0), new Color(0, 1f, 0), new Color(0, 0, 1f)},
        {new Color(0.81667f, 0.18333f, 0), new Color(0.33333f, 0.66667f, 0), new Color(0, 0.125f, 0.875f)},
        {new Color(0.625f, 0.375f, 0f), new Color(0.7f, 0.3f, 0), new Color(0, 0.3f, 0.7f)},
        {new Color(0.8f, 0.2f, 0), new Color(0.25833f, 0.74167f, 0), new Color(0, 0.14167f, 0.85833f)}
    };

    void Awake() {
        
        // The shader is looked up by name at runtime, so it must be included in the build for this
        // to find it.
        material = new Material(Shader.Find("Hidden/ChannelMixer"));
        material.SetColor("_R", RGB[0, 0]);
        material.SetColor("_G", RGB[0, 1]);
        material.SetColor("_B", RGB[0, 2]);
    }

    public void ChangeMode()
    {
        // The stored int is cast straight to ColorBlindMode and then used as a row index into RGB,
        // so only values 0 to 3 have a row.
        mode = (ColorBlindMode)PlayerPrefs.GetInt("DaltonismIndex");
    }

    void OnRenderImage(RenderTexture source, RenderTexture destination) {
        // Mode 0 skips the material and copies the image directly.
        if (mode == 0) {
            Graphics.Blit(source, destination);
        } else {
            // previousMode starts at its default value of 0, so the first non-zero mode always
            // triggers this assignment.
            if (mode != previousMode) { // re-assign material values only when needed
                material.SetColor("_R", RGB[(int)mode, 0]);
                material.SetColor("_G", RGB[(int)mode, 1]);
                material.SetColor("_B", RGB[(int)mode, 2]);
                previousMode = mode;
            }
            // showDifference picks shader pass 1 instead of pass 0.
            Graphics.Blit(source, destination, material, (showDifference) ? 1 : 0);
        }
    }

    void Start()
    {
        ChangeMode();
    }
}
