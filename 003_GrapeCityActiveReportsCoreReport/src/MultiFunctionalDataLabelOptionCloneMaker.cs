/*
 * Copies multi-functional data label options into a new DataLabelOption, used through the shared
 * static instance. _cloneOf carries over the source's strict mode, runs the general data label
 * copier, then copies the multi-functional fields, and finally sets the source's raw option on the
 * clone.
 */
using System;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class MultiFunctionalDataLabelOptionCloneMaker : ICloneFactory<ILabelBase>
    {
        public static readonly MultiFunctionalDataLabelOptionCloneMaker _multiFunctionalDataLabelOptionCloneMarker = new MultiFunctionalDataLabelOptionCloneMaker();

        public ILabelBase _cloneOf(ILabelBase source)
        {
            bool? strictMode = (!(source is IStrictModeOption)) ? ((bool?)null) : ((IStrictModeOption)source)._strictMode;
            DataLabelOption clone = default(DataLabelOption);
            System.Nullable<System.Text.Json.JsonElement> emptyOption = default(System.Nullable<System.Text.Json.JsonElement>);
            clone = new DataLabelOption(emptyOption, strictMode);
            // The cast throws InvalidCastException when source is not an
            // IMultiFunctionalDataLabelOption, so only such options may be passed in.
            CopyProperties((IMultiFunctionalDataLabelOption)source, clone);
            clone._setOption(source.option());
            return clone;
        }

        private void CopyProperties(IMultiFunctionalDataLabelOption source, IMultiFunctionalDataLabelOption target)
        {
            DataLabelOptionCloneMaker._dataLabelOptionCloneMaker.Copy(source, target);
            target.position = source.position;
            target.angle = source.angle;
            target.placement = source.placement;
            target.offset = source.offset;
            target.relativeAngle = source.relativeAngle;
            target.shape = source.shape;
            // The connecting line style goes through the style cloner instead of being assigned
            // directly, and a null style stays null.
            target.connectingLineStyle = source.connectingLineStyle == null ? null : StyleOptionCloner._styleOptionCloneMaker._cloneOf(source.connectingLineStyle);
        }
    }
}
