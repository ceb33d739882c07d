/** Stands in for J#'s java.io.PrintStream: hands the work on to a StreamWriter over the given stream. */
namespace java.io
{
	public class PrintStream
	{
		private System.IO.StreamWriter writer;

		public PrintStream(System.IO.Stream output)
		{
			writer = new System.IO.StreamWriter(output);
		}

		/// <summary>
		/// A null line writes an empty line here, unlike Java, which prints "null".
		/// </summary>
		public void println(string line)
		{
			writer.WriteLine(line);
		}

		public void flush()
		{
			writer.Flush();
		}

		public void close()
		{
			writer.Close();
		}
	}
}
