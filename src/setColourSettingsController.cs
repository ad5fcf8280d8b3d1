using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// The image library for set-colour blocks: each image file is loaded once and numbered, and a
/// shape can take its colour from the selected image at its place on screen.
/// </summary>
public class setColourSettingsController : MonoBehaviour
{
    List<Texture2D> images = new List<Texture2D>();
    int selectedImage;

    void Start()
    {

    }

    /// <summary>
    /// Returns the image's number, or -1 when the file cannot be read as an image.
    /// </summary>
    public int addToImageLibrary(string path)
    {
        if (!File.Exists(path))
        {
            return -1;
        }
        Texture2D tex = new Texture2D(2, 2);
        if (!tex.LoadImage(File.ReadAllBytes(path)))
        {
            return -1;
        }
        images.Add(tex);
        return images.Count - 1;
    }

    public void selectImageNum(int num)
    {
        selectedImage = num;
    }

    /// <summary>
    /// x and y are screen pixels from the bottom-left corner, scaled to the image's size.
    /// </summary>
    public Color getImageColour(float x, float y)
    {
        Texture2D tex = images[selectedImage];
        return tex.GetPixel((int)(x * tex.width / Screen.width), (int)(y * tex.height / Screen.height));
    }

    // Update is called once per frame
    void Update()
    {

    }
}
