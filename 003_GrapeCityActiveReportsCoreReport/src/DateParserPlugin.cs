/*
 * Registry of date parser builder hosts for one plugin type. A lazily created default instance is
 * shared, and _dateParser asks each resolved entry in turn for a parser for a format.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class DateParserPlugin : PluginRegistryBase<IDateParserBuilderHost>
	{
		public DateParserPlugin( List<IDateParserBuilderHost> items, string pluginType ) : base( items, pluginType )
		{
		}

		/// <summary>
		/// Plugins that do not implement IDateParserBuilderHost give null.
		/// </summary>
		protected override IDateParserBuilderHost CreateItem( IPlugin plugin )
		{
			if( plugin is IDateParserBuilderHost ) {
				return( plugin as IDateParserBuilderHost );
			}
			return null;
		}

		public const string _pluginType = "DateParser";

		private static DateParserPlugin defaultInstance;

		/// <summary>
		/// Synchronized serializes calls, so concurrent first calls create only one default
		/// instance.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl( System.Runtime.CompilerServices.MethodImplOptions.Synchronized )]
		public static DateParserPlugin _defaultBuildInDateParserBuilders()
		{
			if( defaultInstance == null ) {
				defaultInstance = new DateParserPlugin( new List<IDateParserBuilderHost>(), TextResources.DecodeText( "17,172,0,0,0,20,6,163,49,246,100,15,102,93,51,127,124,245,136,68,97,243,214,13,126,213,153,14,73,156,188,238,131,97,235,122,29,218,80,90,158,227,123", 59091 ) );
			}
			return defaultInstance;
		}

		/// <summary>
		/// The first non-null parser from the resolved entries wins; if none builds one, a
		/// DefaultDateParser is returned, so the result is never null.
		/// </summary>
		public IDateParser _dateParser( string format, List<IPluginConfig> configs, PluginCollection plugins = null )
		{
			foreach( PluginEntry<IDateParserBuilderHost> entry in Resolve( configs, plugins ) ) {
				IDateParser parser = entry.item.buildDateParser( format );
				if( parser != null ) {
					return parser;
				}
			}
			return new DefaultDateParser();
		}
	}
}
