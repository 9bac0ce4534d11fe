// Stand-in for the Play expansion-file downloader (not its code): written from the game's calls.
// This is not Android; its expansion storage is a folder of the persistent data, and fetch requests are only counted.
using System.IO;
using UnityEngine;

public static class GooglePlayDownloader
{
    public static int FetchRequests;

    public static bool RunningOnAndroid()
    {
        return false;
    }

    public static string GetExpansionFilePath()
    {
        return Path.Combine(Application.persistentDataPath, "obb");
    }

    public static string GetMainOBBPath(string expansionFilePath)
    {
        return FindOBB(expansionFilePath, "main");
    }

    public static string GetPatchOBBPath(string expansionFilePath)
    {
        return FindOBB(expansionFilePath, "patch");
    }

    public static void FetchOBB()
    {
        FetchRequests++;
    }

    private static string FindOBB(string folder, string kind)
    {
        if (folder == null || !Directory.Exists(folder))
            return null;
        string[] files = Directory.GetFiles(folder, kind + ".*.obb");
        return files.Length > 0 ? files[0] : null;
    }
}
