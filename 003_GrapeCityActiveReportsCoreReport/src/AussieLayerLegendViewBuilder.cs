/*
 * Supplies the legend pieces for cartesian charts: a plugin that acts as its own legend layer
 * definition, a view builder that creates itemized cartesian legend views, and two legend symbol
 * kinds. The plugin's builder methods hand out the shared instance and a fresh
 * CartesianLegendViewBuilder, which in turn creates CartesianItemizedLegendView objects. Both
 * symbol kinds merge the related series style into their own data point style when the symbol
 * changes, unless the legend is of one particular type. Both also look up the related point views'
 * color on first request and cache it. TextLegendSymbol measures and draws a text glyph whose font
 * size grows with a scale value.
 */
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	/// <summary>
	/// Overrides only view creation, so every legend it builds is a CartesianItemizedLegendView
	/// over the given plot view and legend.
	/// </summary>
	internal class CartesianLegendViewBuilder : LegendViewBase3
	{
		protected override ILegendView CreateLegendView(IPlotView2 plotView, IItemizedLegend legend)
		{
			return new CartesianItemizedLegendView(plotView, legend);
		}
	}

	internal class LineLegendSymbolBase : LegendSymbol, ISameColorLegendSymbol, ILegendSymbol
	{
		#region Fields

		/// <summary>
		/// Cache for _sameColor; stays null until the first lookup returns a color and is never
		/// cleared here.
		/// </summary>
		private IColor _color;

		#endregion

		public LineLegendSymbolBase(ILegendSymbolStyleBuilder2 styleBuilder = null)
			: base(CartesianLegendSymbolColorBuilder._cartesianLegendSymbolColorBuilder(), styleBuilder)
		{
		}

		protected override void OnSymbolChanged()
		{
			// Skips the merge when the legend is of the type read from
			// ChartDataLoader.GetIntValue(1); otherwise the related series view style, if found,
			// is merged with this symbol's data point style option.
			if (!LegendTypeChecker._isType(_legendItemView().Data._legend, (LegendType)ChartDataLoader.GetIntValue(1)))
			{
				var styleOption = LegendTypeChecker._getRelativedSeriesViewStyle(this);
				if (styleOption != null)
				{
					StyleOptionMerger._mergeDataPointStyleOption(_getDataPointStyleOption(), styleOption);
				}
			}
		}

		#region Methods

		/// <summary>
		/// Lazy lookup: a null result is not cached, so the lookup runs again on the next call
		/// until it yields a color.
		/// </summary>
		public IColor _sameColor()
		{
			if (_color == null)
			{
				_color = LegendTypeChecker._getRelatedPointViewsColor(this);
			}

			return _color;
		}

		#endregion
	}

	internal class TextLegendSymbol : LegendSymbol, ISameColorLegendSymbol, ILegendSymbol
	{
		#region Fields

		/// <summary>
		/// Fixed at construction; _showSymbol returns it instead of deciding from data.
		/// </summary>
		private readonly bool _isSymbolShown;

		private IColor _color;

		public const double __baseFontSize = 14;

		#endregion

		public TextLegendSymbol(bool showSymbol)
			: base(CartesianLegendSymbolColorBuilder._cartesianLegendSymbolColorBuilder(), TextLegendSymbolStyleBuilder._textLegendSymbolStyleBuilder())
		{
			_isSymbolShown = showSymbol;
		}

		#region Methods

		public override bool _showSymbol()
		{
			return _isSymbolShown;
		}

		protected override void OnSymbolChanged()
		{
			if (!LegendTypeChecker._isType(_legendItemView().Data._legend, (LegendType)ChartDataLoader.GetIntValue(1)))
			{
				var styleOption = LegendTypeChecker._getRelativedSeriesViewStyle(this);
				if (styleOption != null)
				{
					StyleOptionMerger._mergeDataPointStyleOption(_getDataPointStyleOption(), styleOption);
				}
			}
		}

		public IColor _sameColor()
		{
			if (_color == null)
			{
				_color = LegendTypeChecker._getRelatedPointViewsColor(this);
			}

			return _color;
		}

		/// <summary>
		/// Starts from a default size read from ChartDataLoader, replaces it with the parsed
		/// fontSize when one is given, then adds scale times another loaded factor. For example,
		/// fontSize "12" with scale 0 yields the string form of 12.
		/// </summary>
		private string GetScaledFontSize(double scale, string fontSize)
		{
			double size = ChartDataLoader.GetDoubleValue(41);
			if (fontSize != null)
			{
				size = DoubleHelper.parseFloat(fontSize);
			}

			return ValueFormatter2.toString(size + scale * ChartDataLoader.GetDoubleValue(16));
		}

		/// <summary>
		/// Applies the symbol's own text style and then the related point views' text style, so the
		/// latter is applied last. The measured height of one line of sample text becomes the
		/// height; the width is the larger of that height times a loaded factor and a loaded
		/// minimum.
		/// </summary>
		public override ISize _measureSymbolSize(IRenderSurface renderSurface, double scale)
		{
			// Bracketing with beginTransform and restoreTransform keeps the font size change from
			// leaking to later drawing on the surface.
			renderSurface.beginTransform();
			var style = StyleBuilder._buildStyle(null, null, null, null, null, null, null);
			ChartOptionConverter._applyTextStyleOption(style, _getTextStyle());
			ChartOptionConverter._applyTextStyleOption(style, LegendTypeChecker._getRelatedPointViewsTextStyle(this));
			renderSurface.fontSize = GetScaledFontSize(scale, style.fontSize);
			double height = renderSurface.measureSingleLineString(TextResources.DecodeText("", 59309)).height;
			renderSurface.restoreTransform();
			return new RegionSize(MathHelper.larger(height * ChartDataLoader.GetDoubleValue(42), ChartDataLoader.GetDoubleValue(43)), height);
		}

		public override void render(IRenderSurface renderSurface, IRectangle bounds, IRenderState state)
		{
			// A symbol size selects the text path, which draws the text inside bounds with a font
			// scaled by that size. Without one, a shape symbol is drawn instead.
			if (symbolSize.HasValue)
			{
				renderSurface.beginTransform();
				var textStyle = (symbolStyleBuilder as ILegendSymbolStyleBuilder)._buildLegendSymbolTextStyle(this, state);
				StyleBuilder._applyAllStyle(renderSurface, textStyle);
				if (symbolSize.HasValue)
				{
					renderSurface.fontSize = GetScaledFontSize(symbolSize.Value, textStyle.fontSize);
				}
				renderSurface.drawMultiLineString(TextResources.DecodeText("", 58056), bounds, (TextOverflow)ChartDataLoader.GetIntValue(0), (HAlign)ChartDataLoader.GetIntValue(1), null, null, null);
				renderSurface.restoreTransform();
				return;
			}

			// The style is built using the data's own symbol's show flag. If
			// CreateSymbolDefinition returns null, nothing is drawn.
			var data = _legendItemView().Data;
			var style = symbolStyleBuilder._buildLegendSymbolStyle(this, state, data._getSymbol()._showSymbol());
			var symbolDefinition = CreateSymbolDefinition();
			if (symbolDefinition != null)
			{
				var symbolBounds = ComputeSymbolBounds(bounds);
				symbolDefinition.createSymbol(symbolBounds, style, null, null).render(renderSurface, state);
			}
		}

		#endregion
	}

	internal class CartesianLegendPlugin : DefaultLegendLayerDefinition, ILegendLayerDefinitionBuilderHost, IInterfaceQuery, ILegendLayerDefinition, IPlugin
	{
		/// <summary>
		/// Shared instance; _buildLegendLayerDefinition returns the object it is called on,
		/// whatever config is passed.
		/// </summary>
		public static readonly CartesianLegendPlugin _defaultPlugin = new CartesianLegendPlugin();

		private string _name;

		private string _type;

		private double _priority;

		/// <summary>
		/// Name, type and priority come from resources and loaded values and can only be set here,
		/// since the setters are private.
		/// </summary>
		public CartesianLegendPlugin()
		{
			Name = TextResources.DecodeText("", 61468);
			Type = TextResources.DecodeText("", 57824);
			priority = ChartDataLoader.GetDoubleValue(0);
		}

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

		/// <summary>
		/// Answers with itself for either of two resource-named interfaces and null for any other
		/// name.
		/// </summary>
		public IInterfaceQuery queryInterface(string interfaceName)
		{
			if (interfaceName == TextResources.DecodeText("", 58322) || interfaceName == TextResources.DecodeText("", 61997))
			{
				return this;
			}

			return null;
		}

		public ILegendLayerDefinition _buildLegendLayerDefinition(IPluginConfig config)
		{
			return this;
		}

		/// <summary>
		/// Creates a new builder on every call.
		/// </summary>
		public override ILegendViewBuilder _getLegendViewBuilder()
		{
			return new CartesianLegendViewBuilder();
		}
	}
}
