/*
 * Draws a reference line on a cartesian plot, together with an optional label and legend entry.
 * The constructor captures the slice, the label option, a palette color provider and a formatter.
 * `_updateData` stores the line value and turns the raw legend and label templates into display
 * text. Template evaluation passes this element to the engine, so its `getTokenValue` and
 * `getIdentifierValue` supply the token values. `_layout` does nothing while the value is null or
 * NaN; otherwise it lets the subclass's `LayoutContent` build `shape` and then runs the injected
 * label layouter. `RenderContent` is called in separate line and label passes, chosen by
 * `_renderLabel`.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal abstract class ReferenceLineElement : OverlayElementBase<IReferenceLineOverlay> , IReferenceLineView , IChartElement , IOverlayView2 , IView , IInterfaceQuery , IHoverable , IIdentifiable , IConditionalFormattingHost , IElementView , IChartBinding , ISeriesElement , ITokenValueResolver , IIdentifierResolver , IDefaultFormatProvider , IShapeContainer
	{
		/// <summary>
		/// `labelText` and `legendText` keep the raw templates, while `label` and `legendLabel`
		/// keep the text last produced from them.
		/// </summary>
		private string label;
		private string labelText;
		private string legendLabel;
		private string legendText;
		private CartesianReferenceLineLabelView labelView;
		private readonly OverlayLabelOption labelOption;
		/// <summary>
		/// A null or NaN value makes both `_layout` and `RenderContent` return at once, so the line
		/// is neither laid out nor drawn.
		/// </summary>
		private double? lineValue;
		private readonly SeriesSlice slice;
		private ILabelLayouter labelLayouter;
		private readonly BaseColorProvider colorProvider;
		/// <summary>
		/// `shape`, `xValues` and `yValues` stay unset until a subclass's `LayoutContent` fills
		/// them during layout.
		/// </summary>
		protected IPolygonShape shape;
		protected List<double> xValues;
		protected List<double> yValues;
		private readonly IFormatter formatter;
		public ReferenceLineElement( IReferenceLineOverlay plotView, GroupView legendView, SeriesSlice slice ) : base( plotView, legendView )
		{
			this.slice = slice;
			this.labelOption = plotView._referenceLineOverlayDefinition()._getReferenceLineOverlayOption().label;
			this.colorProvider = new BaseColorProvider( plotView );
			this.formatter = StringFormatBuilders._defaultBuildInstringFormatBuilders()._stringFormating( null, this._cartesianReferenceLineOverlayView()._getDefinition()._pluginCollection );
		}
		
		/// <summary>
		/// Builds a new one-item list on each read, holding whatever `shape` is at that moment;
		/// before the first layout that item is null.
		/// </summary>
		public List< IShape > shapes
		{
			get
			{
				return new List< IShape > { this._shape() };
			}
			
		}
		
		public override void _initializeStyle()
		{
			this.colorProvider._applyPaletteColor();
		}
		
		/// <summary>
		/// Only the first layouter injected is kept, and later calls are ignored. Without a
		/// layouter, `_layout` never creates or lays out a label.
		/// </summary>
		public void _injectLabelLayouter( ILabelLayouter labelLayouter )
		{
			if ( this.labelLayouter == null )
			{
				this.labelLayouter = labelLayouter;
			}
			
		}
		
		public override GrapeCity.DataVisualization.Options.ElementType ElementType
		{
			get
			{
				return ( GrapeCity.DataVisualization.Options.ElementType ) ChartDataLoader.GetIntValue( 38 );
			}
			
		}
		
		public SeriesSlice _slice()
		{
			return this.slice;
		}
		
		/// <summary>
		/// Passing a value sets the raw template and the current label to the same text. The next
		/// `_updateData` then replaces `label` with the evaluated form of that template.
		/// </summary>
		public string _label( string value = null )
		{
			if ( value != null )
			{
				this.labelText = value;
				this.label = value;
			}
			
			return this.label;
		}
		
		public string _getLegendLabel()
		{
			return this.legendLabel;
		}
		
		/// <summary>
		/// The text is shown as-is until `_updateData` evaluates it. Once it is set, `_hasLegend`
		/// reports true.
		/// </summary>
		public void _setLegendText( string text )
		{
			this.legendText = text;
			this.SetLegendLabel( text );
		}
		
		public double? _value()
		{
			return this.lineValue;
		}
		
		public IShape _shape()
		{
			return this.shape;
		}

		/// <summary>
		/// The value is stored before the templates are evaluated because the "aggregate" token in
		/// `getTokenValue` reads `lineValue`.
		/// </summary>
		public void _updateData( double? value )
		{
			this.lineValue = value;
			this.legendLabel = this.EvaluateTemplate( this.legendText );
			this.label = this.EvaluateTemplate( this.labelText );
		}

		public CartesianReferenceLineLabelView _labelView()
		{
			return this.labelView;
		}
		
		private void SetLegendLabel( string value )
		{
			this.legendLabel = value;
		}
		
		/// <summary>
		/// On the line pass, `beginTransform` and `restoreTransform` enclose the applied stroke
		/// style so it ends with this draw. On the label pass only the label view draws, and only
		/// if layout has already created one.
		/// </summary>
		protected override void RenderContent( IRenderSurface renderContext, IRenderState options )
		{
			if ( this.lineValue == null || double.IsNaN( lineValue.GetValueOrDefault() ) )
			{
				return;
			}
			
			if ( !options._renderLabel )
			{
				renderContext.beginTransform();
				StyleBuilder._applyStyle( renderContext, this._getStyle() );
				if ( this.shape != null )
				{
					List< double > x = ArrayExtensions.Map< double, IPoint >( GeometryUtils._getShapePoints( this.shape ), ( IPoint p ) => p.X );
					List< double > y = ArrayExtensions.Map< double, IPoint >( GeometryUtils._getShapePoints( this.shape ), ( IPoint p ) => p.Y );
					// The shape's point count is compared with a loader value. When they are
					// equal, a single segment is drawn from the first two points; any other count
					// is drawn as a polyline.
					if ( x.Count != ChartDataLoader.GetIntValue( 3 ) )
					{
						renderContext.drawLines( x, y, null, null );
					}
					else
					{
						renderContext.drawLine( ArrayExtensions.Get< double >( x, 0 ), ArrayExtensions.Get< double >( y, 0 ), ArrayExtensions.Get< double >( x, 1 ), ArrayExtensions.Get< double >( y, 1 ), null, null );
					}
				}
				
				renderContext.restoreTransform();
			}
			else
			{
				if ( this.labelView != null )
				{
					this.labelView._render( renderContext, options );
				}
				
			}
		}
		
		/// <summary>
		/// `LayoutContent` runs even when no label will be shown. The label view is created once,
		/// on the first layout that shows a label, with the label text current at that moment, and
		/// is reused on later layouts.
		/// </summary>
		public override void _layout( IRenderSurface layoutContext, IRenderState options )
		{
			if ( this.lineValue == null || double.IsNaN( lineValue.GetValueOrDefault() ) )
			{
				return;
			}
			
			this.LayoutContent( layoutContext, options );
			if ( !this.ShouldShowLabel() || this.labelLayouter == null )
			{
				return;
			}
			
			if ( this.labelView == null )
			{
				this.labelView = this.CreateLabelView();
			}
			
			this.labelLayouter.layout( layoutContext, options );
		}
		
		private CartesianReferenceLineLabelView CreateLabelView()
		{
			return new CartesianReferenceLineLabelView( this, this._label(), this.labelOption.textStyle, this.labelOption.style );
		}
		
		public override bool _hasLegend()
		{
			return this.legendText != null;
		}
		
		/// <summary>
		/// Returns false when the option is missing or the label is null or empty; otherwise it
		/// returns the option's `display` flag.
		/// </summary>
		private bool ShouldShowLabel()
		{
			if ( this.labelOption != null && this._label() != null && this._label() != "" )
			{
				return this.labelOption.display;
			}
			
			return false;
		}
		
		/// <summary>
		/// The template is parsed and evaluated, with this element as resolver together with the
		/// plot's and the definition's plugins. The result is split into segments, each segment is
		/// reduced to its token values, and the segments are joined with no separator. A null
		/// evaluation result becomes an empty string.
		/// </summary>
		private string EvaluateTemplate( string texplate )
		{
			string input = texplate;
			if ( input == null )
			{
				return null;
			}
			
			TemplateParser engine = TemplateParser._defaultSyntaxEngine();
			ITemplateExpression ast = engine.parse( input );
			string value = engine.evaluate( ast, this, this.Owner._getDefinition()._getPlotDefinition()._plotConfigOption.plugins, Owner._getDefinition()._pluginCollection );
			List< string > seq = this.ParseSegments( value );
			if ( seq != null )
			{
				return ArrayExtensions.Join< string >( seq, "" );
			}
			
			return input;
		}
		/// <summary>
		/// Each segment is replaced in place by the concatenated values of the typed tokens that
		/// `FormatToken._parse` returns for it. A null input gives an empty list.
		/// </summary>
		private List< string > ParseSegments( string seq )
		{
			List< string > ret = new List< string > ();
			if ( seq != null )
			{
				ret = StringExtensions.split( seq, TextResources.DecodeText( "", 63516 ) );
				for( int q = 0; q < ret.Count; q += 1 )
				{
					List< ITypedValue > node = FormatToken._parse( ArrayExtensions.Get< string >( ret, q ) );
					string jc = "";
					var jd = node.GetEnumerator();
					try
					{
						while( jd.MoveNext() )
						{
							ITypedValue n = jd.Current;
							jc += n.value;
						}
					}
					finally
					{
						jd.Dispose();
					}
					ArrayExtensions.Set< string >( ret, q, jc );
				}
				
			}
			
			return ret;
		}
		
		public IReferenceLineOverlay _cartesianReferenceLineOverlayView()
		{
			return this.Owner;
		}

		/// <summary>
		/// The series color is used only when the slice has a series view and the element has no
		/// legend text. In every other case the provider's base color is used, which
		/// `_initializeStyle` set from the palette.
		/// </summary>
		private IColor GetBaseColor()
		{
			if ( this.slice._seriesView() != null && this._hasLegend() == false )
			{
				ICartesianSeriesView seriese = this.slice._seriesView();
				if ( seriese != null )
				{
					return seriese.color;
				}
				
			}
			
			return this.colorProvider._baseColor;
		}
		
		public double? getStrokeWidth()
		{
			return this._getStyle().strokeWidth;
		}
		
		public AnnotationLegendSymbol getSymbol()
		{
			var style = this._getStyle();
			return new AnnotationLegendSymbol( style.strokeWidth, style.strokeDasharray, style.stroke );
		}
		
		/// <summary>
		/// The style is rebuilt on each call. It starts with a stroke width of 1.0, then the
		/// overlay option style is applied. The base color fills in only if that style left
		/// `stroke` null, and the internal style model is applied last so it overrides both.
		/// `getStrokeWidth` and `getSymbol` each trigger a full rebuild.
		/// </summary>
		public IStyle2 _getStyle()
		{
			IStyle2 style = null;
			double? strokeDasharray = null;
			style = StyleBuilder._buildStrokeStyle( strokeDasharray, null, 1.0, null, default( bool? ) );
			ChartOptionConverter._applyStyleOption( style, this._cartesianReferenceLineOverlayView()._referenceLineOverlayDefinition()._getReferenceLineOverlayOption().style );
			if ( style.stroke == null )
			{
				style.stroke = this.GetBaseColor();
			}
			
			ChartOptionConverter._applyDataPointStyleOption( style, this.internalStyleModel );
			return style;
		}

		public override IInterfaceQuery queryInterface( string id )
		{
			if ( id == "ReferenceLineV1Content" )
			{
				return this;
			}
			
			return base.queryInterface( id );
		}
		
		/// <summary>
		/// Answers only at this element's own z level. A stroke hit that the predicate rejects
		/// returns null without asking the base. Only a miss on the stroke falls through to the
		/// base hit test.
		/// </summary>
		public override PlotElementInfo _hitTest( IPoint p, int i, IPredicate< PlotElementInfo > predicate )
		{
			if ( this._zLevel != i )
			{
				return null;
			}
			
			if ( GeometryUtils._shapeStrokeContainsPoint( this.shape, p ) == true )
			{
				PlotElementInfo result = new PlotElementInfo( p, this, this, ( GrapeCity.DataVisualization.Options.ElementType ) ChartDataLoader.GetIntValue( 38 ), null );
				if ( predicate != null && predicate.predicate( result ) == false )
				{
					return null;
				}
				
				return result;
			}
			
			return base._hitTest( p, i, predicate );
		}
		
		public List< double > GetXValues()
		{
			return this.xValues;
		}
		
		public List< double > GetYValues()
		{
			return this.yValues;
		}
		
		public string _getDefaultFormat( IExpressionSyntax options )
		{
			return this.formatter.defaultFormat( ( GrapeCity.DataVisualization.Options.DataType ) ChartDataLoader.GetIntValue( 3 ), false );
		}
		
		public string _getDefaultFormatType()
		{
			return null;
		}
		
		public IFormatter _getStringFormatting()
		{
			return this.formatter;
		}

		/// <summary>
		/// "value" wraps the slice's value field, or an empty string when there is none. "label"
		/// wraps the detail key. "aggregate" wraps the line value, as a `ScriptDate` when the
		/// overlay's axis is date-time. A missing key, a missing value and any other id all give
		/// null.
		/// </summary>
		public IStringFormatter getTokenValue( string id, string format, double? value )
		{
			if ( id == null )
			{
				return null;
			}
			
			if ( id == "value" )
			{
				return new FormattedValue( ( AggregateValue ) ( _slice()._valueField() == null ? "" : _slice()._valueField() ), this.formatter );
			}
			else if ( id == "label" )
			{
				if ( this._slice()._detailKey() != null )
				{
					return new FormattedValue( this._slice()._detailKey(), this.formatter );
				}
				
			}
			else if ( id == "aggregate" )
			{
				if ( this.lineValue != null )
				{
					var ret = ( AggregateValue ) lineValue;
					if ( this.IsDateTimeAxis( ChartHost._getCartesianGroupView()._getCartesianPlotView(), this._cartesianReferenceLineOverlayView()._referenceLineOverlayDefinition()._getReferenceLineOverlayOption().axis ) )
					{
						ret = new ScriptDate( this.lineValue, null );
					}
					
					return new FormattedValue( ret, this.formatter );
				}
				
			}
			
			return null;
		}
		/// <summary>
		/// "_slice" resolves to this element. A long enough name that starts with "Fields" has the
		/// rest of the name, after the prefix length, read through `PropertyAccessor` against this
		/// element. Every other name gives null.
		/// </summary>
		public object getIdentifierValue( string name )
		{
			if ( name == "_slice" )
			{
				return this;
			}
			else if ( name.Length > ChartDataLoader.GetIntValue( 26 ) && StringExtensions.substring( name, 0, ChartDataLoader.GetDoubleValue( 57 ) ) == "Fields" )
			{
				var token = new PropertyAccessor( StringExtensions.substring( name, ChartDataLoader.GetDoubleValue( 57 ) ) );
				return token._getValue( this );
			}
			
			return null;
		}
		
		/// <summary>
		/// For each group, the X axis checks the x encoding and the Y axis checks the y value
		/// definition; any other axis type checks nothing. Each of the three encoding interfaces is
		/// then tried, and true is returned on the first field whose type equals the loader value.
		/// </summary>
		private bool IsDateTimeAxis( ICartesianPlotView cartesianPlotView, GrapeCity.DataVisualization.Options.AxisType axis )
		{
			foreach ( ICartesianGroupDataModel grp in cartesianPlotView._getCartesianPlotDataModel()._groups() )
			{
				EncodingDefinition d = null;
				if ( axis == GrapeCity.DataVisualization.Options.AxisType.X )
				{
					d = grp._xEncodingDefinition();
				}
				else if ( axis == GrapeCity.DataVisualization.Options.AxisType.Y )
				{
					d = grp._yValueDefinition();
				}
				
				if ( d != null )
				{
					IXFieldEncoding srxdef = ( d is IXFieldEncoding ) ? ( IXFieldEncoding ) d : null;
					if ( srxdef != null && srxdef._getXDataFieldDefinition() != null && ( int ) srxdef._getXDataFieldDefinition()._dataField._type() == ChartDataLoader.GetIntValue( 27 ) )
					{
						return true;
					}
					
					IAggregatedValueEncoding sxdef = ( d is IAggregatedValueEncoding ) ? ( IAggregatedValueEncoding ) d : null;
					if ( sxdef != null && sxdef._getDataFieldDefinition() != null && ( int ) sxdef._getDataFieldDefinition()._dataField._type() == ChartDataLoader.GetIntValue( 27 ) )
					{
						return true;
					}
					
					IXDataFieldEncoding rsxdef = ( d is IXDataFieldEncoding ) ? ( IXDataFieldEncoding ) d : null;
					if ( rsxdef != null && rsxdef._getDataFieldDefinition() != null && ( int ) rsxdef._getDataFieldDefinition()._dataField._type() == ChartDataLoader.GetIntValue( 27 ) )
					{
						return true;
					}
					
				}
				
			}
			return false;
		}
	}
	
}
