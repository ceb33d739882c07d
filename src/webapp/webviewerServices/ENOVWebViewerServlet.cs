/*
 * Serves the HTML page that starts a Java applet viewer for a dialog whose objects were stored in
 * the session under a caller-supplied uuid. request reads and removes those session entries,
 * detects the client OS from the browser user agent through setOS, and builds a command script
 * from the viewer's action or its descriptors. It then fills an attribute table with defaults and
 * serializes the table as XML properties, either into an object-style definition or into an embed
 * element written by document.writeln, depending on the browser type. When the session carries a
 * proxy URL property, the markup is passed through CATHTMLUtilities.convertURL before it is
 * written. setOS must run before getOSfolder, because the folder name comes from the OS field that
 * setOS sets.
 */
using System;

using com.quavanex.catjsystem;
using com.quavanex.catjsystem.catjsylm;
using com.quavanex.catjdialog;
using com.quavanex.catjdialog.catjdghtml;
using com.quavanex.catjdialog.theme;

using Hashtable = java.util.Hashtable;
using StringBuffer = java.lang.StringBuffer;

namespace com.quavanex.enovwebviewerservices
{
	public class ENOVWebViewerServlet : CATServlet
	{
	
		/// <summary>
		/// Codes held in the OS field: setOS picks one from the user agent, and getOSfolder maps it
		/// to a folder name.
		/// </summary>
		private const int OS_UNKNOWN=0;
		private const int OS_WINDOWS=1;
		private const int OS_SOLARIS=2;
		private const int OS_AIX=3;
		private const int OS_HPUX=4;
		private const int OS_IRIX=5;

		/// <summary>
		/// Instance state rather than a local, so it keeps whatever value the latest setOS call
		/// gave it.
		/// </summary>
		private int OS=OS_UNKNOWN;
		
		/**
		* Valorize the OS field from the 'userAgent' string sent by browser.
		*/
		private void setOS(string userAgent) 
		{
			// Lowercasing makes the match case-insensitive, and the tokens are tested in order
			// with the first match winning; "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.1)"
			// contains "windows", so OS becomes OS_WINDOWS.
			string ua = userAgent.ToLower();
			if(ua.IndexOf("windows")!=-1)OS=OS_WINDOWS;
			else if(ua.IndexOf("sun")!=-1)OS=OS_SOLARIS;
			else if(ua.IndexOf("aix")!=-1)OS=OS_AIX;
			else if(ua.IndexOf("hp")!=-1)OS=OS_HPUX;
			else if(ua.IndexOf("irix")!=-1)OS=OS_IRIX;
			else 
			{
				// OS is reset before throwing, so getOSfolder would return an empty string;
				// request catches the exception and writes an error page instead.
				OS=OS_UNKNOWN;
				Console.Error.WriteLine("ENOVWebViewerServlet - Unknown client OS : "+userAgent);
				throw new UnknownOSException(this);
			}
		}
		
		/**
		* Returns a 'String' containing the subdirectory used to store OS specific files.
		* @see #setOS
		*/
		private string getOSfolder() 
		{
			// For example, OS_WINDOWS gives "intel_a", which request inserts into paths as
			// multios/intel_a/.
			switch(OS) 
			{
				case OS_WINDOWS:
					return "intel_a";
				case OS_SOLARIS:
					return "solaris_a";
				case OS_AIX:
					return "aix_a";
				case OS_HPUX:
					return "hpux_b";
				case OS_IRIX:
					return "irix_a";
			}
			// OS_UNKNOWN falls through to here; request returns on failed detection before it
			// builds any path from this value.
			return "";
		}

		/**
		* Checks if the Advanced license is authorized.
		*/
		private bool isAdvancedLicenseAuthorized(CATSession iSession)
		{

			// The result decides whether the "Advanced" suffix is added to the toolbar
			// configuration file name in request.
			CATLM lm = CATLicenseServer.getLM(iSession);

			CATLMContext context = CATLicenseServer.getContext(iSession);
			return lm.isProductAuthorized( context,"W3E.prd");
		}
		
