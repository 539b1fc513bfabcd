/*
 * Reads one named property as an AggregateValue through the PropertyPath base. The name is treated
 * as a single whole segment, and an unresolvable property yields null.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    using System.Collections.Generic;

    internal class ConstantValueAccessor : PropertyPath<AggregateValue>
    {
        public ConstantValueAccessor(string name)
          : base(name)
        {
        }

        /// <summary>
        /// A null token gives an empty segment list; any other token, dots included, stays one
        /// segment.
        /// </summary>
        protected override List<string> SplitPath(string token)
        {
            return token != null ? new List<string>()
      {
        token
      } : new List<string>();
        }

        protected override AggregateValue ConvertResult(object o)
        {
            return DataValueConverter.FromObject(o);
        }

        protected override object GetFallbackValue(object o, string p)
        {
            return (object)null;
        }
    }
}
