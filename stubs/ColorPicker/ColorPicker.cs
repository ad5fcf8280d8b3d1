// Stand-in for the colour-picker asset: holds the picked colour and reports each change. The host
// sets the colour as the user would by dragging in the picker.
using System;
using UnityEngine;

public class ColorPicker : MonoBehaviour
{
    Color current = Color.white;

    public event Action<Color> onColorChanged;

    public Color color
    {
        get { return current; }
        set
        {
            current = value;
            onColorChanged?.Invoke(value);
        }
    }
}
