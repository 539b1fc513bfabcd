/*
 * Resolves DbProviderFactory and connection adapter objects for a provider invariant name from a
 * configured provider list. When the list yields null, it falls back to ProviderRegistry.Instance.
 * Lookups go through Memoize-wrapped delegates built in the constructor. It also maps connection
 * strings, preferring a caller-supplied method over ConnectionStringNames.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Common;
using System.Linq;
using GrapeCity.ActiveReports.Configuration;
using GrapeCity.ActiveReports.Core.Rendering.Data;
using GrapeCity.ActiveReports.Internal;
using GrapeCity.ActiveReports.Rendering.Tools;
using GrapeCity.BI.Data.DataProviders;

namespace GrapeCity.ActiveReports.ReportsCore.Data
{
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class CustomDataProvidersFactory : IDataProvidersFactory, IConnectionStringProvider
	{
		private readonly IEnumerable<DataProviderInfo> _providers;
		private Func<string, DbProviderFactory> _getCachedFactory;
		private Func<string, IDbConnectionAdapter> _getCachedParamAdapter;
		private readonly Func<string, string> _getConnectionStringMethod;

		public CustomDataProvidersFactory(IEnumerable<DataProviderInfo> providers, Func<string, string> getConnectionStringMethod = null)
		{
			_providers = providers;
			_getCachedFactory = new Func<string, DbProviderFactory>(ConfigureFactory).Memoize();
			_getCachedParamAdapter = new Func<string, IDbConnectionAdapter>(ConfigureParamAdapter).Memoize();
			_getConnectionStringMethod = getConnectionStringMethod;
		}

		public DbProviderFactory GetFactory(string name)
		{
			return _getCachedFactory(name) ?? ProviderRegistry.Instance.GetFactory(name);
		}

		public IDbConnectionAdapter GetAdapter(string name)
		{
			return _getCachedParamAdapter(name) ?? ProviderRegistry.Instance.GetAdapter(name);
		}

		private DbProviderFactory ConfigureFactory(string name)
		{
			// Names match by ordinal equality. When none matches, InvariantName is null and null
			// is returned, so GetFactory falls back to the registry.
			var info = _providers.FirstOrDefault(x => x.InvariantName == name);
			if (info.InvariantName == null)
				return null;

			return DataProviders.DataProviderFactories.GetDataProviderFactory(info);
		}

		private IDbConnectionAdapter ConfigureParamAdapter(string name)
		{
			var info = _providers.FirstOrDefault(x => x.InvariantName == name);
			switch (info.InvariantName)
			{
				case null:
					return null;
			}

			// A provider without an adapter type yields null, so GetAdapter uses the registry.
			if (string.IsNullOrEmpty(info.AdapterAssemblyQualifiedName))
				return null;

			// Passing false makes Type.GetType return null instead of throwing when the type
			// cannot be loaded.
			var type = Type.GetType(info.AdapterAssemblyQualifiedName, false);
			// A static Instance member, as on CsvConnectionAdapter, is preferred. Otherwise a new
			// object is created, and one not implementing IDbConnectionAdapter becomes null.
			var obj = StaticMemberExtensions.GetStaticVal<IDbConnectionAdapter>(type, "Instance") ?? (Activator.CreateInstance(type) as IDbConnectionAdapter);
			if (obj != null)
				return obj;

			string.Format(
				System.Globalization.CultureInfo.InvariantCulture,
				"The adapter type '{0}' associated with provider name '{1}' could not be initialized or does not implement '{2}'.",
				type,
				info.InvariantName,
				typeof(DbProviderFactory).FullName);

			return null;
		}

		/// <summary>
		/// With no custom method, or when it returns null, the lookup falls back to
		/// ConnectionStringNames.
		/// </summary>
		public string GetExternalConnectionString(string connectionString) =>
			_getConnectionStringMethod?.Invoke(connectionString)
			?? ConnectionStringNames.GetConnectionString(connectionString);
	}
}
