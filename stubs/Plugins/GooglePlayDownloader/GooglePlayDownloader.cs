// Stand-in for the Play expansion-file downloader (not its code): written from the game's calls.
// This is not Android: there is no expansion storage, and fetch requests are only counted.
using System.IO;

public static class GooglePlayDownloader
{
    public static int FetchRequests;

    public static bool RunningOnAndroid()
    {
        return false;
    }

    public static string GetExpansionFilePath()
    {
        return null;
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
