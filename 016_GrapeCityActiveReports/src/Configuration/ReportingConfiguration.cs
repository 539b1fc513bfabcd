using System;
using System.Collections.Specialized;
using System.Linq;
using GrapeCity.ActiveReports.Internal;

namespace GrapeCity.ActiveReports.Configuration
{
	/// <summary>
	/// The settings of the reporting library: the "ActiveReports/DataProviders" section (read by
	/// <see cref="DataProviderSectionHandler"/>) and the "ActiveReports/FontFactory" section (a name/value section whose
	/// "Type" names the fonts factory) and the "ActiveReports/ReportItems" section.
	/// </summary>
	public sealed class ReportingConfiguration : IConfigurationManager
	{
		internal const string DataProvidersSection = "ActiveReports/DataProviders";
		internal const string FontFactorySection = "ActiveReports/FontFactory";
		internal const string ReportItemsSection = "ActiveReports/ReportItems";

		private readonly IConfigurationProvider _provider;

		public ReportingConfiguration()
			: this(new DefaultConfigurationProvider())
		{
		}

		public ReportingConfiguration(IConfigurationProvider provider)
		{
			_provider = provider;
		}

		/// <summary>
		/// The data providers of the configuration; without that section, the built-in ones and those named by
		/// their packages (MYSQL, POSTGRESQL, SQLITE, EXCEL).
		/// </summary>
		public DataProviderInfoCollection DataProviders
		{
			get
			{
				if (_provider.GetSection(DataProvidersSection) is DataProviderInfoCollection configured)
					return configured;
				var providers = new DataProviderInfoCollection();
				foreach (var info in DataProviderSectionHandler.GetDefaultAndAdditionalDataProviders().Values.Cast<DataProviderInfo>())
					providers.Add(info);
				return providers;
			}
		}

		/// <summary>
		/// The type name of the fonts factory, or null.
		/// </summary>
		public string FontFactory => (_provider.GetSection(FontFactorySection) as NameValueCollection)?["Type"];

		/// <summary>
		/// The built-in custom report item types and those of the configuration: a name/value section whose names are
		/// the type names templates give and whose values are the assembly-qualified names of the report item types.
		/// </summary>
		public ReportItemsConfigurationDictionary ReportItems
		{
			get
			{
				var section = _provider.GetSection(ReportItemsSection) as NameValueCollection;
				var typeNames = section?.AllKeys ?? new string[0];
				return new ReportItemsConfigurationDictionary(typeNames, typeNames.Select(name => Type.GetType(section[name], true)).ToArray());
			}
		}
	}
}
