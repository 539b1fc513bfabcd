/*
 * Corner radii in percent: "%" as unit symbol, and 10 as the fallback Default value.
 */
using System.ComponentModel;

namespace GrapeCity.ActiveReports.Internal
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    internal sealed class PercentLengthConverter : CornerRadiusConverterBase
	{
		protected override string GetUnitSymbol()
		{
			return "%";
		}

        protected override float GetDefaultValue()
        {
            return 10f;
        }
    }
}
