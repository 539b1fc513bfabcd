/*
 * Turns an overlay rule into appliers for overlay views and resolves expression builders by type
 * name through a cache. The shared default factory fills the cache on a miss.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class ConditionalFormatHandler : ElementBinderBase<IOverlayView2>
	{
		/// <summary>
		/// ConditionalFormattingPlugin compares a rule's type with this value before it creates a
		/// handler.
		/// </summary>
		public const string _conditionalFormattingRuleType = "OverlayItem";

		public ConditionalFormatHandler(OverlayRule formatting, List<IPluginConfig> overlayItems, PluginCollection plugins = null)
			: base(formatting, overlayItems, plugins)
		{
		}

		protected override IApplicable<IOverlayView2> CreateApplier(ActionDefinition action, List<IPluginConfig> overlayItems, PluginCollection plugins)
		{
			// The binding receives the target's formattable interface through an 'as' cast, so it
			// gets null when that interface is not an IKeyedValueAccessor.
			var target = GetTarget();
			if (target != null)
				return new ConditionalFormatBinding(action, target.queryInterface("ICoreChartFormatableObject") as IKeyedValueAccessor, overlayItems, plugins);
			return new PropertyApplier<IOverlayView2>(action, overlayItems, plugins);
		}

		protected override IExpression ResolveBuilder(string typeName)
		{
			// A cached builder is returned at once; otherwise one is built and stored, so later
			// requests for the same name reuse it.
			var type = builderCache._get(typeName);
			if (type != null)
				return type;
			type = DefaultBuilderFactory._defaultBuilder().build(typeName);
			builderCache._set(typeName, type);
			return type;
		}
	}
}
