using System;

namespace SyteLio.ServerAccess
{
	/// <summary>
	/// Settings shared by the caches.
	/// </summary>
	public class Cache
	{
		/// <summary>
		/// Minutes after which a cached listing is fetched again.
		/// </summary>
		public static int OutdateMin = 5;
	}
}
