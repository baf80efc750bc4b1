// Stand-in for the UnityScript and Boo runtime libraries that the converted scripts call; they
// are not served by any package registry. Only the members the scripts use.
using System;
using System.Collections;

namespace UnityScript.Lang
{
    /// <summary>UnityScript's dynamic array.</summary>
    public class Array : CollectionBase
    {
        public Array() { }
        public Array(params object[] items) { foreach (object item in items) List.Add(item); }
        public int length => Count;
        public object this[int index] { get => List[index]; set => List[index] = value; }
        public void Add(object value) => List.Add(value);
        public int Push(object value) { List.Add(value); return Count; }
        public System.Array ToBuiltin(Type type)
        {
            System.Array result = System.Array.CreateInstance(type, Count);
            for (int i = 0; i < Count; i++) result.SetValue(List[i], i);
            return result;
        }
    }

    public static class Extensions
    {
        public static int get_length(System.Array array) => array.Length;
    }

    public static class UnityRuntimeServices
    {
        public static IEnumerator GetEnumerator(object collection) => collection is IEnumerable e ? e.GetEnumerator() : new object[] { collection }.GetEnumerator();
        /// <summary>Writes a changed loop value back to a value-type collection; the scripts change none.</summary>
        public static void Update(IEnumerator enumerator, object newValue) { }
        public static Type GetTypeOf(object value) => value?.GetType();
    }
}

namespace Boo.Lang
{
    public static class Builtins
    {
        public static void print(object message) => Console.WriteLine(message);
    }
}

namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        public static string op_Addition(string left, string right) => left + right;
    }
}
