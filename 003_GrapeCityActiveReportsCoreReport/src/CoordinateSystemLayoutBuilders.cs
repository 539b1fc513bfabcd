/*
 * Keeps one shared, lazily created registry of coordinate-system layout policy builders and picks
 * a layout policy for a view. Each resolved builder is given the view and its own option, and the
 * first builder that returns a policy is used. If no builder accepts the view, the lookup returns
 * null, and there is no built-in fallback, so callers must handle a missing policy.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends;

internal class CoordinateSystemLayoutBuilders : PluginRegistryBase<ICoordinateSystemLayoutPolicyBuilder>
{
	private static CoordinateSystemLayoutBuilders instance;

	public const string _pluginType = "CoordinateSystemLayout";

	/// <summary>
	/// Synchronized guards the lazy creation so only one empty-list instance is ever stored in the
	/// static field.
	/// </summary>
	[MethodImpl(MethodImplOptions.Synchronized)]
	public static CoordinateSystemLayoutBuilders _defaultBuildInCoordinateSystemLayoutBuilderCollection()
	{
		if (instance == null)
		{
			instance = new CoordinateSystemLayoutBuilders(new List<ICoordinateSystemLayoutPolicyBuilder>(), "");
		}
		return instance;
	}

	public CoordinateSystemLayoutBuilders(List<ICoordinateSystemLayoutPolicyBuilder> builders, string name)
		: base(builders, name)
	{
	}

	protected override ICoordinateSystemLayoutPolicyBuilder CreateItem(IPlugin plugin)
	{
		return plugin as ICoordinateSystemLayoutPolicyBuilder;
	}

	public ICoordinateSystemLayoutPolicy _coordinateSystemLayoutPolicy(ICoordinateSystemView view, List<IPluginConfig> configs, PluginCollection plugins = null)
	{
		foreach (PluginEntry<ICoordinateSystemLayoutPolicyBuilder> item in Resolve(configs, plugins))
		{
			// item.option carries the per-plugin configuration that was resolved alongside the
			// builder.
			ICoordinateSystemLayoutPolicy policy = item.item._buildCoordinateSystemViewLayoutPolicy(view, item.option);
			if (policy != null)
			{
				return policy;
			}
		}
		return null;
	}
}
