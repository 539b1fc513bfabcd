/*
 * Extends ChartPlotView and answers an interface query for one name with itself, passing every
 * other name on to the base class. The constructor sets the exposed control to null, and its
 * setter is private, so nothing in this class ever assigns it another value.
 */
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Chart.Components;
using GrapeCity.DataVisualization.Chart.Components.States;
using GrapeCity.DataVisualization.Chart.Mixins;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class ChartControlHost : ChartPlotView, IControlHost, IChartLayout, IElementView, IChartBinding, IInterfaceQuery
	{
		public ChartControlHost( IDvDefinition definition, ChartLayoutFactory layoutFactory, ChartViewFactory viewFactory ) : base( definition, layoutFactory, viewFactory )
		{
			control = null;
		}

		/// <summary>
		/// The name is compared with a string from TextResources.DecodeText; on a match the host
		/// returns itself, otherwise the base lookup decides.
		/// </summary>
		public override IInterfaceQuery queryInterface( string name )
		{
			return ( name == TextResources.DecodeText( "10,97,110,172,21,96,168,51,10,120,111,14,127,239,0,228,14,127,229,10,117,241,8,229,57,119,238,10,120,241,12,229,10,116,230,10,120,239,8,236,24,119,234,42,247,152,199,82,212,121,173,28,197,119,216,17,247,49,222,126,188,4,245,0,195,125,190,14,204,102,152,83,163,64,168,121,190,41,199,119,168,5,217,35,134,113,196,13,193,125,221,7,199,52,166,89,168", 63267 ) ) ? this : base.queryInterface( name );
		}

		private IChartControl controlValue;

		public IChartControl control
		{
			get
			{
				return controlValue;
			}
			private set
			{
				controlValue = value;
			}
		}
	}
}
