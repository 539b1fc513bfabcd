using System.Collections.Generic;
using System.Data.Common;
using System.Globalization;
using System.Linq;
using GrapeCity.ActiveReports.Configuration;
using GrapeCity.ActiveReports.Internal;
using GrapeCity.BI.Data.DataProviders;

namespace GrapeCity.ActiveReports.ReportsCore.Data.DataProviders
{
	/// <summary>
	/// Provides the ability to create <see cref="DbConnection"/>, <see cref="DbCommand"/>, 
	/// <see cref="DbConnectionStringBuilder"/>, <see cref="DbCommandBuilder"/> objects of the specified provider.
	/// </summary>
	public static class DataProviderFactories
	{
		/// <summary>
		/// Gets the <see cref="DbProviderFactory"/> of the specified provider.
		/// </summary>
		/// <param name="providerName">The name of the provider registered in the system.</param>
		/// <param name="dataProviders">A data processing extension configuration collection.</param>
		/// <param name="resourceLocator">Contains connection related information that can be used to resolve relative paths for some DataProviders.</param>
		/// <returns>A <see cref="DbProviderFactory" />.</returns>
		public static DbProviderFactory GetFactory(string providerName, DataProviderInfo[] dataProviders, ResourceLocator resourceLocator = null)
		{
			// A null or empty provider name yields null rather than a lookup.
			if (string.IsNullOrEmpty(providerName))
				return null;

			DataProviderInfo info = dataProviders.Get(providerName);

			// No matching entry yields the default value, whose InvariantName is null.
			if (info.InvariantName == null)
				return null;

			return GetDataProviderFactory(info, resourceLocator);
		}

		/// <summary>
		/// Prefers a static "Instance" member on the provider type and otherwise creates one with
		/// its parameterless constructor. Returns null when the type is not a DbProviderFactory or
		/// no type name is configured.
		/// </summary>
		internal static DbProviderFactory GetDataProviderFactory(this DataProviderInfo info, ResourceLocator resourceLocator = null)
		{
			if (!string.IsNullOrEmpty(info.AssemblyQualifiedName))
			{
				// With throwOnError set, an unresolvable type name throws instead of returning
				// null.
				var type = System.Type.GetType(info.AssemblyQualifiedName, throwOnError: true);

				var factory = type.GetStaticVal<DbProviderFactory>("Instance")
					?? System.Activator.CreateInstance(type) as DbProviderFactory;

				if (factory != null)
					return factory;

				string.Format(
					CultureInfo.InvariantCulture,
					"The provider type '{0}' associated with provider name '{1}' could not be initialized or does not implement '{2}'.",
					info.AssemblyQualifiedName,
					info.InvariantName,
					typeof(DbProviderFactory).FullName);

				return null;
			}

			string.Format(
				CultureInfo.InvariantCulture,
				"The provider type '{0}' associated with provider name '{1}' could not be resolved.",
				info.AssemblyQualifiedName,
				info.InvariantName);

			return null;
		}

		/// <summary>
		/// Reads the configuration collection for the element with the specified name.
		/// </summary>
		/// <param name="dataProviders">The target data providers collection to resolve from.</param>
		/// <param name="name">The name of the provider to find.</param>
		/// <returns>A <see cref="DataProviderInfo" />, or the default value if none is found.</returns>
		public static DataProviderInfo Get(this IEnumerable<DataProviderInfo> dataProviders, string name)
		{
			// Unlike the ordinal match in CustomDataProvidersFactory, names are compared with
			// InvariantCulture. Returns the default value when nothing matches.
			return dataProviders.FirstOrDefault(x => string.Equals(name, x.InvariantName, System.StringComparison.InvariantCulture));
		}
	}
}
