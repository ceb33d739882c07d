/** Stands in for the CATJDialog host's dialogs (com.quavanex.catjdialog): viewer dialogs, their actions and descriptors, and the session manager. */
using com.quavanex.catjsystem;

namespace com.quavanex.catjdialog
{
	public class CATDialog
	{
		private CATSession session;

		public CATDialog(CATSession session)
		{
			this.session = session;
		}

		public CATSession getSession()
		{
			return session;
		}
	}

	/** A viewer dialog: ready for 3D or 2D once the host has given it descriptors of that kind. */
	public class CATViewer : CATDialog
	{
		private string uuid = System.Guid.NewGuid().ToString();
		private int viewerType;
		private CATViewerAction action;
		private CATViewerDescriptor[] descriptors3D;
		private CATViewerDescriptor[] descriptors2D;

		public CATViewer(CATSession session, int viewerType) : base(session)
		{
			this.viewerType = viewerType;
		}

		public string getUUID()
		{
			return uuid;
		}

		public int getViewerType()
		{
			return viewerType;
		}

		public CATViewerAction getAction()
		{
			return action;
		}

		public void setAction(CATViewerAction action)
		{
			this.action = action;
		}

		public bool isReadyFor3D()
		{
			return descriptors3D != null;
		}

		public bool isReadyFor2D()
		{
			return descriptors2D != null;
		}

		public CATViewerDescriptor[] getDescriptors3D()
		{
			return descriptors3D;
		}

		public void setDescriptors3D(CATViewerDescriptor[] descriptors)
		{
			descriptors3D = descriptors;
		}

		public CATViewerDescriptor[] getDescriptors2D()
		{
			return descriptors2D;
		}

		public void setDescriptors2D(CATViewerDescriptor[] descriptors)
		{
			descriptors2D = descriptors;
		}
	}

	public class CAT3DViewer : CATViewer
	{
		public CAT3DViewer(CATSession session) : base(session, 1)
		{
		}
	}

	public class CAT2DViewer : CATViewer
	{
		public CAT2DViewer(CATSession session) : base(session, 2)
		{
		}
	}

	/** What the viewer is asked to do: type 0 creates a 3D viewer, 1 a 2D viewer, any other activates viewerID; then it loads the documents and runs the scripts. */
	public class CATViewerAction
	{
		private int type;
		private string viewerID;
		private string[] documents;
		private string[] scripts;

		public CATViewerAction(int type, string viewerID, string[] documents, string[] scripts)
		{
			this.type = type;
			this.viewerID = viewerID;
			this.documents = documents;
			this.scripts = scripts;
		}

		public int getType()
		{
			return type;
		}

		public string getViewerID()
		{
			return viewerID;
		}

		public string[] getDocuments()
		{
			return documents;
		}

		public string[] getScripts()
		{
			return scripts;
		}
	}

	/** Describes a viewer that the web viewer already shows. */
	public class CATViewerDescriptor
	{
		private string viewerID;

		public CATViewerDescriptor(string viewerID)
		{
			this.viewerID = viewerID;
		}

		public string getViewerID()
		{
			return viewerID;
		}
	}

	/** Where a dialog stands on the page; the servlet only needs the host to have registered one. */
	public class CATRect
	{
	}

	/** The manager of a session's dialogs: creating one makes it the session's. */
	public class CATSessionManager
	{
		public CATSessionManager(CATSession session)
		{
			session.setProperty("CATSessionManager", this);
		}

		public static CATSessionManager getSessionManager(CATSession session)
		{
			return (CATSessionManager)session.getProperty("CATSessionManager");
		}
	}
}
