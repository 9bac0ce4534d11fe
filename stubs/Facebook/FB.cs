// Stand-in for the Facebook SDK (not its code): written from the game's calls.
// It is compiled into the game (VELVOTO.csproj) beside the SDK files the game keeps, whose types (HttpMethod, IGraphResult) it uses.
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
    public static class FB
    {
        public static bool IsLoggedIn
        {
            get { return false; }
        }

        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback)
        {
            if (callback != null)
                callback(new ErrorResult());
        }

        private class ErrorResult : IGraphResult
        {
            public string Error { get { return "Not logged in"; } }
            public IDictionary<string, object> ResultDictionary { get { return null; } }
            public string RawResult { get { return null; } }
            public bool Cancelled { get { return false; } }
            public IList<object> ResultList { get { return null; } }
            public Texture2D Texture { get { return null; } }
        }
    }
}
