/*
 * When the app's data path contains ".obb", copies each listed file from streaming assets into
 * persistent data storage. Files that already exist are skipped unless replacement is enabled.
 * Start launches LoadFiles, which waits on LoadSingleFile for each path, so only one request runs
 * at a time.
 */
using System.IO;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

using Debug = UnityEngine.Debug;

public class AndroidOBBLoading : MonoBehaviour
{
	[SerializeField]
	private bool _replaceFiles;
	[SerializeField]
	private string[] _paths;

    void Start ()
    {
		if(Application.dataPath.Contains(".obb"))
		{
			StartCoroutine (LoadFiles ());
		}
	}
	
	IEnumerator LoadFiles ()
	{
		foreach (string path in _paths)
			yield return StartCoroutine (LoadSingleFile (path));

		Debug.Log ("OBBLoading: Finished");
	}

	IEnumerator LoadSingleFile (string path)
	{
		string persistentPath = Application.persistentDataPath + "/" + path;
		// An existing copy is kept unless _replaceFiles is set, so later launches do no extra
		// work.
		if (File.Exists (persistentPath) && !_replaceFiles) 
		{
			Debug.Log ("OBBLoading: Skipping extraction of <" + path + ">");
		} 
		else 
		{
			WWW www = new WWW (Application.streamingAssetsPath + "/" + path);

			yield return www;

			if (string.IsNullOrEmpty (www.error)) {
				Debug.Log ("OBBLoading: Extraction success for <" + path + ">");

				// Paths may contain subfolders, so the target directory is created before the
				// bytes are written.
				if (!Directory.Exists (Path.GetDirectoryName (persistentPath))) {
					Directory.CreateDirectory (Path.GetDirectoryName (persistentPath));
				}

				File.WriteAllBytes (persistentPath, www.bytes);
			} else {
				Debug.Log ("OBBLoading: Could not unpack <" + path + ">");
			}

			// The request's native handle and buffer are released, whether the file was written or not.
			www.Dispose ();
		}
	}
}
