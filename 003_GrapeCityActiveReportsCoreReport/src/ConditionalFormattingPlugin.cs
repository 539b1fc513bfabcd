/*
 * A plugin that returns itself for the viewer conditional formatting queries and creates a
 * ConditionalFormatHandler for rules of the OverlayItem type. It is exposed as a shared default
 * instance with priority 1.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class ConditionalFormattingPlugin : IConditionalFormattingRuleBuilderHost, IInterfaceQuery, IPlugin
	{
		public static readonly ConditionalFormattingPlugin _defaultPlugin = new ConditionalFormattingPlugin();

		public string Name { get; private set; }
		public string Type { get; private set; }
		public double priority { get; private set; }

		public ConditionalFormattingPlugin()
		{
			Name = "org.actuate.aft.birt.chart.plugins.conditionalFormatting";
			Type = "org.actuate.aft.birt.chart.plugins.conditionalFormatting";
			priority = 1;
		}

		/// <summary>
		/// It answers only the two listed type strings and returns null for any other.
		/// </summary>
		public IInterfaceQuery queryInterface(string pluginType)
		{
			if (pluginType == "org.actuate.aft.viewer.report.conditionalFormatting" || pluginType == "viewer")
				return this;
			return null;
		}

		public IConditionalFormattingRule buildConditionalFormattingRule(OverlayRule formatting, List<IPluginConfig> overlayItems, PluginCollection plugins)
		{
			// A null rule, or a rule of any other type, yields null, so callers must handle a
			// missing rule.
			if (formatting != null)
			{
				if (formatting.type == ConditionalFormatHandler._conditionalFormattingRuleType)
					return new ConditionalFormatHandler(formatting, overlayItems, plugins);
			}
			return null;
		}
	}
}
