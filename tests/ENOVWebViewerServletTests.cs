/*
 * Drives ENOVWebViewerServlet as the CATJDialog host would and checks fragments of the page it
 * writes. The register helper stores the viewer, a renderer and a rect in the shared session under
 * the viewer's uuid, and the request helper then calls the servlet with that uuid. These helpers
 * must run in that order. Each fact varies the browser, the viewer's action or descriptors, the
 * proxy or the session entries. xUnit builds a new instance for each fact, so every fact starts
 * from a fresh session.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using Xunit;

using com.quavanex.catjsystem;
using com.quavanex.catjdialog;
using com.quavanex.catjdialog.catjdghtml;
using com.quavanex.catjdialog.theme;
using com.quavanex.enovwebviewerservices;

public class ENOVWebViewerServletTests
{
	/// <summary>
	/// An Internet Explorer agent; the facts pair it with browser type 1 to get the object tag.
	/// </summary>
	private const string windows = "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.1)";
	private CATSession session = new CATSession("http://localhost:8080/catjdialog/");
	/// <summary>
	/// Kept so a fact can check the content type that the servlet set.
	/// </summary>
	private CATServletRequest lastRequest;

	/** Registers the viewer, a renderer for the browser and a rect in the session, as the host does; returns the uuid. */
	private string register(CATViewer viewer, string userAgent, int browserType)
	{
		CATTheme.setThemeName(session, "default");
		// The frame path "top.viewer" is what the facts expect inside JSFrame.
		new CATHTMLSessionManager(session).setJdgFrame(viewer, new CATHTMLFrame("top.viewer"));
		string uuid = viewer.getUUID();
		session.setProperty(uuid + "CATDialog", viewer);
		// A fresh renderer numbers applets from zero, so a single viewer's applet is
		// CATJDialogApplet0.
		session.setProperty(uuid + "CATHTMLRenderer", new CATHTMLRenderer(session, new CATHTMLBrowser(userAgent, browserType)));
		session.setProperty(uuid + "CATRect", new CATRect());
		return uuid;
	}

	/** Calls the servlet for the uuid and returns the page. */
	private string request(string uuid)
	{
		// CATHTMLUtilities.convertURL reads the proxy setting from the current session, so this
		// must be set before the servlet runs.
		CATSession.setCurrentSession(session);
		MemoryStream output = new MemoryStream();
		Dictionary<string, string> parameters = new Dictionary<string, string>();
		// A null uuid leaves the parameter out, which badRequestsWriteNothing relies on.
		if(uuid != null)
			parameters["uuid"] = uuid;
		lastRequest = new CATServletRequest(parameters, output);
		new ENOVWebViewerServlet().request("", session, lastRequest);
		// When the servlet writes nothing, the stream is empty and this returns "".
		return Encoding.UTF8.GetString(output.ToArray());
	}

	private string page(CATViewer viewer, string userAgent, int browserType)
	{
		return request(register(viewer, userAgent, browserType));
	}

	private CATViewer ready3D(string viewerID)
	{
		CATViewer viewer = new CAT3DViewer(session);
		// The 3D descriptors make isReadyFor3D true; without them and without an action the viewer
		// gets the logo page.
		viewer.setDescriptors3D(new CATViewerDescriptor[] { new CATViewerDescriptor(viewerID) });
		return viewer;
	}

	[Fact]
	public void internetExplorerGetsTheObjectTagWithTheProperties()
	{
		CATViewer viewer = ready3D("v1");
		string html = page(viewer, windows, 1);
		Assert.Equal("text/html", lastRequest.getContentType());
		Assert.Contains("var viewerDefinition = \" id='CATJDialogApplet0' classid='clsid:8AD9C840-044E-11D1-B3E9-00805F499D93' width='100%' height='100%'", html);
		Assert.Contains("<PARAM NAME=CODE VALUE='com/quavanex/enovwebviewer/ENOVWebApplet.class'>", html);
		Assert.Contains("<PARAM NAME=ARCHIVE VALUE='http://localhost:8080/catjdialog/file/multios/intel_a/jar/ENOVIAWebViewer.jar'>", html);
		// The script's quotes are backslash-escaped in the expected text because the definition
		// sits inside a JavaScript string.
		Assert.Contains("<ENOVIAWebScript><Action id=\\\"1\\\" target=\\\"ENOVWebViewerManagerCmd\\\"", html);
		Assert.Contains("<ENOVIAWebServerURL>http://localhost:8080/catjdialog</ENOVIAWebServerURL>", html);
		Assert.Contains("<ENOVIAWebServerArchive>http://localhost:8080/catjdialog/file/multios/intel_a/</ENOVIAWebServerArchive>", html);
		Assert.Contains("<ENOVIAWebVersion>http://localhost:8080/catjdialog/file/multios/intel_a/ENOVIAWebViewerVersion.txt</ENOVIAWebVersion>", html);
		Assert.Contains("<ENOVIAWebViewerID>" + viewer.getUUID() + "</ENOVIAWebViewerID>", html);
		Assert.Contains("<ENOVIAWebViewerToolbars>./multios/ENOVIAWebViewerConfig/ENOVIAWebToolbarsModular.xml</ENOVIAWebViewerToolbars>", html);
		Assert.Contains("<JSFrame>top.viewer</JSFrame>", html);
		Assert.Contains("<ENOVIAKeepLicenseOnExit>yes</ENOVIAKeepLicenseOnExit>", html);
		Assert.Contains("<script src=\"http://localhost:8080/catjdialog/file/multios/ENOVIAWebViewer.js\"></script>", html);
		Assert.DoesNotContain("<embed", html);
	}

	[Fact]
	public void otherBrowsersGetTheEmbedTagWithTheProperties()
	{
		CATViewer viewer = ready3D("v1");
		// Type 0 with a non-IE agent must produce the embed tag written line by line with
		// document.writeln.
		string html = page(viewer, "Mozilla/5.0 (Windows NT 10.0)", 0);
		Assert.Contains("document.writeln(\"<embed mayscript type='application/x-java-applet;version=1.5' id='CATJDialogApplet0' width='100%' height='100%'\");", html);
		Assert.Contains("document.writeln(\"<ENOVIAWebViewerID>" + viewer.getUUID() + "</ENOVIAWebViewerID>\");", html);
		Assert.Contains("document.writeln(\"<ENOVIAWebServerURL>http://localhost:8080/catjdialog</ENOVIAWebServerURL>\");", html);
		Assert.Contains("document.writeln(\"<JSFrame>top.viewer</JSFrame>\");", html);
		Assert.Contains("document.writeln(\"</embed>\");", html);
		Assert.DoesNotContain("viewerDefinition", html);
	}

	[Fact]
	public void behindAWsrpProxyTheHostsUrlsGoThroughTheProxy()
	{
		// Set before the page is built, so every host URL, the stylesheet included, must show the
		// proxy and none may keep port 8080.
		session.setProperty("CATJDialogProxy.URL", "http://localhost:9090/proxy");
		string html = page(ready3D("v1"), windows, 1);
		Assert.Contains("<link rel='stylesheet' type='text/css' href='http://localhost:9090/proxy/css/default'>", html);
		Assert.Contains("<PARAM NAME=ARCHIVE VALUE='http://localhost:9090/proxy/file/multios/intel_a/jar/ENOVIAWebViewer.jar'>", html);
		Assert.Contains("<ENOVIAWebServerURL>http://localhost:9090/proxy</ENOVIAWebServerURL>", html);
		Assert.DoesNotContain("localhost:8080", html);
	}

	[Fact]
	public void theViewersActionCreatesOrActivatesThenLoadsAndRunsScripts()
	{
		// Indexed by action type: 0 creates a 3D viewer, 1 a 2D viewer, and 2 activates the
		// action's viewer ID "v7".
		string[] expected = { "<Create>3D</Create>", "<Create>2D</Create>", "<Activate>v7</Activate>" };
		for(int type = 0; type < 3; type++)
		{
			CATViewer viewer = new CAT3DViewer(session);
			viewer.setAction(new CATViewerAction(type, "v7", new string[] { "part1.CATPart", "a&b.model" }, new string[] { "<Script/>" }));
			string html = page(viewer, windows, 1);
			// Load ids count from 0 in document order, the given scripts follow the actions, and
			// "a&b.model" is expected escaped twice as a&amp;amp;b.model.
			Assert.Contains("<ENOVIAWebScript><Action target=\\\"ENOVWebViewerManagerCmd\\\" archive=\\\"ENOVIAWebViewerManager\\\" global=\\\"yes\\\">" + expected[type] + "</Action>"
				+ "<Action id=\\\"2\\\" target=\\\"ENOVWebScriptableViewer\\\" archive=\\\"\\\"><Load id=\\\"0\\\">part1.CATPart</Load><Load id=\\\"1\\\">a&amp;amp;b.model</Load></Action>"
				+ "<Script/></ENOVIAWebScript>", html);
		}
	}

	[Fact]
	public void withNoActionAReadyViewerIsActivatedFromItsFirstDescriptor()
	{
		Assert.Contains("<Activate>v3</Activate>", page(ready3D("v3"), windows, 1));
		CATViewer viewer = new CAT2DViewer(session);
		// With two descriptors only the first, "v2", may be activated.
		viewer.setDescriptors2D(new CATViewerDescriptor[] { new CATViewerDescriptor("v2"), new CATViewerDescriptor("other") });
		Assert.Contains("<Activate>v2</Activate>", page(viewer, windows, 1));
	}

	[Fact]
	public void aViewerReadyForNeitherGetsTheLogoPage()
	{
		string html = page(new CAT3DViewer(session), windows, 1);
		Assert.Contains("<img border=0 src='http://localhost:8080/catjdialog/icons/CATJDialogViewerLogo.jpg'>", html);
		Assert.DoesNotContain("ENOVWebApplet", html);
	}

	[Fact]
	public void theClientOsPicksTheFolderOrIsNotSupported()
	{
		// A Linux agent must yield the unsupported page with the error icon and no applet.
		string html = page(ready3D("v1"), "Mozilla/5.0 (X11; Linux x86_64)", 1);
		Assert.Contains("<h2>Your Operating System is not supported.</h2>", html);
		Assert.Contains("src='http://localhost:8080/catjdialog/icons/I_Msg_Error_Big.gif'", html);
		Assert.DoesNotContain("ENOVWebApplet", html);
		string[,] folders = { { "Mozilla/5.0 (Windows NT 10.0)", "intel_a" }, { "Mozilla/4.0 (X11; SunOS 5.8)", "solaris_a" },
			{ "Mozilla/4.0 (X11; AIX 5.1)", "aix_a" }, { "Mozilla/4.0 (X11; HP-UX B.11.11)", "hpux_b" }, { "Mozilla/4.0 (X11; IRIX64 6.5)", "irix_a" } };
		// Each agent must map to its own jar folder under multios, e.g. SunOS to solaris_a.
		for(int i = 0; i < folders.GetLength(0); i++)
			Assert.Contains("/multios/" + folders[i, 1] + "/jar/ENOVIAWebViewer.jar", page(ready3D("v1"), folders[i, 0], 0));
	}

	[Fact]
	public void givenAttributesAreKeptAfterTheComputedScriptAndRemovedFromTheSession()
	{
		CATViewer viewer = ready3D("v1");
		string uuid = register(viewer, windows, 0);
		// Given attributes must replace the computed server URL and toolbars, be appended after
		// the computed script, and be removed from the session once used.
		java.util.Hashtable attributes = new java.util.Hashtable(20);
		attributes.put("ENOVIAWebScript", "<Given/>");
		attributes.put("ENOVIAWebServerURL", "http://localhost:8081/given");
		attributes.put("ENOVIAWebViewerToolbars", "./config/MyToolbars.xml");
		session.setProperty(uuid + "Hashtable", attributes);
		string html = request(uuid);
		Assert.Contains("<Activate>v1</Activate></Action><Given/></ENOVIAWebScript>", html);
		Assert.Contains("<ENOVIAWebServerURL>http://localhost:8081/given</ENOVIAWebServerURL>", html);
		Assert.Contains("<ENOVIAWebViewerToolbars>./config/MyToolbars.xml</ENOVIAWebViewerToolbars>", html);
		Assert.Null(session.getProperty(uuid + "Hashtable"));
	}

	[Fact]
	public void badRequestsWriteNothing()
	{
		// A request without a uuid writes nothing.
		Assert.Equal("", request(null));
		foreach(string missing in new string[] { "CATDialog", "CATHTMLRenderer", "CATRect" })
		{
			string uuid = register(ready3D("v1"), windows, 1);
			// Removing any one of the three registered entries must also leave the page empty.
			session.removeProperty(uuid + missing);
			Assert.Equal("", request(uuid));
		}
	}
}
