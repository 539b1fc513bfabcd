/*
 * Registers a data label builder that returns a DonutDataLabelDefinition only when every check
 * passes, and null otherwise. The checks are: a matching scope string on both the label options
 * and the resolved option, a non-null config, a matching plot type string, unswapped axes, and one
 * of two loaded axis modes. A shared default instance is exposed, and queryInterface returns
 * itself for two interface names.
 */
using System;
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	class DonutLabelPlugin : IDataLabelDefinitionBuilder, IInterfaceQuery, IPlugin
	{
		private string _name;
		private string _type;
		private double _priority;
		#region Constructor

		public DonutLabelPlugin()
		{
			Name = TextResources.DecodeText("䄀㡂䉀䑆㑈䍊❌⨎", 61373);
			Type = TextResources.DecodeText("ጀ㤂鈄苆㰈㰊琌⤎⸐⤒⬔㐖瘘", 58876);
			// Name, type and priority are fixed here; their setters are private.
			priority = ChartDataLoader.GetDoubleValue(36);
		}
		#endregion

		private bool IsSupportedAxisMode(IPlotDefinition2 definition)
		{
			return definition._plotConfigOption.axisMode == (AxisMode)ChartDataLoader.GetIntValue(1) || definition._plotConfigOption.axisMode == (AxisMode)ChartDataLoader.GetIntValue(3);
		}

		public IDataLabelDefinition _buildDataLabelDefinition(IPlotDefinition2 definition, DataLabelOptions2 labelOptions, IPluginConfig config)
		{
			if (labelOptions.scope != TextResources.DecodeText("䁀⇂", 60340)) return null;
			if (config == null)
				return null;
			if (definition._getType() != TextResources.DecodeText("䀀ⲂⰄ┆⬈ℊℌ㘎㤐㐒㌢㐘攎锠㼢㨔ⵖᔘ⨚怜␞ⅠԢ", 63470))
				return null;
			if (definition._plotConfigOption.swapAxes)
				return null;
			if (!IsSupportedAxisMode(definition))
				return null;

			var options = config.arguments;
			// The config arguments are used directly when they already are a pie label. Otherwise
			// they are wrapped in a new AnnotationLabelOptions that keeps their strict-mode
			// setting if they have one. Null arguments give a null base option.
			var legacy = options is IStrictModeOption
					? ((IStrictModeOption)options)._strictMode
					: null;
			var vtOption = options is IPieDataLabel
					? (IPieDataLabel)options
					: new AnnotationLabelOptions(options?.option(), legacy);
			if (vtOption.scope != TextResources.DecodeText("䁀⇂", 60340))
				return null;

			return new DonutDataLabelDefinition(definition, vtOption);
		}

		#region IPlugin members

		public string Name
		{
			get { return _name; }
			private set { _name = value; }
		}

		public string Type
		{
			get { return _type; }
			private set { _type = value; }
		}

		public double priority
		{
			get { return _priority; }
			private set { _priority = value; }
		}

		#endregion

		public IInterfaceQuery queryInterface(string interfaceName)
		{
			if (interfaceName == TextResources.DecodeText("䀀␂⸄㠆㔈⬊", 57613) ||
				interfaceName == TextResources.DecodeText("㨀。⌄㸆㸈爊", 62850))
				return this;
			return null;
		}

		public static readonly DonutLabelPlugin defaultPlugin = new DonutLabelPlugin();
	}
}
