/*
 * Copies a data-label option into a new DataLabelOption2. The strict-mode flag, when the source
 * has one, goes to the constructor, and the option data is set next. _copyToInternal then copies
 * the shared label fields through DataLabelOptionCloneMaker and adds the positioning fields and
 * the connecting-line style.
 */
using System.Text.Json;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class PlotConfigTextOptionCloner : ICloneFactory<ILabelBase>
    {
        public ILabelBase _cloneOf(ILabelBase a)
        {
            bool? strictScope = ((((a is IStrictModeOption))
                    ? (bool?)((IStrictModeOption)a)._strictMode
                    : default(bool?)));
            JsonElement? option = default(JsonElement?);
            DataLabelOption2 result = new DataLabelOption2(option, strictScope);
            result._setOption(a.option());
            // The argument must really be a DataLabelOptions2; any other ILabelBase makes this
            // cast throw InvalidCastException.
            _copyToInternal((DataLabelOptions2)a, result);
            return result;
        }
        public void _copyToInternal(DataLabelOptions2 a, ILabelPositionProperties b)
        {
            DataLabelOptionCloneMaker._dataLabelOptionCloneMaker._copyToInternal(a, b);
            b._setMaxWidth(a.maxWidth);
            b._setPlacement(a.placement);
            b._setAngle(a.angle);
            b._setLinePosition(a.linePosition);
            b._setOffset(a.offset);
            b._setPosition(a.position);
            // A null connecting-line style stays null; otherwise the target gets what
            // StyleOptionCloner returns for it, not the source's reference.
            b._setConnectingLine(a.connectingLineStyle == null ? null : StyleOptionCloner._styleOptionCloneMaker._cloneOf(a.connectingLineStyle));
        }
        public static readonly PlotConfigTextOptionCloner _plotConfigTextOptionCloneMarker = new PlotConfigTextOptionCloner();
    }
}
