// Stand-in for the native plug-in that saves a picture into the phone's gallery. There is no phone here:
// the folder Gallery under Application.persistentDataPath stands for the gallery.
using System.IO;
using UnityEngine;

public static class GallerySaver
{
    public static void SavePictureToGallery(byte[] png, string name)
    {
        string path = Path.Combine(Directory.CreateDirectory(Path.Combine(Application.persistentDataPath, "Gallery")).FullName, name + ".png");
        File.WriteAllBytes(path, png);
        Debug.Log("Saved to the gallery: " + path);
    }
}
