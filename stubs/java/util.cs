/** Stands in for J#'s java.util (Hashtable, Enumeration): hands the work on to .NET's System.Collections.Hashtable. */
namespace java.util
{
	public interface Enumeration
	{
		bool hasMoreElements();
		object nextElement();
	}

	public class Hashtable
	{
		private System.Collections.Hashtable table;

		public Hashtable(int initialCapacity)
		{
			table = new System.Collections.Hashtable(initialCapacity);
		}

		/// <summary>
		/// Returns nothing and stores a null value, unlike java.util.Hashtable.put, which returns
		/// the key's previous value and refuses nulls.
		/// </summary>
		public void put(object key, object value)
		{
			table[key] = value;
		}

		public object get(object key)
		{
			return table[key];
		}

		public Enumeration keys()
		{
			return new KeyEnumeration(table.Keys.GetEnumerator());
		}

		private class KeyEnumeration : Enumeration
		{
			private System.Collections.IEnumerator keys;
			private bool more;

			public KeyEnumeration(System.Collections.IEnumerator keys)
			{
				this.keys = keys;
				more = keys.MoveNext();
			}

			public bool hasMoreElements()
			{
				return more;
			}

			public object nextElement()
			{
				object key = keys.Current;
				more = keys.MoveNext();
				return key;
			}
		}
	}
}
