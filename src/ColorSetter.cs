using UnityEngine;

/// <summary>
/// One segment of a ring: the colour group it belongs to, and its colour.
/// </summary>
public class ColorSetter : MonoBehaviour {

    public int typeofhurdle;

    public void SetColor(Color32 color)
    {
        GetComponent<Renderer>().material.color = color;
    }
}
