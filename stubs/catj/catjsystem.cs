/** Stands in for the CATJDialog host's servlet system (com.quavanex.catjsystem): its servlets, sessions, requests and URIs. */
namespace com.quavanex.catjsystem
{
	/** A servlet that the host calls when a browser asks for it. */
	public abstract class CATServlet
	{
		public abstract void request(string iPathInfo, CATSession iSession, CATServletRequest iRequest);
	}

	/** A browser's session on the host, served under the host's root URI. */
	public class CATSession
	{
		[System.ThreadStatic]
		private static CATSession current;
		private System.Collections.Hashtable properties = new System.Collections.Hashtable();
		internal string rootURI;

		public CATSession(string rootURI)
		{
			this.rootURI = rootURI;
		}

		/** The session the host is serving on this thread. */
		public static CATSession getCurrentSession()
		{
			return current;
		}

		public static void setCurrentSession(CATSession session)
		{
			current = session;
		}

		public object getProperty(string name)
		{
			return properties[name];
		}

		public void setProperty(string name, object value)
		{
			properties[name] = value;
		}

		public void removeProperty(string name)
		{
			properties.Remove(name);
		}
	}

	/** A browser's request: its parameters, and the output the answer is written to. */
	public class CATServletRequest
	{
		private System.Collections.Generic.IDictionary<string, string> parameters;
		private System.IO.Stream output;
		private string contentType;

		public CATServletRequest(System.Collections.Generic.IDictionary<string, string> parameters, System.IO.Stream output)
		{
			this.parameters = parameters;
			this.output = output;
		}

		public string getParameter(string name)
		{
			string value;
			return parameters.TryGetValue(name, out value) ? value : null;
		}

		public void setContentType(string contentType)
		{
			this.contentType = contentType;
		}

		public string getContentType()
		{
			return contentType;
		}

		public System.IO.Stream getOutput()
		{
			return output;
		}
	}

	public class CATServletManager
	{
		/** The URI under which the host serves 'name'; for "" the host's root, ending in '/'. */
		public static string getURI(CATSession session, string name)
		{
			return session.rootURI.TrimEnd('/') + "/" + name;
		}
	}
}
