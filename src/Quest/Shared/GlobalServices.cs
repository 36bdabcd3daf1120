using System;
using System.Collections.Concurrent;

namespace Quest.Shared
{
	/// <summary>
	/// Registry of services, one instance per service type and platform.
	/// </summary>
	public static class GlobalServices
	{
		static readonly ConcurrentDictionary<(Type, ProviderPlatforms), GlobalService> ms_services = new ConcurrentDictionary<(Type, ProviderPlatforms), GlobalService>();

		/// <summary>
		/// Registers the service for the platform under <typeparamref name="TService"/> and under
		/// each class of the service from its own up to <see cref="GlobalService"/>, replacing any
		/// earlier one registered under these types.
		/// </summary>
		public static void Register<TService>(ProviderPlatforms platform, TService service)
			where TService : GlobalService
		{
			ms_services[(typeof(TService), platform)] = service;
			for (Type type = service.GetType(); type != typeof(GlobalService); type = type.BaseType)
				ms_services[(type, platform)] = service;
		}

		/// <summary>
		/// Returns the service registered for the platform.
		/// </summary>
		/// <exception cref="ApplicationException">No such service is registered for the platform.</exception>
		public static TService Get<TService>(ProviderPlatforms platform)
			where TService : GlobalService
		{
			GlobalService service;
			if (!ms_services.TryGetValue((typeof(TService), platform), out service))
				throw new ApplicationException(string.Format("Service '{0}' is not registered for platform '{1}'.", typeof(TService).FullName, platform));
			return (TService)service;
		}
	}
}
