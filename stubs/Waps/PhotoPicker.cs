// Stand-in for the phone's photo picker reached through WapsUnitySDK.mJo (there is no phone here): "imageName" names
// the file, "TakePhoto" copies the first picture of the folder that the PHOTO_FOLDER setting names ("takeSave", the
// gallery) or the last one ("takePhoto", the camera) into persistentDataPath under that name, then answers
// messgae(file) to the object that holds LoadPhone, as the phone does.
using System;
using System.IO;
using System.Linq;
using UnityEngine;

public class PhotoPicker : AndroidJavaObject
{
    public static string Folder = Environment.GetEnvironmentVariable("PHOTO_FOLDER");
    string imageName;

    public PhotoPicker() : base("PhotoPicker")
    {
    }

    public override void Call(string methodName, params object[] args)
    {
        WapsUnitySDK.Calls.Add(methodName + " " + args[0]);
        if (methodName == "imageName")
        {
            imageName = (string)args[0];
            return;
        }
        string[] pictures = Folder == null || !Directory.Exists(Folder) ? new string[0] : Directory.GetFiles(Folder).OrderBy(f => f, StringComparer.Ordinal).ToArray();
        if (methodName != "TakePhoto" || pictures.Length == 0 || imageName == null)
        {
            return;
        }
        File.Copy((string)args[0] == "takePhoto" ? pictures[pictures.Length - 1] : pictures[0], Path.Combine(Application.persistentDataPath, imageName), true);
        foreach (GameObject go in Engine.Objects)
        {
            if (go.activeInHierarchy && go.transform.GetComponents<MonoBehaviour>().Any(c => c.GetType().Name == "LoadPhone"))
            {
                go.SendMessage("messgae", imageName);
            }
        }
    }
}
