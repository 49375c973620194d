/// <summary>
/// Lists a normal display mode and three color-vision deficiency modes.
/// </summary>
public enum ColorBlindMode
{
    Normal,
    Protanomaly,
    Deuteranopia,
    Deuteranomaly
}
