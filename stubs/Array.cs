// Stand-in for UnityScript's Array (Unity's JavaScript runtime), not that library: a growable list of
// objects.
using System.Collections;
using System.Collections.Generic;

namespace UnityScript.Lang {
	public class Array : IEnumerable {
		readonly List<object> items = new List<object>();

		/// <summary>Setting past the end grows the array.</summary>
		public object this[int index] {
			get => items[index];
			set {
				while (items.Count <= index) items.Add(null);
				items[index] = value;
			}
		}

		public void Push(object value) => items.Add(value);
		public void push(object value) => items.Add(value);
		public void Sort() => items.Sort();
		public void Reverse() => items.Reverse();
		public IEnumerator GetEnumerator() => items.GetEnumerator();
	}
}
