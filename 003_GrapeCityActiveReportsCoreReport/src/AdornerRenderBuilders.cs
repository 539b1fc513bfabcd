/*
 * Keeps one shared, lazily created registry of adorner-renderer builders and turns a plugin
 * configuration into a renderer. The first resolved builder that returns a renderer for the
 * requested type wins, and the built-in renderer is the fallback, so callers of _adornerRender
 * never receive null from this method.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends;

internal class AdornerRenderBuilders : PluginRegistryBase<IAdornerRendererBuilder>
{
	private static AdornerRenderBuilders instance;

	public const string _pluginType = "AdornerRender";

	/// <summary>
	/// Synchronized makes the null check and the creation atomic, so concurrent first callers share
	/// one instance built with an empty builder list.
	/// </summary>
	[MethodImpl(MethodImplOptions.Synchronized)]
	public static AdornerRenderBuilders _defaultBuildInAdornerRenderBuilders()
	{
		if (instance == null)
		{
			instance = new AdornerRenderBuilders(new List<IAdornerRendererBuilder>(), "");
		}
		return instance;
	}

	public AdornerRenderBuilders(List<IAdornerRendererBuilder> builders, string name)
		: base(builders, name)
	{
	}

	/// <summary>
	/// Plugins that are not IAdornerRendererBuilder become null here.
	/// </summary>
	protected override IAdornerRendererBuilder CreateItem(IPlugin plugin)
	{
		return plugin as IAdornerRendererBuilder;
	}

	public IAdornerRenderer _adornerRender(string type, List<IPluginConfig> configs, PluginCollection plugins = null)
	{
		// Builders are tried in the order Resolve yields them, and the first non-null renderer
		// ends the search.
		foreach (PluginEntry<IAdornerRendererBuilder> item in Resolve(configs, plugins))
		{
			IAdornerRenderer renderer = item.item.buildAdornerRender(type);
			if (renderer != null)
			{
				return renderer;
			}
		}
		return BuiltInAdornerRenders._buildInAdornerRender;
	}
}
