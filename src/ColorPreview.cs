/*
 * Keeps a Graphic's color matched to a ColorPicker. Start copies the picker's current color and
 * subscribes to onColorChanged, and OnDestroy unsubscribes if the picker still exists.
 */
using UnityEngine;
using UnityEngine.UI;

[AddComponentMenu("UI/Color Preview", 80)]
[DisallowMultipleComponent]
[RequireComponent(typeof(Graphic))]
public class ColorPreview : MonoBehaviour
{
    public Graphic previewGraphic;

    public ColorPicker colorPicker;

    private void Start()
    {
        previewGraphic.color = colorPicker.color;
        colorPicker.onColorChanged += OnColorChanged;
    }

    public void OnColorChanged(Color c)
    {
        previewGraphic.color = c;
    }

    private void OnDestroy()
    {
        if (colorPicker != null) colorPicker.onColorChanged -= OnColorChanged;
    }
}
