/*
 * Copies marker and data-point style settings: fill, stroke, background, border radius and the
 * separate symbol properties. _cloneOf creates a new SeriesStyle, seeds it with the source's
 * underlying option and strict-mode flag, then fills it through _copyToInternal. Copy writes into
 * an existing style, using the IMarkerProperties setters when the target offers them and plain
 * property assignment otherwise. In both paths, colour, stroke-width and border-radius objects
 * pass through their own clone makers. Opacities, sizes, shapes and dash patterns are assigned as
 * they are.
 */
using GrapeCity.DataVisualization.Options;
using GrapeCity.DataVisualization;
using GrapeCity.ActiveReports.Chart;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class DataPointStyleOptionCloneMaker : ICloneFactory<IMarkerStyle>
	{
		public IMarkerStyle _cloneOf(IMarkerStyle source)
		{
			// As with labels, a source that is not an IStrictModeOption gives the clone a null
			// strict-mode flag.
			var strictMode = source is IStrictModeOption ? ((IStrictModeOption)(source))._strictMode : default(bool?);
			var json = default(System.Text.Json.JsonElement?);
			var clone = new SeriesStyle(json, strictMode);
			clone._setOption(source.option());
			_copyToInternal(source, clone);
			return clone;
		}

		public void Copy(IMarkerStyle source, IMarkerStyle target)
		{

			if (source == null || target == null)
			{
				return;
			}
			// Targets with IMarkerProperties are filled through their setter methods. Only other
			// targets take the direct assignments below, and the return means no property is
			// written twice.
			if (target is IMarkerProperties)
			{
				_copyToInternal(source, (IMarkerProperties)(target));
				return;
			}
			// Opacity values are assigned straight across, with no clone maker involved.
			target.fillOpacity = source.fillOpacity;
			target.strokeOpacity = source.strokeOpacity;
			// Each nullable reference is tested first, so a null Fill, stroke or symbol colour
			// stays null on the target instead of reaching ColorOptionCloner.
			target.Fill = source.Fill == null ? null : ColorOptionCloner._colorOptionCloneMarker._cloneOf(source.Fill);
			target.backgroundColor = source.backgroundColor == null ? null : ColorOptionCloner._colorOptionCloneMarker._cloneOf(source.backgroundColor);
			target.stroke = source.stroke == null ? null : ColorOptionCloner._colorOptionCloneMarker._cloneOf(source.stroke);
			target.strokeWidth = source.strokeWidth == null ? null : StrokeWidthOptionCloner._strokeWidthOptionCloneMarker._cloneOf(source.strokeWidth);
			target.symbolOpacity = source.symbolOpacity;
			target.symbolStrokeOpacity = source.symbolStrokeOpacity;
			target.symbolShape = source.symbolShape;
			target.strokeDasharray = source.strokeDasharray;
			target.symbolFill = source.symbolFill == null ? null : ColorOptionCloner._colorOptionCloneMarker._cloneOf(source.symbolFill);
			target.symbolStroke = source.symbolStroke == null ? null : ColorOptionCloner._colorOptionCloneMarker._cloneOf(source.symbolStroke);
			target.symbolStrokeWidth = source.symbolStrokeWidth;
			target.symbolStrokeDasharray = source.symbolStrokeDasharray;
			target.symbolSize = source.symbolSize;
			target.borderRadius = source.borderRadius == null ? null : BorderRadiusCloner._borderRadiusOptionCloneMaker._cloneOf(source.borderRadius);
		}

		public void _copyToInternal(IMarkerStyle source, IMarkerProperties target)
		{

			// Shared by _cloneOf and Copy; a null on either side returns without writing anything.
			if (source == null || target == null)
			{
				return;
			}
			target._setFillOpacity(source.fillOpacity);
			target._setStrokeOpacity(source.strokeOpacity);
			target._setFill(source.Fill == null ? null : ColorOptionCloner._colorOptionCloneMarker._cloneOf(source.Fill));
			target._setBackgroundColor(source.backgroundColor == null ? null : ColorOptionCloner._colorOptionCloneMarker._cloneOf(source.backgroundColor));
			target._setStroke(source.stroke == null ? null : ColorOptionCloner._colorOptionCloneMarker._cloneOf(source.stroke));
			target._setStrokeWidth(source.strokeWidth == null ? null : StrokeWidthOptionCloner._strokeWidthOptionCloneMarker._cloneOf(source.strokeWidth));
			target._setSymbolOpacity(source.symbolOpacity);
			target._setSymbolStrokeOpacity(source.symbolStrokeOpacity);
			target._setStrokeDasharray(source.strokeDasharray);
			target._setSymbolShape(source.symbolShape);
			target._setSymbolFill(source.symbolFill == null ? null : ColorOptionCloner._colorOptionCloneMarker._cloneOf(source.symbolFill));
			target._setSymbolStroke(source.symbolStroke == null ? null : ColorOptionCloner._colorOptionCloneMarker._cloneOf(source.symbolStroke));
			target._setSymbolSize(source.symbolSize);
			target._setSymbolStrokeDasharray(source.symbolStrokeDasharray);
			target._setSymbolStrokeWidth(source.symbolStrokeWidth);
			target._setBorderRadius(source.borderRadius == null ? null : BorderRadiusCloner._borderRadiusOptionCloneMaker._cloneOf(source.borderRadius));
		}
		public DataPointStyleOptionCloneMaker()
		{
		}
		public static readonly DataPointStyleOptionCloneMaker _dataPointStyleOptionCloneMaker = new DataPointStyleOptionCloneMaker();
	}
}