		/**
		* Processes the request for this CATServlet.
		*/
		public override void request(string iPathInfo, CATSession iSession, CATServletRequest iRequest) 
		{		

			// Without a request there is no output stream, so the method only logs and returns.
			if(iRequest == null) 
			{
				Console.Error.WriteLine("ERROR ENOVWebViewerServlet : CATServletRequest NULL");
				return;
			}
			
			// The uuid is the prefix of the four session property keys read below.
			string uuid = iRequest.getParameter("uuid");
			if(uuid == null || uuid.Length==0 )
			{
				Console.Error.WriteLine("ERROR ENOVWebViewerServlet : Invalid ID");
				return;
			}
			
			// The four objects are stored under keys made of the uuid plus a type name, for
			// example uuid+"CATDialog".
			CATDialog dialog = (CATDialog)CATSession.getCurrentSession().getProperty(uuid+"CATDialog");
			CATHTMLRenderer renderer = (CATHTMLRenderer)CATSession.getCurrentSession().getProperty(uuid+"CATHTMLRenderer");
			CATRect rect = (CATRect)CATSession.getCurrentSession().getProperty(uuid+"CATRect");
			Hashtable attributes = (Hashtable)CATSession.getCurrentSession().getProperty(uuid+"Hashtable");

			// The table is removed before any null check, so even the early returns below consume
			// it; a missing table is replaced by an empty one with initial capacity 20.
			if(attributes != null)
				CATSession.getCurrentSession().removeProperty(uuid+"Hashtable");
			else
				attributes = new Hashtable(20);
			// Set unconditionally, so it overwrites any value the caller stored.
			attributes.put("ENOVIAKeepLicenseOnExit","yes");

			// Each object is removed only after its own null check passes, so an early return
			// leaves the entries that come after it in the session.
			if(dialog == null) 
			{
				Console.Error.WriteLine("ERROR ENOVWebViewerServlet : Unable to get CATDialog");
				return;
			}
			CATSession.getCurrentSession().removeProperty(uuid+"CATDialog");

			if(renderer == null) 
			{
				Console.Error.WriteLine("ERROR ENOVWebViewerServlet : Unable to get CATHTMLRenderer");
				return;
			}
			CATSession.getCurrentSession().removeProperty(uuid+"CATHTMLRenderer");

			if(rect == null) 
			{
				Console.Error.WriteLine("ERROR ENOVWebViewerServlet : Unable to get CATRect");
				return;
			}
			CATSession.getCurrentSession().removeProperty(uuid+"CATRect");

			// A C# cast, so the stored dialog must be a CATViewer or an InvalidCastException is
			// thrown.
			CATViewer viewer = (CATViewer)dialog;

			// The frame path reaches the applet as the JSFrame attribute.
			string frame = ((CATHTMLSessionManager)CATSessionManager.getSessionManager(iSession)).getJdgFrame(viewer).getPath();
			attributes.put("JSFrame",frame);
			
			// This name becomes the id attribute of the generated applet element.
			string applet = renderer.getName(viewer);

			iRequest.setContentType("text/html");
			java.io.PrintStream output = new java.io.PrintStream(iRequest.getOutput());
			// The stylesheet URI is the css servlet URI followed by "/" and the theme name.
			string css = CATServletManager.getURI(iSession,"css")+"/"+CATTheme.getThemeName(iSession);

			string css_locator = "";
			
			// The mode depends only on whether the session has a CATJDialogProxy.URL property; in
			// that mode the stylesheet link is passed through convertURL.
			bool flag_WSRP = false;
			if (iSession.getProperty("CATJDialogProxy.URL") == null ) {
				flag_WSRP = false;
				Console.Out.WriteLine("non-WSRP code");
			}
			else {
				flag_WSRP = true;
				Console.Out.WriteLine("WSRP code");
				//Dans le cas WSRP, forcer l'adresse REST...
				css_locator = CATHTMLUtilities.convertURL("<link rel='stylesheet' type='text/css' href='"+ css+ "'>");
			}
			
			// This must come before any getOSfolder call. An unknown OS produces a page with the
			// stylesheet, an error icon and a message, then closes the stream and returns.
			try {
				setOS(renderer.getBrowser().getUserAgent());
			} catch(UnknownOSException) {
				output.println("<html>");
				output.println("<link rel='stylesheet' type='text/css' href='"+css+"'>");
				output.println("<body>");		
				output.println("<table border=0>");
				output.println("<tr>");
				output.println("<td>");
				output.println("<img border=0 src='" + renderer.getIconURI("I_Msg_Error_Big.gif") +"'>");
				output.println("</td>");
				output.println("<td>");
				output.println("<h2>Your Operating System is not supported.</h2>");
				output.println("</td>");
				output.println("</tr>");
				output.println("</table>");
				output.println("</body>");
				output.println("</html>");
				output.flush();
				output.close();
				return;
			}

			// Collects the XML command elements that end up in the ENOVIAWebScript attribute; it
			// stays empty if no branch below sets it.
			string script = "";

			CATViewerAction action = viewer.getAction();
			if(action != null) 
			{
				// Each document name is copied with every '&' replaced by the text "&amp;amp;". An
				// empty array leaves documents null, so no Load block is added.
				string[] documentsL = action.getDocuments();
				string[] documents = null;
				if(documentsL.Length>0)
				{
					documents = new string[documentsL.Length];
					for(int i=0;i<documentsL.Length;i++)
					{
						StringBuffer doc = new StringBuffer();
						for(int j=0;j<documentsL[i].Length;j++)
						{
							char c = documentsL[i][j];
							if(c == '&')
								doc.append("&amp;amp;");
							else
								doc.append(c);
						}
						documents[i]=doc.ToString();
					}
				}

				// Type 0 creates a 3D viewer, type 1 a 2D viewer, and any other type activates the
				// action's viewer ID. The \\\" sequences produce \" in the output, which reads as
				// a plain quote once the text sits inside a JavaScript string literal.
				if(action.getType() == 0) 
					script = "<Action target=\\\"ENOVWebViewerManagerCmd\\\" archive=\\\"ENOVIAWebViewerManager\\\" global=\\\"yes\\\"><Create>3D</Create></Action>";
				else if(action.getType() == 1)
					script = "<Action target=\\\"ENOVWebViewerManagerCmd\\\" archive=\\\"ENOVIAWebViewerManager\\\" global=\\\"yes\\\"><Create>2D</Create></Action>";
				else
					script = "<Action target=\\\"ENOVWebViewerManagerCmd\\\" archive=\\\"ENOVIAWebViewerManager\\\" global=\\\"yes\\\"><Activate>"+action.getViewerID()+"</Activate></Action>";
					
				if(documents != null && documents.Length > 0) 
				{
					// Load elements are numbered from zero, so two documents give Load id 0 and
					// Load id 1.
					script += "<Action id=\\\"2\\\" target=\\\"ENOVWebScriptableViewer\\\" archive=\\\"\\\">";
					for(int i=0;i<documents.Length;i++) 
						script += "<Load id=\\\""+i+"\\\">"+documents[i]+"</Load>";
					script += "</Action>";
				}

				// Extra scripts are appended verbatim after the generated actions.
				string[] scripts = action.getScripts();
				if(scripts != null) 
					for(int i=0;i<scripts.Length;i++) 
						script += scripts[i];
			}
			else
			{
				// 3D is tried first. ready becomes true whenever the viewer reports 3D readiness,
				// even when the descriptor array is null and script stays empty; only the first
				// descriptor's viewer ID is used.
				bool ready = false;
				if (viewer.getViewerType() == 1 || viewer is CAT3DViewer) 
					if(viewer.isReadyFor3D()) 
					{
						CATViewerDescriptor[] descriptors = viewer.getDescriptors3D();
						if(descriptors != null)
							script = "<Action id=\\\"1\\\" target=\\\"ENOVWebViewerManagerCmd\\\" archive=\\\"ENOVIAWebViewerManager\\\" global=\\\"yes\\\"><Activate>" + descriptors[0].getViewerID() + "</Activate></Action>";
						else
							Console.Out.WriteLine("!!! 3D desc null");
						ready = true;
					}
				// 2D is tried only if the 3D step did not set ready.
				if (!ready && (viewer.getViewerType() == 2 || viewer is CAT2DViewer))
					if(viewer.isReadyFor2D()) 
					{
						CATViewerDescriptor[] descriptors = viewer.getDescriptors2D();
						if(descriptors != null)
							script = "<Action id=\\\"1\\\" target=\\\"ENOVWebViewerManagerCmd\\\" archive=\\\"ENOVIAWebViewerManager\\\" global=\\\"yes\\\"><Activate>" + descriptors[0].getViewerID() + "</Activate></Action>";
						else
							Console.Out.WriteLine("!!! 2D desc null");
						ready = true;
					}

				// If neither mode is ready, a placeholder page with a logo image is sent and no
				// applet is emitted.
				if(!ready)
				{
					output.println("<html>");
					if(flag_WSRP==false)
						output.println("<link rel='stylesheet' type='text/css' href='" + css + "'>");
					else
						output.println(css_locator);
					output.println("<body style=\"margin:0\">");		
					output.println("<table style='background: #FFFFFF;' width='100%' height='100%'><tr><td align=center><img border=0 src='" + renderer.getIconURI("CATJDialogViewerLogo.jpg") +"'></td></tr></table>");			
					output.println("</body>");
					output.println("</html>");
					output.flush();
					output.close();
					return;
				}
			}
	
			// Type 1 selects the object-style markup with PARAM elements; any other value selects
			// the embed element.
			int browserType = renderer.getBrowser().getType();

			string resourceServer = CATServletManager.getURI(dialog.getSession(),"file");
			resourceServer+="/";

			// A trailing slash is trimmed, so "/app/" becomes "/app", while resourceServer above
			// always gains a trailing slash.
			string serverURL = CATServletManager.getURI(dialog.getSession(),"");
			if(serverURL[serverURL.Length - 1] == '/')
				serverURL = serverURL.Substring(0, serverURL.Length - 1);

			Console.Out.WriteLine("$$$ resourceServer : ["+resourceServer+"]");
			Console.Out.WriteLine("$$$ serverURL : ["+serverURL+"]");
				
			// resourceServer ne doit plus contenir multios,
			// multios sera ajouté en temps que de besoin dans la suite du traitement
			string serverPath = resourceServer;
			
			// The generated script is prepended to any value the caller supplied.
			string enoviaWebScript = (string)attributes.get("ENOVIAWebScript");
			if(enoviaWebScript != null)
				attributes.put("ENOVIAWebScript",script+enoviaWebScript);
			else
				attributes.put("ENOVIAWebScript",script);

			// This and the defaults below are set only when the key is absent, so values the
			// caller stored in the session table take precedence.
			string enoviaWebServerURL = (string)attributes.get("ENOVIAWebServerURL");
			if(enoviaWebServerURL == null)
				attributes.put("ENOVIAWebServerURL",serverURL);

			string enoviaWebServerArchive = (string)attributes.get("ENOVIAWebServerArchive");
			// For example, resourceServer "/files/" with OS_WINDOWS gives
			// "/files/multios/intel_a/".
			if(enoviaWebServerArchive == null)
				attributes.put("ENOVIAWebServerArchive",serverPath + "multios/" + getOSfolder() + "/");

			string enoviaWebVersion = (string)attributes.get("ENOVIAWebVersion");
			if(enoviaWebVersion == null)
				attributes.put("ENOVIAWebVersion",serverPath + "multios/" + getOSfolder() + "/ENOVIAWebViewerVersion.txt");

			string enoviaWebViewerID = (string)attributes.get("ENOVIAWebViewerID");
			if(enoviaWebViewerID == null)
			{
				attributes.put("ENOVIAWebViewerID",viewer.getUUID());
			}

			//Advanced license or not:
			string suffix="";
			// The suffix is either empty or "Advanced" and is spliced into the toolbar file name
			// below.
			if (isAdvancedLicenseAuthorized(iSession)==true)
			{
				suffix="Advanced";
			}

			string enoviaWebViewerToolbars = (string)attributes.get("ENOVIAWebViewerToolbars");
			if(enoviaWebViewerToolbars == null)
			{
				//ex: ./multios/ENOVIAWebViewerConfig/ENOVIAWebToolbarsModular+suffix+.xml
				attributes.put("ENOVIAWebViewerToolbars",
				"./multios/ENOVIAWebViewerConfig/ENOVIAWebToolbarsModular"+suffix+".xml");
			}
			else {
				// "./conf/Bars.xml" becomes "./conf/BarsAdvanced.xml" under the license and stays
				// unchanged otherwise; names that do not end in ".xml" are left as they are.
				if(enoviaWebViewerToolbars.EndsWith(".xml")) {//We need to update the name of the xml file
					enoviaWebViewerToolbars = enoviaWebViewerToolbars.Substring(0, enoviaWebViewerToolbars.Length-4);
					enoviaWebViewerToolbars = enoviaWebViewerToolbars + suffix + ".xml";
					attributes.put("ENOVIAWebViewerToolbars",enoviaWebViewerToolbars);
				}
			}

			// The head stays empty; the stylesheet link is written after it.
			output.println("<html>");
			output.println("<head>");
			output.println("</head>");
			if(flag_WSRP==false)
				output.println("<link rel='stylesheet' type='text/css' href='" + css + "'>");
			else
			{
				//Dans le cas WSRP, forcer l'adresse REST...
				css_locator = CATHTMLUtilities.convertURL("<link rel='stylesheet' type='text/css' href='"+ css+ "'>");
				output.println(css_locator);
			}

			if (flag_WSRP==false)
			{
				Console.Out.WriteLine("non-WSRP code");
				// The element attributes are built in a buffer, written as the JavaScript variable
				// viewerDefinition, and followed by a script tag that loads
				// multios/ENOVIAWebViewer.js.
				if(browserType == 1) 
				{
					output.println("<body style=\"margin:0\">");
					output.println("<script language=Javascript>\n");
					StringBuffer buffer = new StringBuffer();
					// This check reads the dialog's session rather than iSession; when the proxy
					// URL is present, height='100%' is left out.
					if(dialog.getSession().getProperty("CATJDialogProxy.URL") == null )
						buffer.append(" id='" + applet + "' classid='clsid:8AD9C840-044E-11D1-B3E9-00805F499D93' width='100%' height='100%' codebase='http://java.sun.com/update/1.5.0/jinstall-1_5_0_07-windows-i586.cab'>");
					else
						buffer.append(" id='" + applet + "' classid='clsid:8AD9C840-044E-11D1-B3E9-00805F499D93' width='100%' codebase='http://java.sun.com/update/1.5.0/jinstall-1_5_0_07-windows-i586.cab'>");
					buffer.append("<PARAM NAME=CODE VALUE='com/quavanex/enovwebviewer/ENOVWebApplet.class'>");
					buffer.append("<PARAM NAME=CODEBASE VALUE='" + resourceServer + "'>");
					buffer.append("<PARAM NAME=ARCHIVE VALUE='" + resourceServer + "multios/" + getOSfolder() + "/jar/ENOVIAWebViewer.jar'>");
					buffer.append("<PARAM NAME='type' VALUE='application/x-java-applet;version=1.5'>");
					buffer.append("<PARAM NAME='ENOVIAWebProperties' VALUE='<?xml version=\\\"1.0\\\"?>");
					buffer.append("<ENOVIAWebProperties>");

					// Each attribute becomes an element named after its key. Hashtable enumeration
					// order is not specified, so the order of the elements can vary.
					java.util.Enumeration keys = attributes.keys();
					while(keys.hasMoreElements())
					{
						string key = (string)keys.nextElement();
						string value = (string)attributes.get(key);
						if(value != null)
							buffer.append("<" + key + ">" + value + "</" + key + ">");
					}

					buffer.append("</ENOVIAWebProperties>");
					buffer.append("'>");
					Console.Out.WriteLine(buffer);

					// CR and LF are rewritten as the two-character escapes \r and \n so the text
					// stays on one line inside the double-quoted JavaScript literal; all other
					// characters are copied unchanged.
					StringBuffer buffer2 = new StringBuffer();
					for(int i=0 ; i<buffer.length() ; i++)
					{
						char c = buffer.charAt(i);
						if(c == '\r')buffer2.append("\\r");
						else if(c == '\n')buffer2.append("\\n");
						else buffer2.append(c);
					}

					output.println("var viewerDefinition = \"" + buffer2.ToString()+"\";");
					output.println("</script>");
					output.println("<script src=\"" + resourceServer + "multios/ENOVIAWebViewer.js\"></script>");

				} else {

					// This path writes the embed element piece by piece through document.writeln
					// calls, one attribute or property per call.
					output.println("<body style=\"margin:0\">");
					output.println("<script language=Javascript>\n");
					output.println("document.writeln(\"<embed mayscript type='application/x-java-applet;version=1.5' id='" + applet + "' width='100%' height='100%'\");");
					output.println("document.writeln(\"archive='" + resourceServer + "multios/" + getOSfolder() + "/jar/ENOVIAWebViewer.jar'\");");
					output.println("document.writeln(\"codebase='" + resourceServer + "'\");");
					output.println("document.writeln(\"code='com/quavanex/enovwebviewer/ENOVWebApplet.class'\");");
					output.println("document.writeln(\"ENOVIAWebProperties='<?xml version=\\\"1.0\\\"?>\");");
					output.println("document.writeln(\"    <ENOVIAWebProperties>\");");

					java.util.Enumeration keys = attributes.keys();
					while(keys.hasMoreElements())
					{
						string key = (string)keys.nextElement();
						string value = (string)attributes.get(key);
						if(value != null)
							output.println("document.writeln(\"<" + key + ">" + value + "</" + key + ">\");");
					}

					output.println("document.writeln(\"    </ENOVIAWebProperties>'\");");
					output.println("document.writeln(\"</embed>\");");
					output.println("</script>");

					Console.Out.WriteLine(output);
				}

				output.println("</body>");
				output.println("</html>");
				output.flush();
				output.close();
			}
			else {//-WSRP is on-//
				// The same two markup variants are collected in buffer3, and the whole body then
				// goes through convertURL in a single call before it is printed.
				Console.Out.WriteLine("WSRP code");
				StringBuffer buffer3 = new StringBuffer();
				if (browserType == 1) 
				{
					buffer3.append("<body style=\"margin:0\">");
					buffer3.append("<script language=Javascript>\n");
					StringBuffer buffer = new StringBuffer();
					if(dialog.getSession().getProperty("CATJDialogProxy.URL") == null )
						buffer.append(" id='" + applet + "' classid='clsid:8AD9C840-044E-11D1-B3E9-00805F499D93' width='100%' height='100%' codebase='http://java.sun.com/update/1.5.0/jinstall-1_5_0_07-windows-i586.cab'>");
					else
						buffer.append(" id='" + applet + "' classid='clsid:8AD9C840-044E-11D1-B3E9-00805F499D93' width='100%' codebase='http://java.sun.com/update/1.5.0/jinstall-1_5_0_07-windows-i586.cab'>");
					buffer.append("<PARAM NAME=CODE VALUE='com/quavanex/enovwebviewer/ENOVWebApplet.class'>");
					buffer.append("<PARAM NAME=CODEBASE VALUE='" + resourceServer + "'>");
					buffer.append("<PARAM NAME=ARCHIVE VALUE='" + resourceServer + "multios/" + getOSfolder() + "/jar/ENOVIAWebViewer.jar'>");
					buffer.append("<PARAM NAME='type' VALUE='application/x-java-applet;version=1.5'>");
					buffer.append("<PARAM NAME='ENOVIAWebProperties' VALUE='<?xml version=\\\"1.0\\\"?>");
					buffer.append("<ENOVIAWebProperties>");

					java.util.Enumeration keys = attributes.keys();
					while(keys.hasMoreElements())
					{
						string key = (string)keys.nextElement();
						string value = (string)attributes.get(key);
						if(value != null)
							buffer.append("<" + key + ">" + value + "</" + key + ">");
					}

					buffer.append("</ENOVIAWebProperties>");
					buffer.append("'>");
					Console.Out.WriteLine(buffer);

					StringBuffer buffer2 = new StringBuffer();
					for(int i=0 ; i<buffer.length() ; i++)
					{
						char c = buffer.charAt(i);
						if(c == '\r')buffer2.append("\\r");
						else if(c == '\n')buffer2.append("\\n");
						else buffer2.append(c);
					}

					buffer3.append("var viewerDefinition = \"" + buffer2.ToString()+"\";");
					buffer3.append("</script>");
					buffer3.append("<script src=\"" + resourceServer + "multios/ENOVIAWebViewer.js\"></script>");
				}
				else 
				{
					buffer3.append("<body style=\"margin:0\">");
					buffer3.append("<script language=Javascript>\n");

					buffer3.append("document.writeln(\"<embed mayscript type='application/x-java-applet;version=1.5' id='" + applet + "' width='100%' height='100%'\");");
					buffer3.append("document.writeln(\"archive='" + resourceServer + "multios/" + getOSfolder() + "/jar/ENOVIAWebViewer.jar'\");");
					buffer3.append("document.writeln(\"codebase='" + resourceServer + "'\");");
					buffer3.append("document.writeln(\"code='com/quavanex/enovwebviewer/ENOVWebApplet.class'\");");
					buffer3.append("document.writeln(\"ENOVIAWebProperties='<?xml version=\\\"1.0\\\"?>\");");
					buffer3.append("document.writeln(\"    <ENOVIAWebProperties>\");");

					java.util.Enumeration keys = attributes.keys();
					while(keys.hasMoreElements())
					{
						string key = (string)keys.nextElement();
						string value = (string)attributes.get(key);
						if(value != null)
							buffer3.append("document.writeln(\"<" + key + ">" + value + "</" + key + ">\");");
					}

					buffer3.append("document.writeln(\"    </ENOVIAWebProperties>'\");");
					buffer3.append("document.writeln(\"</embed>\");");
					buffer3.append("</script>");

					Console.Out.WriteLine(buffer3);
				}
				
				// The closing tags are added before conversion so that they are part of the text
				// convertURL receives.
				buffer3.append("</body>");
				buffer3.append("</html>");

				string s_WSRP = CATHTMLUtilities.convertURL(buffer3.ToString());
				
				output.println(s_WSRP);
				
				output.flush();
				output.close();
			}// - end - WSRP - switch//
		} // end of method


		/// <summary>
		/// Thrown by setOS and caught in request, where it produces the unsupported-OS page; it
		/// keeps a reference to the servlet that threw it.
		/// </summary>
		public class UnknownOSException : java.lang.Exception
		{
			private ENOVWebViewerServlet servlet;
			public UnknownOSException(ENOVWebViewerServlet servlet)
			{
				this.servlet = servlet;
			}
		}
	}
}
