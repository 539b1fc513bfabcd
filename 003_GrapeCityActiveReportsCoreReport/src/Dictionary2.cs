using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class Dictionary2<TKey, TValue> : Dictionary<TKey, TValue>
    {
    }
}
