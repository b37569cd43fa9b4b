// Stand-in for the engine's script runtime (Boo.Lang.Runtime, UnityScript.Lang): the few helpers
// that scripts converted from the engine's script languages call.
using System.Collections.Generic;

namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        public static bool ToBool(object value) => value is bool b ? b : value != null;
    }
}

namespace UnityScript.Lang
{
    /// <summary>A growable list of objects; setting past the end grows it.</summary>
    public class Array
    {
        readonly List<object> items = new List<object>();
        public static explicit operator Array(System.Array source)
        {
            var a = new Array();
            foreach (object o in source) a.items.Add(o);
            return a;
        }
        public int length => items.Count;
        public object this[int index]
        {
            get => items[index];
            set { while (items.Count <= index) items.Add(null); items[index] = value; }
        }
        public void push(object value) => items.Add(value);
    }
}
