/*
 * Keeps one lazily created registry of ITransformer plugins and runs them over a report's data
 * sources. The static accessor is synchronized, so concurrent first calls still create a single
 * instance, seeded with an empty transformer list. _transformDataSources returns at once when the
 * collection has no data source list or an empty one. Otherwise it resolves the configured entries
 * once and, for each data definition, calls every resolved transformer in order.
 */
using System; namespace GrapeCity . ActiveReports . Core . ReportItems . Chart .
Legends { internal class DataSourceTransforms : PluginRegistryBase < ITransformer > { private static
DataSourceTransforms instance ; public const string _pluginType = "DataSourceTransform" ; [ System .
Runtime . CompilerServices . MethodImpl ( System . Runtime . CompilerServices .
MethodImplOptions . Synchronized ) ] public static DataSourceTransforms
_defaultBuildInDataSourceTransforms ( ) { if ( instance == null ) { instance = new
DataSourceTransforms ( new System . Collections . Generic . List < ITransformer > ( ) ) ; }
// The constructor is private, so the only instance comes from the static accessor; CreateItem's
// as-cast yields null for a plugin that is not an ITransformer.
return instance ; } private DataSourceTransforms ( System . Collections . Generic . List <
ITransformer > transformers ) : base ( transformers , TextResources . DecodeText ( "" , 62387 ) )
{ } protected override ITransformer CreateItem ( IPlugin plugin ) { return plugin as
ITransformer ; } public void _transformDataSources ( IDataSourceCollection collection , System .
Collections . Generic . List < DataDefinition > definitions , System . Collections .
Generic . List < IPluginConfig > configs , PluginCollection plugins = null ) { var dataSources =
collection . _dataSources ; if ( dataSources == null ) { return ; } if ( dataSources . Count
> 0 ) { var entries = Resolve ( configs , plugins ) ; foreach ( var definition in
definitions ) { foreach ( var entry in entries ) { entry . item . transform ( collection ,
definition , plugins ) ; } } } } } }
