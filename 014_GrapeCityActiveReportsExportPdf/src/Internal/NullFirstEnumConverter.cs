/*
 * Sorts enum values like its base class, but with a comparer that puts null ahead of everything
 * else.
 */
using System;
using System.Collections;

namespace GrapeCity.ActiveReports.Export.Pdf.Internal
{
    internal class NullFirstEnumConverter : SortableEnumConverter
    {
        private NullFirstStringComparer _comparer = new NullFirstStringComparer();

        public NullFirstEnumConverter(Type type) : base(type) { }

        protected override IComparer Comparer { get { return _comparer; } }
    }
}
