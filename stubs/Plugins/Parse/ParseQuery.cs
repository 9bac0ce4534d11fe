// Stand-in for the Parse SDK (not its code): written from the game's calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Parse
{
    public class ParseQuery<T> where T : ParseObject
    {
        private readonly string _className;
        private readonly List<Func<ParseObject, bool>> _filters = new List<Func<ParseObject, bool>>();
        private string _orderKey;
        /// <summary>
        /// -1 means no limit here, so every matching row comes back. A Parse query sent without
        /// Limit returns at most 100 rows.
        /// </summary>
        private int _limit = -1;

        public ParseQuery(string className)
        {
            _className = className;
        }

        private ParseQuery<T> With(Action<ParseQuery<T>> change)
        {
            var query = new ParseQuery<T>(_className);
            query._filters.AddRange(_filters);
            query._orderKey = _orderKey;
            query._limit = _limit;
            change(query);
            return query;
        }

        public ParseQuery<T> WhereEqualTo(string key, object value)
        {
            return With(q => q._filters.Add(row => row.ContainsKey(key) && Same(row[key], value)));
        }

        public ParseQuery<T> WhereLessThan(string key, object value)
        {
            return With(q => q._filters.Add(row => row.ContainsKey(key) && Compare(row[key], value) < 0));
        }

        public ParseQuery<T> WhereContainedIn<TIn>(string key, IEnumerable<TIn> values)
        {
            var list = values.Cast<object>().ToList();
            return With(q => q._filters.Add(row => row.ContainsKey(key) && list.Any(v => Same(row[key], v))));
        }

        public ParseQuery<T> OrderBy(string key)
        {
            return With(q => q._orderKey = key);
        }

        public ParseQuery<T> Limit(int count)
        {
            return With(q => q._limit = count);
        }

        private List<T> Run()
        {
            lock (ParseObject.Lock)
            {
                List<ParseObject> table;
                IEnumerable<ParseObject> rows = ParseObject.Tables.TryGetValue(_className, out table) ? table : new List<ParseObject>();
                rows = rows.Where(row => _filters.All(f => f(row)));
                if (_orderKey != null)
                    rows = rows.OrderBy(row => row.ContainsKey(_orderKey) ? row[_orderKey] : null, Comparer<object>.Create(Compare));
                if (_limit >= 0)
                    rows = rows.Take(_limit);
                return rows.Select(row => (T)row.Copy()).ToList();
            }
        }

        /// <summary>
        /// Runs at once against the in-memory rows and returns a finished task, unlike the SDK's
        /// find, which is a server request that can fail.
        /// </summary>
        public Task<IEnumerable<T>> FindAsync()
        {
            return Task.FromResult<IEnumerable<T>>(Run());
        }

        public Task<int> CountAsync()
        {
            return Task.FromResult(Run().Count);
        }

        public Task<T> FirstAsync()
        {
            var rows = Run();
            if (rows.Count == 0)
                return Task.FromException<T>(new InvalidOperationException("No results matched the query."));
            return Task.FromResult(rows[0]);
        }

        private static bool Same(object a, object b)
        {
            if (IsNumber(a) && IsNumber(b))
                return Convert.ToDouble(a) == Convert.ToDouble(b);
            return Equals(a, b);
        }

        private static int Compare(object a, object b)
        {
            if (a == null || b == null)
                return (a == null ? 0 : 1) - (b == null ? 0 : 1);
            if (IsNumber(a) && IsNumber(b))
                return Convert.ToDouble(a).CompareTo(Convert.ToDouble(b));
            return Comparer.Default.Compare(a, b);
        }

        private static bool IsNumber(object value)
        {
            return value is sbyte || value is byte || value is short || value is ushort || value is int || value is uint
                || value is long || value is ulong || value is float || value is double || value is decimal;
        }
    }
}
