/*
 * Abstract base for plot definitions that holds the plot option list and answers host-level
 * queries by forwarding them to its owner. The generic constraints require the owner to implement
 * every interface this class exposes. Each getter therefore reads owner and calls the method of
 * the same name on it, with no caching or fallback. Subclasses supply traversal, data schema
 * lookup and view creation.
 */
using System.Collections.Generic;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal abstract class PlotDefinitionBase2<TOwner> : ChartElement<TOwner>, IPlotDefinition, IChartPluginHost, IAxisProvider, IPlotProvider, ILegendOptionPickPolicyProvider, IPaletteColorProviderHost, IValueColorProviderHost, ISymbolDefinitionProviderHost
	where TOwner : IChartPluginHost
	, IAxisProvider
	, IPlotProvider
	, ILegendOptionPickPolicyProvider
	, IPaletteColorProviderHost
	, IValueColorProviderHost
	, ISymbolDefinitionProviderHost
	{
		private List<PlotOption2> plotOptions;
		public abstract void _traversePlotDefinition(LayoutCallback<IPlotDefinition2> callback);
		public abstract ISchema _findDataSchema(string name);

		/// <summary>
		/// The setter is private, so the list is fixed to the one passed to the constructor; the
		/// reference is stored as given.
		/// </summary>
		public List<PlotOption2> _plotOptions
		{
			get
			{
				return plotOptions;
			}
			private set
			{
				plotOptions = value;
			}
		}

		public PlotDefinitionBase2(TOwner host, List<PlotOption2> options) : base(host)
		{
			_plotOptions = options;
		}
		public abstract IPlotView _createView(IPlotAreaContainer container);
		public IChartConfig _getDvConfigOption()
		{
			// Every forwarding getter below follows this pattern, so its result comes entirely
			// from the owning host.
			TOwner host = owner;
			return host._getDvConfigOption();
		}
		public PlotAreaOption _getPlotAreaOption()
		{
			TOwner host = owner;
			return host._getPlotAreaOption();
		}
		public ILegendOptionPicker _getLegendOptionPickPolicy()
		{
			TOwner host = owner;
			return host._getLegendOptionPickPolicy();
		}
		public IPaletteColorProvider _getPaletteColorProvider()
		{
			TOwner host = owner;
			return host._getPaletteColorProvider();
		}
		public IValueColorProvider _getValueColorProvider()
		{
			TOwner host = owner;
			return host._getValueColorProvider();
		}
		public ISymbolDefinitionProvider _getSymbolDefinitionProvider()
		{
			TOwner host = owner;
			return host._getSymbolDefinitionProvider();
		}
	}
}
