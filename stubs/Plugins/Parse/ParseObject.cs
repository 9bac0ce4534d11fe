// Stand-in for the Parse SDK (not its code): written from the game's calls.
// The backend is an in-memory table per class name; saved rows are copies.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Parse
{
    public class ParseObject
    {
        public static readonly Dictionary<string, List<ParseObject>> Tables = new Dictionary<string, List<ParseObject>>();
        internal static readonly object Lock = new object();
        private static int _lastId;

        private readonly Dictionary<string, object> _data = new Dictionary<string, object>();

        public ParseObject(string className)
        {
            ClassName = className;
        }

        public string ClassName { get; private set; }
        public string ObjectId { get; private set; }

        public object this[string key]
        {
            get { return _data[key]; }
            set { _data[key] = value; }
        }

        public void Add(string key, object value)
        {
            _data.Add(key, value);
        }

        public bool ContainsKey(string key)
        {
            return _data.ContainsKey(key);
        }

        public T Get<T>(string key)
        {
            object value = _data[key];
            if (value is T || !(value is IConvertible))
                return (T)value;
            return (T)Convert.ChangeType(value, typeof(T));
        }

        /// <summary>
        /// Completes at once and never fails, unlike the SDK's save, which is a server request. The
        /// id is a running number here, not an id the server assigns.
        /// </summary>
        public Task SaveAsync()
        {
            lock (Lock)
            {
                List<ParseObject> table;
                if (!Tables.TryGetValue(ClassName, out table))
                    Tables[ClassName] = table = new List<ParseObject>();
                if (ObjectId == null)
                    ObjectId = (++_lastId).ToString();
                table.RemoveAll(row => row.ObjectId == ObjectId);
                table.Add(Copy());
            }
            return Task.CompletedTask;
        }

        internal ParseObject Copy()
        {
            var copy = new ParseObject(ClassName);
            copy.ObjectId = ObjectId;
            foreach (var pair in _data)
                copy._data[pair.Key] = pair.Value;
            return copy;
        }

        public static ParseQuery<ParseObject> GetQuery(string className)
        {
            return new ParseQuery<ParseObject>(className);
        }
    }
}
