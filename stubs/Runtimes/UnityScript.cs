// Stand-in for the engine's older script language runtime (UnityScript.Lang), which part of src/ was
// compiled against: only the members src/ calls, written for this project from those callers.
using System.Collections;
using System.Collections.Generic;

namespace UnityScript.Lang
{
	/// <summary>The script language's growable array.</summary>
	public class Array
	{
		readonly List<object> items = new List<object>();

		public int length { get { return items.Count; } }
		public object this[int index] { get { return items[index]; } set { items[index] = value; } }
		public void Add(object value) { items.Add(value); }
	}

	public static class Extensions
	{
		public static int get_length(string s) { return s.Length; }
	}

	public static class UnityRuntimeServices
	{
		public static IEnumerator GetEnumerator(object obj) { return ((IEnumerable)obj).GetEnumerator(); }

		/// <summary>Writes a changed loop value back; the reference items iterated here need nothing.</summary>
		public static void Update(IEnumerator e, object newValue) { }
	}
}
