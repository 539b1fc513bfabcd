/*
 * Builds the reference line's geometry as a two-point polyline at the scaled line value, spanning
 * the other axis from its maximum to its minimum; when the axes are swapped, the orientation
 * flips.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class ReferenceLinePlot : ReferenceLineElement
	{
		public ReferenceLinePlot( IReferenceLineOverlay plotView, GroupView legendView, SeriesSlice slice ) : base( plotView, legendView, slice )
		{	
		}
		/// <summary>
		/// The lists are rebuilt on every layout. If any of the three scaled values is null, they
		/// stay empty and the shape gets no points.
		/// </summary>
		protected override void LayoutContent( IRenderSurface layoutContext, IRenderState options )
		{
			this.xValues = new List< double > ();
			this.yValues = new List< double > ();
			var vga = ChartHost._getCartesianGroupView();
			var ref_line = this._cartesianReferenceLineOverlayView()._referenceLineOverlayDefinition()._getReferenceLineOverlayOption();
			var axisx = vga._horizontalAxisView();
			var axisy = vga._verticalAxisView();
			var lval = this._value();
			// For example, an X-axis line with unswapped axes gives Xor(false, true), which is
			// true. That yields a vertical line at the scaled x, running from y max to y min. When
			// both flags match, the line is horizontal instead.
			if ( this.Xor( _isSwapedAxes(), ref_line.axis == GrapeCity.DataVisualization.Options.AxisType.X ) )
			{
				var axismax = axisy._scaleModel._value( axisy._scaleModel._maximum );
				var axismin = axisy._scaleModel._value( axisy._scaleModel._minimum );
				var rcoord = axisx._scaleModel._value( lval );
				if ( axismax != null && axismin != null && rcoord != null )
				{
					MathHelpers._assignValueToArray< double >( this.yValues, 0, axismax.Value, ChartDataLoader.GetDoubleValue( 2 ) );
					MathHelpers._assignValueToArray< double >( this.xValues, 0, rcoord.Value, ChartDataLoader.GetDoubleValue( 2 ) );
					MathHelpers._assignValueToArray< double >( this.xValues, 1, rcoord.Value, ChartDataLoader.GetDoubleValue( 2 ) );
					MathHelpers._assignValueToArray< double >( this.yValues, 1, axismin.Value, ChartDataLoader.GetDoubleValue( 2 ) );
				}
			}
			else
			{
				var xmax = axisx._scaleModel._value( axisx._scaleModel._maximum );
				var xmin = axisx._scaleModel._value( axisx._scaleModel._minimum );
				var rcoordv = axisy._scaleModel._value( lval );
				if ( xmax != null && xmin != null && rcoordv != null )
				{
					MathHelpers._assignValueToArray< double >( this.xValues, 0, xmax.Value, ChartDataLoader.GetDoubleValue( 2 ) );
					MathHelpers._assignValueToArray< double >( this.xValues, 1, xmin.Value, ChartDataLoader.GetDoubleValue( 2 ) );
					MathHelpers._assignValueToArray< double >( this.yValues, 0, rcoordv.Value, ChartDataLoader.GetDoubleValue( 2 ) );
					MathHelpers._assignValueToArray< double >( this.yValues, 1, rcoordv.Value, ChartDataLoader.GetDoubleValue( 2 ) );
				}
			}
			
			// Point j pairs `xValues[j]` with `yValues[j]`, so both lists must be filled to the
			// same length.
			var points = ArrayExtensions.Map< IPoint, double >( this.xValues, new System.Func< double, int, IPoint >( this.CreatePoint ) );
			this.shape = new PolylineShape( points, this.getStrokeWidth() );
		}
			
		/// <summary>
		/// Returns true exactly when the two flags differ.
		/// </summary>
		private bool Xor( bool p, bool q )
		{
			if ( p == q )
			{
				return false;
			}
			
			return ( p || q );
		}
			
		private IPoint CreatePoint( double x, int j )
		{
			return new Point2D( x, ArrayExtensions.Get< double >( this.yValues, j ) );
		}
	}
}
