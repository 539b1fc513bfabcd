/*
 * Wires the mirror text-categories coordinate system end to end. MirrorTextCategoriesPlugin
 * returns a MirrorTextCategoriesDefinition when the chart type matches one decoded name, and null
 * otherwise. The definition gives the base class a decoded type name, the alignments and
 * MirrorTextCategoriesViewBuilder's shared instance. That builder later turns the definition into
 * a MirrorTextCategoriesView, which adds nothing beyond CategoryAxisSystemView.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class MirrorTextCategoriesDefinition : CoordinateSystemDefinitionBase
	{
		public const string _type = "MirrorTextCategories";

		/// <summary>
		/// Passing the view builder here is what ties this definition to MirrorTextCategoriesView
		/// when the plot view is built.
		/// </summary>
		public MirrorTextCategoriesDefinition(IPlotAreaDefinition plotArea, System.Nullable<GrapeCity.DataVisualization.Options.HAlign> horizontalAlign, System.Nullable<GrapeCity.DataVisualization.Options.VAlign> verticalAlign) : base(plotArea, TextResources.DecodeText("", 61821), horizontalAlign, verticalAlign, MirrorTextCategoriesViewBuilder._viewBuilder)
		{
		}
	}
	internal class MirrorTextCategoriesPlugin : ICoordinateSystemDefinitionBuilder, IInterfaceQuery, IPlugin
	{
		private string _name;
		private string _type;
		private double _priority;

		public ICoordinateSystemDefinition _buildCoordinateSystemDefinition(IPlotAreaDefinition plotArea, string chartType, System.Nullable<GrapeCity.DataVisualization.Options.HAlign> horizontalAlign, System.Nullable<GrapeCity.DataVisualization.Options.VAlign> verticalAlign)
		{
			// A null or non-matching chart type yields null rather than a definition.
			if (chartType == TextResources.DecodeText("", 61549))
			{
				return new MirrorTextCategoriesDefinition(plotArea, horizontalAlign, verticalAlign);
			}
			return null;
		}

		public string Name
		{
			get
			{
				return _name;
			}

			private set
			{
				_name = value;
			}
		}

		public string Type
		{
			get
			{
				return _type;
			}

			private set
			{
				_type = value;
			}
		}

		public double priority
		{
			get
			{
				return _priority;
			}

			private set
			{
				_priority = value;
			}
		}

		public IInterfaceQuery queryInterface(string interfaceName)
		{
			// Returns itself for either of two decoded interface names and null for any other.
			if (interfaceName == TextResources.DecodeText("", 61020) || interfaceName == TextResources.DecodeText("", 60744))
			{
				return this;
			}
			return null;
		}

		public static readonly MirrorTextCategoriesPlugin _defaultPlugin = new MirrorTextCategoriesPlugin();
	}
	internal class MirrorTextCategoriesView : CategoryAxisSystemView, ICategoryCoordinateSystem, IAxisViewHost, ICoordinateSystemView, IView, IInterfaceQuery, IIdentifiable, IDisposableView, IChartBinding
	{
		public MirrorTextCategoriesView(IPlotView plotView, ICoordinateSystemDefinition definition) : base(plotView, definition)
		{
		}
	}
	internal class MirrorTextCategoriesViewBuilder : ICoordinateSystemViewBuilder
	{
		public ICoordinateSystemView _buildCoordinateSystemView(IPlotView plotView, ICoordinateSystemDefinition definition)
		{
			return new MirrorTextCategoriesView(plotView, definition);
		}

		public MirrorTextCategoriesViewBuilder()
		{
		}

		/// <summary>
		/// Every MirrorTextCategoriesDefinition references this one shared builder instance.
		/// </summary>
		public static readonly MirrorTextCategoriesViewBuilder _viewBuilder = new MirrorTextCategoriesViewBuilder();
	}
}
