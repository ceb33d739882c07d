/** Stands in for the CATJDialog host's HTML rendering (com.quavanex.catjdialog.catjdghtml): browser, renderer, frames and URL conversion. */
using com.quavanex.catjsystem;

namespace com.quavanex.catjdialog.catjdghtml
{
	/** The browser of a request: type 1 is Internet Explorer. */
	public class CATHTMLBrowser
	{
		private string userAgent;
		private int type;

		public CATHTMLBrowser(string userAgent, int type)
		{
			this.userAgent = userAgent;
			this.type = type;
		}

		public string getUserAgent()
		{
			return userAgent;
		}

		public int getType()
		{
			return type;
		}
	}

	/** Renders dialogs for one browser: names each dialog's applet and locates the host's icons. */
	public class CATHTMLRenderer
	{
		private CATSession session;
		private CATHTMLBrowser browser;
		private System.Collections.Hashtable names = new System.Collections.Hashtable();

		public CATHTMLRenderer(CATSession session, CATHTMLBrowser browser)
		{
			this.session = session;
			this.browser = browser;
		}

		public CATHTMLBrowser getBrowser()
		{
			return browser;
		}

		/** The id of the dialog's applet on the page. */
		public string getName(CATDialog dialog)
		{
			if(!names.ContainsKey(dialog))
				names[dialog] = "CATJDialogApplet" + names.Count;
			return (string)names[dialog];
		}

		public string getIconURI(string icon)
		{
			return CATServletManager.getURI(session, "icons") + "/" + icon;
		}
	}

	/** A dialog's frame on the page. */
	public class CATHTMLFrame
	{
		private string path;

		public CATHTMLFrame(string path)
		{
			this.path = path;
		}

		/** The JavaScript path of the frame. */
		public string getPath()
		{
			return path;
		}
	}

	public class CATHTMLSessionManager : CATSessionManager
	{
		private System.Collections.Hashtable frames = new System.Collections.Hashtable();

		public CATHTMLSessionManager(CATSession session) : base(session)
		{
		}

		public void setJdgFrame(CATDialog dialog, CATHTMLFrame frame)
		{
			frames[dialog] = frame;
		}

		public CATHTMLFrame getJdgFrame(CATDialog dialog)
		{
			return (CATHTMLFrame)frames[dialog];
		}
	}

	public class CATHTMLUtilities
	{
		/** For a WSRP proxy, rewrites the host's URLs in the markup to the current session's "CATJDialogProxy.URL". */
		public static string convertURL(string html)
		{
			CATSession session = CATSession.getCurrentSession();
			string proxy = (string)session.getProperty("CATJDialogProxy.URL");
			if(proxy == null)
				return html;
			return html.Replace(CATServletManager.getURI(session, "").TrimEnd('/'), proxy.TrimEnd('/'));
		}
	}
}
