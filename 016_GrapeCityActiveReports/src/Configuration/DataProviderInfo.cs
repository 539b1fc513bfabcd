using System;

namespace GrapeCity.ActiveReports.Configuration
{
	/// <summary>
	/// A data provider the reports may name: its factory type and, optionally, its connection adapter and schema provider types.
	/// </summary>
	/// <remarks>The default value has a null <see cref="InvariantName"/>: no provider.</remarks>
	public struct DataProviderInfo
	{
		public DataProviderInfo(string invariantName, string assemblyQualifiedName, string displayName, bool queryDesignerSupported)
			: this(invariantName, assemblyQualifiedName, displayName, null, null, queryDesignerSupported, null, null, false)
		{
		}

		public DataProviderInfo(string invariantName, string assemblyQualifiedName, string displayName, bool queryDesignerSupported,
			string adapterAssemblyQualifiedName, string schemaProviderAssemblyQualifiedName, bool isCustom = false)
			: this(invariantName, assemblyQualifiedName, displayName, null, null, queryDesignerSupported, adapterAssemblyQualifiedName, schemaProviderAssemblyQualifiedName, isCustom)
		{
		}

		public DataProviderInfo(string invariantName, string assemblyQualifiedName, string displayName, Type commandTextEditorType, Type connectStringEditorType,
			bool queryDesignerSupported, string adapterAssemblyQualifiedName, string schemaProviderAssemblyQualifiedName, bool isCustom)
		{
			InvariantName = invariantName;
			AssemblyQualifiedName = assemblyQualifiedName;
			DisplayName = displayName;
			CommandTextEditorType = commandTextEditorType;
			ConnectStringEditorType = connectStringEditorType;
			QueryDesignerSupported = queryDesignerSupported;
			AdapterAssemblyQualifiedName = adapterAssemblyQualifiedName;
			SchemaProviderAssemblyQualifiedName = schemaProviderAssemblyQualifiedName;
			IsCustom = isCustom;
		}

		/// <summary>The name reports use for the provider.</summary>
		public string InvariantName { get; }

		/// <summary>The type of the provider's <see cref="System.Data.Common.DbProviderFactory"/>.</summary>
		public string AssemblyQualifiedName { get; }

		public string DisplayName { get; }

		public Type CommandTextEditorType { get; }

		public Type ConnectStringEditorType { get; }

		public bool QueryDesignerSupported { get; }

		/// <summary>The type of the provider's connection adapter, or null.</summary>
		public string AdapterAssemblyQualifiedName { get; }

		/// <summary>The type of the provider's schema provider, or null.</summary>
		public string SchemaProviderAssemblyQualifiedName { get; }

		/// <summary>Whether the entry comes from a configuration file rather than the built-in list.</summary>
		public bool IsCustom { get; }
	}
}
