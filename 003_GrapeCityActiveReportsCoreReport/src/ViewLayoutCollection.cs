/*
 * Keeps the view layout builders registered under the ViewLayout plugin type and picks a layout
 * for an element view by asking each builder resolved for the given configs and context in turn.
 * The first non-null layout wins, and null is returned when no builder produces one.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class ViewLayoutCollection :
		PluginRegistryBase<IViewLayoutBuilder>
	{
		public const string _pluginType = "ViewLayout";
		
		public ViewLayoutCollection(
			List<IViewLayoutBuilder> configurators,
			string defaultCoordinateSystem
		) : base(configurators, defaultCoordinateSystem)
		{
		}
		/// <summary>
		/// Plugin objects of another kind map to null instead of failing a cast.
		/// </summary>
		protected override IViewLayoutBuilder CreateItem(IPlugin pluginObject)
		{
			return pluginObject is IViewLayoutBuilder ?
				(IViewLayoutBuilder)pluginObject :
				(IViewLayoutBuilder)null;
		}
		
		public IInterfaceQuery _viewLayout(
			IElementView dataLayout,
			List<IPluginConfig> args,
			PluginCollection context = null
		)
		{
			foreach (var config in Resolve(args, context))
			{
				var viewLayout = config.item.buildViewLayout(dataLayout);
				if (viewLayout != null)
				{
					return viewLayout;
				}
			}
			return null;
		}
	}
}
