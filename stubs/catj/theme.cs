/** Stands in for the CATJDialog host's themes (com.quavanex.catjdialog.theme). */
using com.quavanex.catjsystem;

namespace com.quavanex.catjdialog.theme
{
	public class CATTheme
	{
		public static void setThemeName(CATSession session, string name)
		{
			session.setProperty("CATTheme", name);
		}

		public static string getThemeName(CATSession session)
		{
			return (string)session.getProperty("CATTheme");
		}
	}
}
