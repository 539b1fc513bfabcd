/*
 * Plugin that builds a SymbolBarRenderer for bar series views. _buildViewRender accepts only the
 * matching render name on an IBarSeriesView, and turns the plugin config into symbol options
 * through _parseSymbolOptionsFrom. Name, Type and priority are fixed in the constructor.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class SymbolBarRendererPlugin : IRenderFactory, IInterfaceQuery, IPlugin
	{
		string nameValue;
		string typeValue;
		double priorityValue;

		public SymbolBarRendererPlugin()
		{
			this.Name = TextResources.DecodeText("", 61669);
			this.Type = TextResources.DecodeText("", 60483);
			this.priority = ChartDataLoader.GetDoubleValue(0);
		}

		public IRenderer3 _buildViewRender(string a, IView b, IPluginConfig c)
		{
			// Any other name or view kind yields null, leaving the request to other factories.
			if (a == TextResources.DecodeText("", 61243) && b is IPlotViewBase && (b as IPlotViewBase) is IBarSeriesView)
			{
				return new SymbolBarRenderer(_parseSymbolOptionsFrom(c));
			}

			return null;
		}

		public string Name
		{
			get
			{
				return this.nameValue;
			}
			private set
			{
				this.nameValue = value;
			}
		}

		public string Type
		{
			get
			{
				return this.typeValue;
			}
			private set
			{
				this.typeValue = value;
			}
		}

		public double priority
		{
			get
			{
				return this.priorityValue;
			}
			private set
			{
				this.priorityValue = value;
			}
		}

		public IInterfaceQuery queryInterface(string a)
		{
			if (a == TextResources.DecodeText("", 57831) || a == TextResources.DecodeText("", 62606))
			{
				return this;
			}

			return null;
		}

		ISymbolOptions _parseSymbolOptionsFrom(IPluginConfig expression)
		{
			if (expression != null && expression.arguments != null)
			{
				var arg = expression.arguments;
				// Arguments that already implement ISymbolOptions are used as is. Otherwise the
				// raw option is wrapped in MarkerOptions along with the strict-mode flag, which is
				// left unset when the arguments don't carry one.
				if (arg is ISymbolOptions)
				{
					return arg as ISymbolOptions;
				}

				var strictMode = arg is IStrictModeOption ? ((IStrictModeOption) arg)._strictMode : new System.Nullable<bool>();
				return new MarkerOptions(arg.option(), strictMode);
			}

			// A missing config or missing arguments gives null, which makes the renderer fall back
			// to its defaults.
			return null;
		}
	}
}
