/*
 * Corner radii in points: "pt" as unit symbol, and 0 as the fallback Default value.
 */
using System.ComponentModel;

namespace GrapeCity.ActiveReports.Internal
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    internal sealed class PointLengthConverter : CornerRadiusConverterBase
	{
		protected override string GetUnitSymbol()
		{
			return "pt";
		}

        protected override float GetDefaultValue()
        {
            return 0f;
        }
    }
}
