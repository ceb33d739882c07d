using System;
using System.Collections.Generic;

using com.quavanex.catjsystem;
using com.quavanex.catjdialog;
using com.quavanex.catjdialog.catjdghtml;
using com.quavanex.catjdialog.theme;
using com.quavanex.enovwebviewerservices;

/**
* Does the CATJDialog host's part for a browser's request of a viewer dialog's web viewer,
* then calls ENOVWebViewerServlet: the page goes to standard output, the servlet's log to standard error.
* The host's root URI is the setting CATJDIALOG_URI.
*/
public class Program
{
	public static int Main(string[] args)
	{
		if(args.Length < 2)
		{
			Console.Error.WriteLine("usage: dotnet run --project example -- <user-agent> <browser-type> [--proxy <url>] [document ...]");
			return 1;
		}
		// Documents start after the two required arguments, or after "--proxy <url>" when it is
		// given.
		int first = 2;
		CATSession session = new CATSession(Environment.GetEnvironmentVariable("CATJDIALOG_URI") ?? "http://localhost:8080/catjdialog/");
		CATSession.setCurrentSession(session);
		// A lone trailing "--proxy" has no URL, so it is taken as a document.
		if(args.Length > 3 && args[2] == "--proxy")
		{
			session.setProperty("CATJDialogProxy.URL", args[3]);
			first = 4;
		}
		CATTheme.setThemeName(session, "default");

		CAT3DViewer viewer = new CAT3DViewer(session);
		string uuid = viewer.getUUID();
		// Without documents the viewer still needs a 3D descriptor, or the servlet serves only the
		// logo page.
		if(args.Length > first)
			viewer.setAction(new CATViewerAction(0, null, args[first..], null));
		else
			viewer.setDescriptors3D(new CATViewerDescriptor[] { new CATViewerDescriptor(uuid) });
		new CATHTMLSessionManager(session).setJdgFrame(viewer, new CATHTMLFrame("top.frames['" + uuid + "']"));

		session.setProperty(uuid + "CATDialog", viewer);
		session.setProperty(uuid + "CATHTMLRenderer", new CATHTMLRenderer(session, new CATHTMLBrowser(args[0], int.Parse(args[1]))));
		session.setProperty(uuid + "CATRect", new CATRect());

		// Taken before Console.Out is redirected, so the page goes to standard output while
		// console writes go to standard error.
		System.IO.Stream page = Console.OpenStandardOutput();
		Console.SetOut(Console.Error);
		new ENOVWebViewerServlet().request("", session, new CATServletRequest(new Dictionary<string, string> { { "uuid", uuid } }, page));
		return 0;
	}
}
