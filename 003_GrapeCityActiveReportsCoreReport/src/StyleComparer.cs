/*
 * Decides value equality of two IStyle2 instances across all seventeen fill, stroke and text
 * properties, through a shared static instance. Two nulls are equal, and a null against a non-null
 * is not. The same reference is equal without further checks; otherwise every property must match.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class StyleComparer : IValueEquality<IStyle2>
    {
        /// <summary>
        /// The comparer holds no fields, so this single instance can serve every caller.
        /// </summary>
        static public readonly StyleComparer _styleEqualityComparer = new StyleComparer();

        public bool _equalsWith(IStyle2 a, IStyle2 b)
        {
            if (a == null && b == null)
                return true;

            if (a == null || b == null)
                return false;

            if (object.ReferenceEquals(a, b))
                return true;

            // Every nested if must pass to return true, and the first mismatch falls through to
            // false. Fill and stroke are compared with ColorComparer, while textFill uses ==
            // instead. Nullable properties count two unset values as equal and an unset value
            // against a set one as different.
            if (a.fillOpacity == b.fillOpacity)
                if (ColorComparer._colorEqualityComparer._equalsWith(a.Fill, b.Fill))
                    if (a.strokeOpacity == b.strokeOpacity)
                        if (ColorComparer._colorEqualityComparer._equalsWith(a.stroke, b.stroke))
                            if (a.strokeWidth == b.strokeWidth)
                                if (a.strokeDasharray == b.strokeDasharray)
                                    if (a.scalingStroke == b.scalingStroke)
                                        if (a.fontFamily == b.fontFamily)
                                            if (a.fontSize == b.fontSize)
                                                if (a.fontWeight == b.fontWeight)
                                                    if (a.fontStyle == b.fontStyle)
                                                        if (a.textOpacity == b.textOpacity)
                                                            if (a.textFill == b.textFill)
                                                                if (a.textOverline == b.textOverline)
                                                                    if (a.textLineThrough == b.textLineThrough)
                                                                        if (a.textUnderline == b.textUnderline)
                                                                            if (a.textWritingMode == b.textWritingMode)
                                                                                return true;


            return false;
        }
    }
}
