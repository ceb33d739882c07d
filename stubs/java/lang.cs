/** Stands in for J#'s java.lang (StringBuffer, Exception): hands the work on to .NET's StringBuilder and Exception. */
namespace java.lang
{
	public class StringBuffer
	{
		private System.Text.StringBuilder builder = new System.Text.StringBuilder();

		/// <summary>
		/// A null string appends nothing here, unlike Java, which appends "null".
		/// </summary>
		public void append(string s)
		{
			builder.Append(s);
		}

		public void append(char c)
		{
			builder.Append(c);
		}

		public int length()
		{
			return builder.Length;
		}

		public char charAt(int index)
		{
			return builder[index];
		}

		public override string ToString()
		{
			return builder.ToString();
		}
	}

	public class Exception : System.Exception
	{
	}
}
