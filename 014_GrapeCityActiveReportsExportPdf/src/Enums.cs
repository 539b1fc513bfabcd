/*
 * Groups four print and display option enums as nested types of one container class, each with
 * explicit underlying values and the same designer type converter.
 */
using System.ComponentModel;
using GrapeCity.ActiveReports.Export.Pdf.Internal;

namespace GrapeCity.ActiveReports.Export.Pdf
{
    public class Enums
    {
        [TypeConverter(typeof(SortableEnumConverter))]
        public enum NumberOfCopies
        {
            /// <summary>
            /// Default stands for one copy, so in this enum the numeric value is always the copy
            /// count.
            /// </summary>
            Default = 1,
            Two = 2,
            Three = 3,
            Four = 4,
            Five = 5
        }

        [TypeConverter(typeof(SortableEnumConverter))]
        public enum DuplexMode
        {
            Simplex = 0,
            DuplexFlipLongEdge = 1,
            DuplexFlipShortEdge = 2
        }

        [TypeConverter(typeof(SortableEnumConverter))]
        public enum PageScaling
        {
            Default = 0,
            None = 1
        }

        [TypeConverter(typeof(SortableEnumConverter))]
        public enum ImageInterpolation
        {
            None = 0,
            Auto = 1
        }
    }
}
