// Stand-in for the Unity engine (not Unity's code): WWW reads local files (plain paths or file:// URLs);
// there is no network here, so any other address gives an error.
using System;
using System.IO;

namespace UnityEngine
{
	public class WWW : CustomYieldInstruction, IDisposable
	{
		public WWW(string url)
		{
			this.url = url;
			var path = url.StartsWith("file://") ? url.Substring(7) : url;
			if (url.Contains("://") && !url.StartsWith("file://")) error = "Cannot connect to destination host";
			else if (!File.Exists(path)) error = "File not found: " + path;
			else bytes = File.ReadAllBytes(path);
		}
		public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }
		public string url { get; }
		public byte[] bytes { get; }
		public string error { get; }
		public string text => bytes == null ? "" : System.Text.Encoding.UTF8.GetString(bytes);
		public bool isDone => true;
		public float progress => 1f;
		public override bool keepWaiting => false;
		public void Dispose() { }
	}
}
