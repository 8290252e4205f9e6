using System.IO;
using UnityEngine;

/// <summary>
/// Where the game's files are: the data files inside the data folder, and the save folder.
/// </summary>
public static class Defines
{
    public const string dataDialogsXML = "Data/dialogs.xml";
    public const string dataLocalizationFolder = "Data/Localization";

    public static string GetSavePath()
    {
        return Path.Combine(Application.persistentDataPath, "Saves");
    }
}
