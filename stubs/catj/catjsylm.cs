/** Stands in for the CATJDialog host's licence server (com.quavanex.catjsystem.catjsylm): it always refuses. */
namespace com.quavanex.catjsystem.catjsylm
{
	public class CATLMContext
	{
	}

	public class CATLM
	{
		/** Always false: this stand-in authorizes no product. */
		public bool isProductAuthorized(CATLMContext context, string product)
		{
			return false;
		}
	}

	public class CATLicenseServer
	{
		public static CATLM getLM(CATSession session)
		{
			return new CATLM();
		}

		public static CATLMContext getContext(CATSession session)
		{
			return new CATLMContext();
		}
	}
}
