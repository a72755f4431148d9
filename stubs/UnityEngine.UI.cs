// Part of the stand-in for the Unity engine in UnityEngine.cs: the UI components that the scripts use.
namespace UnityEngine.UI;

/// <summary>
/// A UI label.
/// </summary>
public class Text : Component
{
    public string text;
    public Color color;
}

/// <summary>
/// An outline around a UI element.
/// </summary>
public class Outline : Component
{
    public Vector2 effectDistance;
}
