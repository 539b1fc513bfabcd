/*
 * Reuses all of DateAxisScale's range and date tick logic and also acts as its own scale policy
 * provider. The shared static instance is available as _timeAxisScalePolicy.
 */
using GrapeCity.ActiveReports.Core.Data.ExpressionInfo.Internal.Resolvers;
using GrapeCity.ActiveReports.Core.Data.ExpressionInfo.Resolvers;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class TimeAxisScale : DateAxisScale, IAxisScalePolicyProvider, IInterfaceQuery
    {
        public static readonly TimeAxisScale _timeAxisScalePolicy = new TimeAxisScale();

        /// <summary>
        /// Returns this only when valueScaleType, cast to int, equals
        /// ChartDataLoader.GetIntValue(14); any other type gives null, and policyOption is not
        /// read.
        /// </summary>
        public IAxisScale buildAxisScalePolicy(IAxisOptionModel policyOption, ValueScaleType valueScaleType)
        {
            if ((int)valueScaleType == ChartDataLoader.GetIntValue(14))
            {
                return this;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Answers the identifier TextResources decodes for key 58630 and passes any other iid to
        /// DateAxisScale.queryInterface.
        /// </summary>
        public override IInterfaceQuery queryInterface(string iid)
        {
            if (iid == TextResources.DecodeText("", 58630))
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
