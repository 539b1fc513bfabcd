/*
 * Orders nulls before any non-null value and compares the rest by their ToString text, using the
 * current culture.
 */
using System.Collections;

namespace GrapeCity.ActiveReports.Export.Pdf.Internal
{
    internal class NullFirstStringComparer : IComparer
    {
        public int Compare(object x, object y)
        {
            if (x == null && y == null) return 0;
            if (x == null) return -1;
            if (y == null) return 1;
            return x.ToString().CompareTo(y.ToString());
        }
    }
}
