/*
 * Turns a sprite outline on or off by writing _Outline and _OutlineColor into a
 * MaterialPropertyBlock on the SpriteRenderer, which changes only this renderer and not the shared
 * material. Update reapplies the values every frame, and ExecuteInEditMode makes inspector changes
 * show in the editor too.
 */
using UnityEngine;

[ExecuteInEditMode]
public class SpriteOutline : MonoBehaviour {
    public Color color = Color.white;
    public bool outline = false;
    [Range(0, 16)]
    public float outlineWeight;
    SpriteRenderer spriteRenderer;

    void OnEnable() {
        spriteRenderer = GetComponent<SpriteRenderer>();
        UpdateOutline(outline);
    }

    void OnDisable() {
        // Setting the weight to zero on disable clears the outline even though the outline flag
        // keeps its value.
        UpdateOutline(false);
    }

    void Update(){
        UpdateOutline(outline);
    }

    void UpdateOutline(bool outline) {
        // The existing block is read before writing, so other property overrides on this renderer
        // are kept.
        MaterialPropertyBlock mpb = new MaterialPropertyBlock();
        spriteRenderer.GetPropertyBlock(mpb);
        // When the outline is off, the weight becomes 0. The colour is still written, but with no
        // weight nothing is drawn.
        mpb.SetFloat("_Outline", outline ? outlineWeight : 0f);
        mpb.SetColor("_OutlineColor", color);
        spriteRenderer.SetPropertyBlock(mpb);
    }
}
