/*
 * A plain data holder for a tablix data region, extending DataRegion. The body and both
 * hierarchies start non-null and empty, while TablixCorner starts null and the margin lengths
 * start at their type's default value.
 */
namespace GrapeCity.ActiveReports.PageReportModel
{
    /// <summary>
    /// A tablix: body rows over a row hierarchy; rows under a member with a group repeat per data row.
    /// </summary>
    public class Tablix : DataRegion
    {
        public TablixBody TablixBody { get; set; } = new TablixBody();

        public TablixHierarchy TablixRowHierarchy { get; set; } = new TablixHierarchy();

        public TablixHierarchy TablixColumnHierarchy { get; set; } = new TablixHierarchy();

        /// <summary>
        /// Null until set, so code reading it must check for null, unlike the body and hierarchies.
        /// </summary>
        public TablixCorner TablixCorner { get; set; }

        public bool FixedColumnHeaders { get; set; }

        public bool FixedRowHeaders { get; set; }

        public bool RepeatColumnHeaders { get; set; }

        public bool RepeatRowHeaders { get; set; }

        public int GroupsBeforeRowHeaders { get; set; }

        public TablixLayoutDirection LayoutDirection { get; set; }

        public bool OmitBorderOnPageBreak { get; set; }

        public int FrozenRows { get; set; }

        public int FrozenColumns { get; set; }

        public bool RepeatToFill { get; set; }

        public Length TopMargin { get; set; }

        public Length LeftMargin { get; set; }

        public Length RightMargin { get; set; }

        public Length BottomMargin { get; set; }
    }
}
