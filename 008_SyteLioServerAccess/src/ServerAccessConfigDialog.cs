using System;
using EvnoRex.ConfigurationManager;

namespace SyteLio.ServerAccess
{
	/// <summary>
	/// The server access settings of the program: the customer and the catalogue service with
	/// its user. They start from the appSettings (Customer, Catalog_WebService_URL, UserName,
	/// Password) and may be changed before the first getServerAccess().
	/// </summary>
	public class ServerAccessConfigDialog
	{
		private static ServerAccessConfigDialog singleton_;
		private ServerConnection serverAccess_;

		public string Customer = ConfigReader.GetValue("Customer", "");
		public string CatalogUrl = ConfigReader.GetValue("Catalog_WebService_URL", "");
		public string UserName = ConfigReader.GetValue("UserName", "");
		public string Password = ConfigReader.GetValue("Password", "");

		public static ServerAccessConfigDialog getSingleton()
		{
			if (singleton_ == null)
				singleton_ = new ServerAccessConfigDialog();
			return singleton_;
		}

		public ServerConnection getServerAccess()
		{
			if (serverAccess_ == null)
				serverAccess_ = new ServerConnection(new CatalogServiceCache(CatalogUrl, UserName, Password));
			return serverAccess_;
		}
	}

	/// <summary>
	/// The caches built from the settings of ServerAccessConfigDialog.
	/// </summary>
	public class ServerConnection
	{
		private CatalogServiceCache serviceCatalog_;

		public ServerConnection(CatalogServiceCache serviceCatalog)
		{
			serviceCatalog_ = serviceCatalog;
		}

		public CatalogServiceCache getServiceCatalog()
		{
			return serviceCatalog_;
		}
	}
}
