/*
 * Keeps named objects that actions share while a plan runs; unnamed Write and Read calls go to the
 * item called __default. Writing replaces any existing value, so each name holds one object.
 */
using System.Collections.Generic;

namespace SelbeTro.Automation
{
    /// <summary>
    /// the running process's context，it should pass thru all the actions and the plans.
    /// </summary>
    public class ExecutionContext
    {
        /// <summary>
        /// default context item's name
        /// </summary>
        public const string DEFAULT_ITEM_NAME = "__default";

        /// <summary>
        /// Uses the default string comparer, so names are case-sensitive, and a null name throws
        /// ArgumentNullException.
        /// </summary>
        private Dictionary<string, object> _items;

        public ExecutionContext()
        {
            _items = new Dictionary<string, object>();
        }

        public bool HasItem(string name)
        {
            return _items.ContainsKey(name);
        }

        public void Write(object value)
        {
            Write(DEFAULT_ITEM_NAME, value);
        }

        public void Write(string name, object value)
        {
            if (_items.ContainsKey(name))
            {
                _items[name] = value;
            }
            else
            {
                _items.Add(name, value);
            }
        }

        public bool Read(out object output)
        {
            return Read(DEFAULT_ITEM_NAME, out output);
        }
        /// <summary>
        /// Read(name) returns null both for a missing item and for a stored null; this overload
        /// tells the two apart by its return value.
        /// </summary>
        public bool Read(string name, out object output)
        {
            output = null;
            if (!_items.ContainsKey(name))
                return false;
            return _items.TryGetValue(name, out output);
        }

        public object Read()
        {
            return Read(DEFAULT_ITEM_NAME);
        }
        public object Read(string name)
        {
            if (_items.ContainsKey(name))
            {
                object output = null;
                if (!_items.TryGetValue(name, out output))
                    return null;
                return output;
            }
            return null;
        }

        /// <summary>
        /// Returns false when no default item existed.
        /// </summary>
        public bool ClearDefault()
        {
            return _items.Remove(DEFAULT_ITEM_NAME);
        }
        public bool Remove(string name)
        {
            return _items.Remove(name);
        }

        /// <summary>
        /// Removes every item, the default one included.
        /// </summary>
        public void Clear()
        {
            _items.Clear();
        }
    }
}
