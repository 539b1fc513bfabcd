using System;
using System.Collections.Generic;
using System.Data.Common;

namespace GrapeCity.ActiveReports.Core.Rendering.Data
{
	/// <summary>
	/// Data providers registered by name (case-insensitive), each with its provider factory and connection adapter.
	/// </summary>
	public class DataProvidersFactory : IDataProvidersFactory
	{
		private readonly Dictionary<string, DbProviderFactory> _factories = new Dictionary<string, DbProviderFactory>(StringComparer.OrdinalIgnoreCase);
		private readonly Dictionary<string, IDbConnectionAdapter> _adapters = new Dictionary<string, IDbConnectionAdapter>(StringComparer.OrdinalIgnoreCase);

		/// <summary>
		/// Registers a provider; a later registration of the same name replaces the earlier one.
		/// </summary>
		public void Register(string name, DbProviderFactory factory, IDbConnectionAdapter adapter)
		{
			_factories[name] = factory;
			_adapters[name] = adapter;
		}

		/// <summary>
		/// Gets the provider factory, or null when none is registered.
		/// </summary>
		public DbProviderFactory GetFactory(string name)
		{
			return name != null && _factories.TryGetValue(name, out var factory) ? factory : null;
		}

		/// <summary>
		/// Gets the connection adapter, or null when none is registered.
		/// </summary>
		public IDbConnectionAdapter GetAdapter(string name)
		{
			return name != null && _adapters.TryGetValue(name, out var adapter) ? adapter : null;
		}
	}
}
