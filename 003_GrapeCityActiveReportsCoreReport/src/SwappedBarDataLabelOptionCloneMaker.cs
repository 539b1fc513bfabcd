/*
 * Copies bar data label options. _cloneOf creates a fresh BarLabelOptions carrying the source's
 * strict-mode flag and raw option. The shared data label cloner then copies the common fields, and
 * _copy adds the bar-specific ones.
 */
using System.Text.Json;
using G = GrapeCity.ActiveReports.Core.M;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class SwappedBarDataLabelOptionCloneMaker : ICloneFactory<ILabelBase>
    {
        // ReSharper disable once UnusedMember.Global
        // ReSharper disable once InconsistentNaming
        public static readonly SwappedBarDataLabelOptionCloneMaker
            _belroVanSwappedBarAlignmentDataLabelOptionCloneMarker = new SwappedBarDataLabelOptionCloneMaker();

        public ILabelBase _cloneOf(ILabelBase a)
        {
            // This is null when the source does not implement IStrictModeOption.
            var d = (a as IStrictModeOption)?._strictMode;
            JsonElement? option = null;
            var c = new BarLabelOptions(option, d);
            c._setOption(a.option());
            // The cast throws InvalidCastException when the source is not an IBarDataLabel.
            _copy((IBarDataLabel)a, c);
            return c;
        }

        private void _copy(IBarDataLabel a, IBarDataLabel b)
        {
            DataLabelOptionCloneMaker._dataLabelOptionCloneMaker.Copy(a, b);
            b.vAlign = a.vAlign;
            //align:
            b.hAlign = a.hAlign;
            //cartesian coordinate offset:
            b.offset = a.offset;
            b.angle = a.angle;
            b.shape = a.shape;
            // The connecting line style is cloned through the style cloner rather than assigned;
            // null stays null.
            b.connectingLineStyle = a.connectingLineStyle == null ? null : StyleOptionCloner._styleOptionCloneMaker._cloneOf(a.connectingLineStyle);
        }
    }
}
