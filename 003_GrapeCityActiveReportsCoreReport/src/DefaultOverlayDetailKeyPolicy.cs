/*
 * This is the fallback detail-key policy. It acts both as a provider and as the policy it
 * provides, returning itself, and it is shared through one static instance. A data point matches
 * when its key equals any configured detail key under the chart option converter's data
 * comparison.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class DefaultOverlayDetailKeyPolicy : IDetailKeyPolicyProvider, IInterfaceQuery, IDetailKeyPolicy
    {
        public IDetailKeyPolicy _buildOverlayDetailKeyPolicy()
        {
            return this;
        }

        /// <summary>
        /// A null key list or a null point key means no match. An empty list also gives false
        /// because the loop finds nothing.
        /// </summary>
        public bool _containsDetailKey(List<AggregateValue> detailKeys, IPointKeyProvider itemDetailKey)
        {
            if (detailKeys == null)
            {
                return false;
            }
            if (itemDetailKey == null)
            {
                return false;
            }
            foreach (var detailKey in detailKeys)
            {
                if (ChartOptionConverter._isDataEqualsConfigData(itemDetailKey._key(), detailKey))
                {
                    return true;
                }
            }
            return false;
        }

        public IInterfaceQuery queryInterface(string name)
        {
            if (name == TextResources.DecodeText("", 57416))
            {
                return this;
            }
            if (name == TextResources.DecodeText("", 63364))
            {
                return this;
            }
            return null;
        }

        public static readonly DefaultOverlayDetailKeyPolicy _overlayDetailKeyPolicyBuilder = new DefaultOverlayDetailKeyPolicy();
    }
}
