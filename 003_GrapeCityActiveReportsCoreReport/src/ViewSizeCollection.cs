/*
 * Registers view size policy builders and picks a size policy for a plot view from the builders
 * resolved for the given configs and context, taking the first non-null result. The shared default
 * registry holds only a PassthroughViewSizer, and a passthrough sizer is also the fallback, so
 * _viewSizePolicy never returns null.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class ViewSizeCollection :
		PluginRegistryBase<IViewSizePolicyBuilder>
	{
		private static ViewSizeCollection _builders;
		public const string _pluginType = "ViewSizePolicy";
		/// <summary>
		/// Synchronized locks on the type, so the default registry is built once even under
		/// concurrent first calls.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public static ViewSizeCollection _defaultBuildInViewSizeBuilders()
		{
			if(_builders == null)
			{
				_builders = new ViewSizeCollection(
					new List<IViewSizePolicyBuilder>
					{
						new PassthroughViewSizer()
					},
					TextResources.DecodeText("", 59711)
				);
			}
			return _builders;
		}
		public ViewSizeCollection(
			List<IViewSizePolicyBuilder> configurators,
			string defaultCoordinateSystem
		) : base(configurators, defaultCoordinateSystem)
		{
		}
		
		protected override IViewSizePolicyBuilder CreateItem(IPlugin obj)
		{
			// Plugin objects that are not size policy builders map to null instead of failing a
			// cast.
			return obj is IViewSizePolicyBuilder ? (IViewSizePolicyBuilder)obj : (IViewSizePolicyBuilder)null;
		}
		
		public IViewSizePolicy _viewSizePolicy(
			IPlotView layoutInfo,
			List<IPluginConfig> args,
			PluginCollection context = null
		)
		{
			foreach (var config in Resolve(args, context))
			{
				var viewSizePolicy = config.item.build(layoutInfo);
				if (viewSizePolicy != null)
				{
					return viewSizePolicy;
				}
			}
			// Each fallback creates a new passthrough sizer rather than reusing the one in the
			// default registry.
			return new PassthroughViewSizer();
		}
	}
}
