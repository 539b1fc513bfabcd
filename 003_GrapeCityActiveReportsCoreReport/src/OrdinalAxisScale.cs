/*
 * Reuses all of LinearAxisScale's range, tick and label logic and also acts as its own scale
 * policy provider. The shared static instance is available as _ordinalAxisScalePolicy.
 */
using GrapeCity.ActiveReports.Core.Data.ExpressionInfo.Internal.Resolvers;
using GrapeCity.ActiveReports.Core.Data.ExpressionInfo.Resolvers;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class OrdinalAxisScale : LinearAxisScale, IAxisScalePolicyProvider, IInterfaceQuery
    {
        public static readonly OrdinalAxisScale _ordinalAxisScalePolicy = new OrdinalAxisScale();

        /// <summary>
        /// Returns this only for ValueScaleType.Ordinal and null otherwise; policyOption is not
        /// read.
        /// </summary>
        public IAxisScale buildAxisScalePolicy(IAxisOptionModel policyOption, ValueScaleType valueScaleType)
        {
            if (valueScaleType != ValueScaleType.Ordinal)
                return null;
            return this;
        }

        /// <summary>
        /// Answers the identifier TextResources decodes for key 61823 and passes any other iid to
        /// LinearAxisScale.queryInterface.
        /// </summary>
        public override IInterfaceQuery queryInterface(string iid)
        {
            if (iid == TextResources.DecodeText("", 61823))
            {
                return this;
            }
            else
            {
                return base.queryInterface(iid);
            }
        }
    }
}
