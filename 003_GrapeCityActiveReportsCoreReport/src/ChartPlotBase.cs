/*
 * Turns a chart's plot options and axis options into a lazily built tree of coordinate systems,
 * each holding plot definitions and the axis definitions they use, and hands that tree to layout
 * and view code. The constructor picks default X and Y axes from the axes that name no plots. The
 * first read of _coordinateSystemDefinitions runs BuildCoordinateSystemDefinitions, which pairs
 * plots with the axes that name them, files each plot into a coordinate system matched by type and
 * alignment, and attaches axis definitions, using the defaults for a missing X or Y.
 * _traversePlotDefinition and _createView both read that cached tree.
 */
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Options;
using System;
using System.Collections.Generic;
using System.Text.Json;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	abstract class ChartPlotBase<THost> : PlotDefinitionBase2<THost>, IPlotAreaDefinition, IPlotDefinition, IChartPluginHost, IAxisProvider, IPlotProvider, ILegendOptionPickPolicyProvider, IPaletteColorProviderHost, IValueColorProviderHost, ISymbolDefinitionProviderHost
		where THost : IChartPluginHost, IAxisProvider, IPlotProvider, ILegendOptionPickPolicyProvider, IPaletteColorProviderHost, IValueColorProviderHost, ISymbolDefinitionProviderHost
	{
		/// <summary>
		/// Default X axis, used for any plot that ends up with no X axis of its own.
		/// </summary>
		private readonly IAxis2 defaultCategoryAxis;
		private readonly IAxis2 defaultValueAxis;
		/// <summary>
		/// Cache filled on the first read of _coordinateSystemDefinitions; null until then.
		/// </summary>
		private List<ICoordinateSystemDefinition> coordinateSystemDefinitions;
		/// <summary>
		/// May be null, in which case _createView falls back to a CoordinateSystemsPaneView.
		/// </summary>
		protected readonly PlotViewFactory4<IPlotAreaDefinition> viewFactory;
		private List<IAxis2> axisOptions;

		public ChartPlotBase(THost host, List<PlotOption2> plotOptions, List<IAxis2> axisOptions, PlotViewFactory4<IPlotAreaDefinition> viewFactory) : base(host, plotOptions)
		{
			// Must be assigned before the two Find calls below, because they read the default axes
			// from this list.
			_axisOptions = axisOptions;
			this.viewFactory = viewFactory;
			defaultCategoryAxis = FindCategoryAxis(_axisOptions);
			defaultValueAxis = FindValueAxis(_axisOptions);
		}

		/// <summary>
		/// Groups plots with the axes that list them by name, keeping each plot in order of first
		/// mention. With no axes at all, every plot gets an entry with an empty axis list.
		/// Otherwise only plots named by some axis get an entry: unnamed plots are dropped, and
		/// names matching no plot are skipped. For example, axis A listing ["p1"] and axis B
		/// listing ["p1","p2"] give p1 with [A,B] and p2 with [B].
		/// </summary>
		protected List<IPlotOptionsHolder> BuildPlotEntries(List<PlotOption2> plotOptions, List<IAxis2> axisOptions)
		{
			Dictionary<string, IPlotOptionsHolder> entriesByName = null;
			List<IPlotOptionsHolder> entries = new List<IPlotOptionsHolder>();
			if (axisOptions.Count <= 0)
			{
				foreach (PlotOption2 plotOption in plotOptions)
				{
					List<IAxis2> plotAxes = new List<IAxis2>();
					ArrayExtensions.Push(entries, new PlotAxisEntry(plotOption, plotAxes));
				}
			}
			else
			{
				entriesByName = new Dictionary<string, IPlotOptionsHolder>();
				foreach (IAxis2 axisOption in axisOptions)
				{
					if (axisOption.plots != null)
					{
						foreach (string plotName in axisOption.plots)
						{
							// An entry is created only on the first mention of a name; when
							// several plots share that name, the first match is used.
							if (!PolygonHelper.DictionaryContains(entriesByName, plotName))
							{
								PlotOption2 plotOption = PolygonHelper.FindFirst(plotOptions, p => p.name == plotName);
								if (plotOption != null)
								{
									List<IAxis2> plotAxes = new List<IAxis2>();
									DictionaryExtensions.SetEntry(entriesByName, plotName, new PlotAxisEntry(plotOption, plotAxes));
									ArrayExtensions.Push(entries, DictionaryExtensions.GetOrDefault(entriesByName, plotName));
								}
							}
							// Checked again rather than using an else, since the block above adds
							// nothing when no plot matches the name.
							if (PolygonHelper.DictionaryContains(entriesByName, plotName))
							{
								List<IAxis2> plotAxes = DictionaryExtensions.GetOrDefault(entriesByName, plotName)._axisOptions;
								// An axis that lists the same plot twice is still recorded only
								// once for it.
								if (ArrayExtensions.indexOf(plotAxes, axisOption) == -1)
								{
									ArrayExtensions.Push(plotAxes, axisOption);
								}
							}
						}
					}
				}
			}
			return entries;
		}

		/// <summary>
		/// Builds the coordinate-system tree from the plot entries. Each plot definition is reused
		/// if already built for the same option object, or else created; plots whose definition
		/// can't be created are skipped. Plots with equal coordinate-system type and alignment
		/// share one coordinate system.
		/// </summary>
		private List<ICoordinateSystemDefinition> BuildCoordinateSystemDefinitions(List<PlotOption2> plotOptions, List<IAxis2> axisOptions)
		{
			List<ICoordinateSystemDefinition> definitions = new List<ICoordinateSystemDefinition>();
			List<IPlotOptionsHolder> entries = BuildPlotEntries(plotOptions, axisOptions);
			IAxis2 categoryAxis = defaultCategoryAxis;
			IAxis2 valueAxis = defaultValueAxis;
			foreach (IPlotOptionsHolder entry in entries)
			{
				IPlotDefinition2 plotDefinition = FindPlotDefinition(entry._plotOption, definitions);
				if (plotDefinition == null)
				{
					plotDefinition = CreatePlotDefinition(entry._plotOption, definitions);
				}

				if (plotDefinition != null)
				{
					ICoordinateSystemDefinition coordinateSystem = FindCoordinateSystemDefinition(plotDefinition, definitions);
					if (coordinateSystem == null)
					{
						// The new coordinate system takes its type and alignment from the plot, so
						// FindCoordinateSystemDefinition will match later plots with the same
						// three values.
						coordinateSystem = CreateCoordinateSystemDefinition(plotDefinition._getCoordinateSystemType(), plotDefinition._plotConfigOption.hAlign, plotDefinition._plotConfigOption.vAlign);
						if (coordinateSystem != null)
						{
							ArrayExtensions.Push(definitions, coordinateSystem);
						}
					}
					if (coordinateSystem != null)
					{
						ArrayExtensions.Push(coordinateSystem._plotDefinitions, plotDefinition);
						plotDefinition.coordinateSystemDefinition = coordinateSystem;
						foreach (IAxis2 axisOption in entry._axisOptions)
						{
							// Axis definitions are shared within a coordinate system, so one is
							// reused when the same axis option with the same orientation is
							// already there.
							IAxisDefinition axisDefinition = FindAxisDefinition(coordinateSystem, plotDefinition, axisOption);
							if (axisDefinition == null)
							{
								axisDefinition = CreateAxisDefinition(coordinateSystem, plotDefinition, axisOption);
							}
							if (axisDefinition != null)
							{
								// The coordinate system keeps each axis definition once, while the
								// plot still records the axis option it uses.
								if (ArrayExtensions.indexOf(coordinateSystem._axisDefinitions, axisDefinition) == -1)
								{
									ArrayExtensions.Push(coordinateSystem._axisDefinitions, axisDefinition);
								}
								ArrayExtensions.Push(plotDefinition._axisOptions, axisOption);
							}
						}
						// A plot whose named axes include no X axis gets the default category
						// axis; an entry holding only a Y axis thus ends up with the default X
						// plus its own Y.
						if (!ArrayExtensions.AnyMatch(plotDefinition._axisOptions, axis => axis.type == AxisType.X))
						{
							IAxisDefinition categoryDefinition = FindAxisDefinition(coordinateSystem, plotDefinition, categoryAxis);
							if (categoryDefinition == null)
							{
								categoryDefinition = CreateAxisDefinition(coordinateSystem, plotDefinition, categoryAxis);
							}
							if (categoryDefinition != null)
							{
								if (ArrayExtensions.indexOf(coordinateSystem._axisDefinitions, categoryDefinition) == -1)
								{
									ArrayExtensions.Push(coordinateSystem._axisDefinitions, categoryDefinition);
								}
								ArrayExtensions.Push(plotDefinition._axisOptions, categoryAxis);
							}
						}
						// Same fallback for the value axis when no Y axis was attached.
						if (!ArrayExtensions.AnyMatch(plotDefinition._axisOptions, axis => axis.type == AxisType.Y))
						{
							IAxisDefinition valueDefinition = FindAxisDefinition(coordinateSystem, plotDefinition, valueAxis);
							if (valueDefinition == null)
							{
								valueDefinition = CreateAxisDefinition(coordinateSystem, plotDefinition, valueAxis);
							}
							if (valueDefinition != null)
							{
								if (ArrayExtensions.indexOf(coordinateSystem._axisDefinitions, valueDefinition) == -1)
								{
									ArrayExtensions.Push(coordinateSystem._axisDefinitions, valueDefinition);
								}
								ArrayExtensions.Push(plotDefinition._axisOptions, valueAxis);
							}
						}
					}
				}
			}
			// Reached when no plot produced a coordinate system, such as an empty plot list or
			// plots that all lack a type, so the chart still gets one coordinate system with a
			// default plot and both default axes.
			if (definitions.Count <= 0)
			{
				ChartLayout defaultPlotOption = new ChartLayout(default(JsonElement?), default(bool?));
				defaultPlotOption.type = TextResources.DecodeText("", 63659);
				IPlotDefinition2 defaultPlot = CreatePlotDefinition(defaultPlotOption, new List<ICoordinateSystemDefinition>());
				// If the default plot can't be built, the coordinate system is still created with
				// a fallback type and no alignment, and holds no plot.
				string coordinateSystemType = defaultPlot != null ? defaultPlot._getCoordinateSystemType() : TextResources.DecodeText("", 59678);
				HAlign? hAlign = defaultPlot != null ? defaultPlot._plotConfigOption.hAlign : null;
				VAlign? vAlign = defaultPlot != null ? defaultPlot._plotConfigOption.vAlign : null;
				ICoordinateSystemDefinition defaultCoordinateSystem = CreateCoordinateSystemDefinition(coordinateSystemType, hAlign, vAlign);
				if (defaultCoordinateSystem != null)
				{
					ArrayExtensions.Push(definitions, defaultCoordinateSystem);
					if (defaultPlot != null)
					{
						ArrayExtensions.Push(defaultCoordinateSystem._plotDefinitions, defaultPlot);
						defaultPlot.coordinateSystemDefinition = defaultCoordinateSystem;
						// No lookup is needed here, since this coordinate system was just created
						// and has no axis definitions yet.
						IAxisDefinition axisDefinition = CreateAxisDefinition(defaultCoordinateSystem, defaultPlot, categoryAxis);
						if (axisDefinition != null)
						{
							ArrayExtensions.Push(defaultCoordinateSystem._axisDefinitions, axisDefinition);
							ArrayExtensions.Push(defaultPlot._axisOptions, categoryAxis);
						}
						axisDefinition = CreateAxisDefinition(defaultCoordinateSystem, defaultPlot, valueAxis);
						if (axisDefinition != null)
						{
							ArrayExtensions.Push(defaultCoordinateSystem._axisDefinitions, axisDefinition);
							ArrayExtensions.Push(defaultPlot._axisOptions, valueAxis);
						}
					}
				}
			}

			return definitions;
		}

		/// <summary>
		/// Delegates to the built-in axis definition builders, passing the axis option's own
		/// plugins.
		/// </summary>
		private IAxisDefinition CreateAxisDefinition(ICoordinateSystemDefinition coordinateSystem, IPlotDefinition2 plotDefinition, IAxis2 axisOption)
		{
			return AxisDefinitionBuilders._defaultBuildInAxisDefinitionBuilders()._axisDefinition(coordinateSystem, plotDefinition, axisOption, axisOption.plugins);
		}

		/// <summary>
		/// Returns null for a plot option without a type, which makes the caller skip that plot.
		/// </summary>
		private IPlotDefinition2 CreatePlotDefinition(PlotOption2 plotOption, List<ICoordinateSystemDefinition> coordinateSystems)
		{
			if (plotOption.type != null)
			{
				return PlotDefinitionBuilders._buildInPlotDefinitionBuilders()._plotDefinition(this, plotOption, coordinateSystems, _getDvConfigOption().plugins, _pluginCollection);
			}
			return null;
		}

		/// <summary>
		/// Only axes naming no plots qualify as the default, so an axis bound to specific plots
		/// never becomes the chart-wide X axis; with none, an empty X axis is built.
		/// </summary>
		private IAxis2 FindCategoryAxis(List<IAxis2> axisOptions)
		{
			List<IAxis2> categoryAxes = ArrayExtensions.filter(axisOptions, axis => axis.plots.Count <= 0 && axis.type == AxisType.X);
			if (categoryAxes.Count > 0)
			{
				return ArrayExtensions.Get(categoryAxes, 0);
			}
			return AxisFactory._buildEmptyAxis(AxisType.X);
		}

		/// <summary>
		/// Mirrors FindCategoryAxis for Y: first unbound Y axis, else an empty Y axis.
		/// </summary>
		private IAxis2 FindValueAxis(List<IAxis2> axisOptions)
		{
			List<IAxis2> valueAxes = ArrayExtensions.filter(axisOptions, axis => axis.plots.Count <= 0 && axis.type == AxisType.Y);
			if (valueAxes.Count > 0)
			{
				return ArrayExtensions.Get(valueAxes, 0);
			}
			return AxisFactory._buildEmptyAxis(AxisType.Y);
		}

		private ICoordinateSystemDefinition CreateCoordinateSystemDefinition(string coordinateSystemType, HAlign? hAlign, VAlign? vAlign)
		{
			return CoordinateSystemRegistry._defaultBuildInCoordinateSystemBuilders()._coordinateSystemDefinition(this, coordinateSystemType, hAlign, vAlign, _getPlotAreaOption().plugins, _pluginCollection);
		}

		/// <summary>
		/// Matches by reference to the plot option object, not by name or content.
		/// </summary>
		private IPlotDefinition2 FindPlotDefinition(PlotOption2 plotOption, List<ICoordinateSystemDefinition> coordinateSystems)
		{
			foreach (ICoordinateSystemDefinition coordinateSystem in coordinateSystems)
			{
				foreach (IPlotDefinition2 plotDefinition in coordinateSystem._plotDefinitions)
				{
					if (plotDefinition._plotOption == plotOption)
					{
						return plotDefinition;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// All three must match; a null alignment matches only a null alignment.
		/// </summary>
		private ICoordinateSystemDefinition FindCoordinateSystemDefinition(IPlotDefinition2 plotDefinition, List<ICoordinateSystemDefinition> coordinateSystems)
		{
			foreach (ICoordinateSystemDefinition coordinateSystem in coordinateSystems)
			{
				if (coordinateSystem._getType() == plotDefinition._getCoordinateSystemType() && coordinateSystem._hAlign == plotDefinition._plotConfigOption.hAlign && coordinateSystem._vAlign == plotDefinition._plotConfigOption.vAlign)
				{
					return coordinateSystem;
				}
			}
			return null;
		}

		/// <summary>
		/// Orientation is derived from the axis type and the plot's swapAxes flag: X is horizontal
		/// and Y vertical, and swapping flips both, so with swapAxes an X axis looks for a vertical
		/// definition. The same axis option used by a swapped and an unswapped plot therefore
		/// yields two separate definitions.
		/// </summary>
		private IAxisDefinition FindAxisDefinition(ICoordinateSystemDefinition coordinateSystem, IPlotDefinition2 plotDefinition, IAxis2 axisOption)
		{
			Orientation orientation;
			if (plotDefinition._plotConfigOption.swapAxes)
			{
				orientation = axisOption.type == AxisType.X ? Orientation.Vertical : Orientation.Horizontal;
			}
			else
			{
				orientation = axisOption.type == AxisType.X ? Orientation.Horizontal : Orientation.Vertical;
			}
			foreach (IAxisDefinition axisDefinition in coordinateSystem._axisDefinitions)
			{
				if (axisDefinition._option == axisOption && axisDefinition._orientation == orientation)
				{
					return axisDefinition;
				}
			}
			return null;
		}

		public List<IAxis2> _axisOptions
		{
			get
			{
				return axisOptions;
			}
			private set
			{
				axisOptions = value;
			}
		}

		/// <summary>
		/// Built once on first access; later changes to the plot or axis option lists are not
		/// reflected, because this private field is never reset here.
		/// </summary>
		public List<ICoordinateSystemDefinition> _coordinateSystemDefinitions
		{
			get
			{
				if (coordinateSystemDefinitions == null)
				{
					coordinateSystemDefinitions = BuildCoordinateSystemDefinitions(_plotOptions, _axisOptions);
				}
				return coordinateSystemDefinitions;
			}
		}

		/// <summary>
		/// Visits plots grouped by coordinate system, in the order the coordinate systems were
		/// created, then in the order plots were added to each.
		/// </summary>
		public override void _traversePlotDefinition(LayoutCallback<IPlotDefinition2> callback)
		{
			foreach (ICoordinateSystemDefinition coordinateSystem in _coordinateSystemDefinitions)
			{
				foreach (IPlotDefinition2 plotDefinition in coordinateSystem._plotDefinitions)
				{
					callback(plotDefinition);
				}
			}
		}

		/// <summary>
		/// Reading _coordinateSystemDefinitions is left to the view, so building the tree may
		/// happen later than this call.
		/// </summary>
		public override IPlotView _createView(IPlotAreaContainer container)
		{
			if (viewFactory != null)
			{
				return viewFactory(container, this);
			}
			return new CoordinateSystemsPaneView<IPlotAreaContainer, IPlotAreaDefinition>(container, this);
		}
	}

	/// <summary>
	/// Concrete plot area hosted by a chart model.
	/// </summary>
	class ChartPlotDefault : ChartPlotBase<IChartModel>
	{
		public ChartPlotDefault(IChartModel model, List<PlotOption2> plotOptions, List<IAxis2> axisOptions, PlotViewFactory4<IPlotAreaDefinition> viewFactory) : base(model, plotOptions, axisOptions, viewFactory)
		{
		}

		/// <summary>
		/// Schema lookup is forwarded to the owning model rather than answered here.
		/// </summary>
		public override ISchema _findDataSchema(string name)
		{
			return owner._findDataSchema(name);
		}
	}

	/// <summary>
	/// Pairs a plot option with the axes that name it. BuildPlotEntries keeps appending to the axis
	/// list after construction, so this record holds that same list object, not a copy.
	/// </summary>
	class PlotAxisEntry : IPlotOptionsHolder
	{
		private PlotOption2 plotOption;
		private List<IAxis2> axisOptions;

		public PlotAxisEntry(PlotOption2 plotOption, List<IAxis2> axisOptions)
		{
			_plotOption = plotOption;
			_axisOptions = axisOptions;
		}

		public PlotOption2 _plotOption
		{
			get
			{
				return plotOption;
			}
			private set
			{
				plotOption = value;
			}
		}

		public List<IAxis2> _axisOptions
		{
			get
			{
				return axisOptions;
			}
			private set
			{
				axisOptions = value;
			}
		}
	}
}
