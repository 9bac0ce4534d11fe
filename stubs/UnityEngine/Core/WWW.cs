// Stand-in for the Unity engine (not Unity's code): WWW reads local files (plain paths or file:// URLs);
// there is no network here, so any other address gives an error.
using System.IO;

namespace UnityEngine
{
	public class WWW : CustomYieldInstruction
	{
		public WWW(string url)
		{
			var path = url.StartsWith("file://") ? url.Substring(7) : url;
			if (url.Contains("://") && !url.StartsWith("file://")) error = "Cannot connect to destination host";
			else if (!File.Exists(path)) error = "File not found: " + path;
			else bytes = File.ReadAllBytes(path);
		}
		public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }
		public byte[] bytes { get; }
		public string error { get; }
		public override bool keepWaiting => false;
		public void Dispose() { }
	}
}
