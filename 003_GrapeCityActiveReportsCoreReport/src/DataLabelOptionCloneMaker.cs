/*
 * Produces and fills copies of data-label options. _cloneOf builds a fresh AnnotationOptionBase
 * and hands it to _copyToInternal. Copy writes into an existing target: it goes through
 * _copyToInternal when the target exposes ILabelProperties setters, and uses plain property
 * assignment otherwise. Nested format, style and text-style objects pass through their own clone
 * makers rather than being assigned from the source directly.
 */
using GrapeCity.DataVisualization.Options;
using GrapeCity.DataVisualization;
using GrapeCity.ActiveReports.Chart;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class DataLabelOptionCloneMaker : ICloneFactory<ILabelBase>
	{
		public ILabelBase _cloneOf(ILabelBase source)
		{
			// The strict-mode flag is carried over only when the source implements
			// IStrictModeOption; any other source gives the clone a null flag.
			var strictMode = source is IStrictModeOption ? ((IStrictModeOption)(source))._strictMode : default(bool?);
			var json = default(System.Text.Json.JsonElement?);
			var clone = new AnnotationOptionBase(json, strictMode);
			// Runs before _copyToInternal, so the copied properties are written after the
			// underlying option is already in place.
			clone._setOption(source.option());
			_copyToInternal(source, clone);
			return clone;
		}

		public void Copy(ILabelBase source, ILabelBase target)
		{

			// A null on either side makes the call a silent no-op rather than an exception.
			if (source == null || target == null)
			{
				return;
			}
			// Targets with setter methods take the internal path, and the return right after it
			// keeps the direct assignments below from running as well.
			if (target is ILabelProperties)
			{
				_copyToInternal(source, (ILabelProperties)(target));
				return;
			}
			target.scope = source.scope;
			target.template = source.template;
			target.format = source.format == null ? null : FormatOptionCloner._formatOptionCloneMarker._cloneOf(source.format);
			target.overlappingLabels = source.overlappingLabels;
			target.style = source.style == null ? null : StyleOptionCloner._styleOptionCloneMaker._cloneOf(source.style);
			target.textStyle = source.textStyle == null ? null : TextStyleOptionCloner._textStyleOptionCloneMarker._cloneOf(source.textStyle);
		}

		public void _copyToInternal(ILabelBase source, ILabelProperties target)
		{

			if (source == null || target == null)
			{
				return;
			}
			target._setScope(source.scope);
			target._setTemplate(source.template);
			target._setFormat(source.format == null ? null : FormatOptionCloner._formatOptionCloneMarker._cloneOf(source.format));
			target._setOverlappingLabels(source.overlappingLabels);
			target._setStyle(source.style == null ? null : StyleOptionCloner._styleOptionCloneMaker._cloneOf(source.style));
			target._setTextStyle(source.textStyle == null ? null : TextStyleOptionCloner._textStyleOptionCloneMarker._cloneOf(source.textStyle));
		}
		public DataLabelOptionCloneMaker()
		{
		}
		public static readonly DataLabelOptionCloneMaker _dataLabelOptionCloneMaker = new DataLabelOptionCloneMaker();
	}
}
