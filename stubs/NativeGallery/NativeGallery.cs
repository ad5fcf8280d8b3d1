// Stand-in for the phone-gallery plug-in: the gallery is a device, so the picture is written as a
// PNG into a folder named by the album under the user's pictures folder, and the log says so.
using System;
using System.IO;
using UnityEngine;

namespace NativeGalleryNamespace
{
}

public static class NativeGallery
{
    public static void SaveImageToGallery(Texture2D image, string album, string filenameFormatted)
    {
        string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyPictures, Environment.SpecialFolderOption.Create), album);
        Directory.CreateDirectory(folder);
        string path = Path.Combine(folder, filenameFormatted + ".png");
        File.WriteAllBytes(path, image.EncodeToPNG());
        Debug.Log("gallery stand-in: saved " + path);
    }
}
