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
}

namespace Boo.Lang
{
    public static class Builtins
    {
        public static void print(object message) => Console.WriteLine(message);
    }
}
