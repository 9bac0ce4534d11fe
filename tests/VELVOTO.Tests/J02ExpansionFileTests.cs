/*
 * Two tests cover the expansion-file code. The first checks that DownloadOBB requests no fetch and
 * leaves Boot as the active scene. It then points the data path inside an .obb and checks that
 * AndroidOBBLoading copies the listed streaming assets into persistent data, skips missing ones,
 * and overwrites existing files only when _replaceFiles is set. The engine paths are changed
 * inside try and restored in finally. The second test checks that FileSearch.DirSearch finds
 * matching files both in a folder and below it.
 */
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace VELVOTO.Tests
{
    public class J02ExpansionFileTests
    {
        [Fact]
        public void OffAndroidNothingIsFetchedAndFromAnObbTheStreamingAssetsAreCopied()
        {
            TestHost.Fresh();
            GooglePlayDownloader.FetchRequests = 0;
            Engine.SetBuildScenes("Boot", "MainMenu");
            Engine.LoadScene("Boot");
            Engine.Build(() => new GameObject("OBB").AddComponent<DownloadOBB>());
            Engine.Run(1f);
            Assert.Equal(0, GooglePlayDownloader.FetchRequests);
            Assert.Equal("Boot", SceneManager.GetActiveScene().name);

            // The app runs from inside its expansion file: the listed streaming assets are extracted.
            string streaming = Path.Combine(Application.persistentDataPath, "..", Path.GetFileName(Application.persistentDataPath) + "-assets");
            Directory.CreateDirectory(Path.Combine(streaming, "Videos"));
            File.WriteAllText(Path.Combine(streaming, "Videos", "trailer.mp4"), "new trailer");
            File.WriteAllText(Path.Combine(streaming, "intro.mp4"), "new intro");
            // An older copy is already in persistent data, to show that a plain extraction leaves
            // existing files alone.
            File.WriteAllText(Path.Combine(Application.persistentDataPath, "intro.mp4"), "old intro");
            string dataPath = Application.dataPath, streamingPath = Application.streamingAssetsPath;
            // The data path is set inside an .obb file, which is the case in which the listed
            // assets get extracted.
            Engine.DataPath = "/data/app/main.1.com.game.obb/assets";
            Engine.StreamingAssetsPath = streaming;
            try
            {
                // missing.mp4 exists nowhere under the streaming folder, so it must be skipped
                // without creating any file.
                var paths = new[] { "Videos/trailer.mp4", "intro.mp4", "missing.mp4" };
                Engine.Build(() => new GameObject("Extract").AddComponent<AndroidOBBLoading>().Set("_paths", paths));
                Engine.Run(0.2f);
                Assert.Equal("new trailer", File.ReadAllText(Path.Combine(Application.persistentDataPath, "Videos", "trailer.mp4")));
                // intro.mp4 already existed, so without _replaceFiles the old copy stays.
                Assert.Equal("old intro", File.ReadAllText(Path.Combine(Application.persistentDataPath, "intro.mp4")));
                Assert.False(File.Exists(Path.Combine(Application.persistentDataPath, "missing.mp4")));

                // The same paths run again with _replaceFiles set, and this time the existing
                // intro.mp4 is overwritten.
                Engine.Build(() => new GameObject("Extract").AddComponent<AndroidOBBLoading>().Set("_paths", paths).Set("_replaceFiles", true));
                Engine.Run(0.2f);
                Assert.Equal("new intro", File.ReadAllText(Path.Combine(Application.persistentDataPath, "intro.mp4")));
            }
            finally
            {
                Engine.DataPath = dataPath;
                Engine.StreamingAssetsPath = streamingPath;
            }
        }

        [Fact]
        public void FileSearchFindsTheFolderOwnFilesAndThoseBelow()
        {
            TestHost.Fresh();
            string root = Path.Combine(Application.persistentDataPath, "search");
            Directory.CreateDirectory(Path.Combine(root, "Videos"));
            File.WriteAllText(Path.Combine(root, "intro.mp4"), "");
            File.WriteAllText(Path.Combine(root, "Videos", "trailer.mp4"), "");
            File.WriteAllText(Path.Combine(root, "notes.txt"), "");
            // The folder's own file comes before the one in Videos, and notes.txt is left out by
            // the pattern.
            Assert.Equal(new[] { Path.Combine(root, "intro.mp4"), Path.Combine(root, "Videos", "trailer.mp4") }, FileSearch.DirSearch(root, "*.mp4"));
        }
    }
}
