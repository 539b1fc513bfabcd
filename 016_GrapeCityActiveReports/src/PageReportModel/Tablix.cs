namespace GrapeCity.ActiveReports.PageReportModel
{
    /// <summary>
    /// A tablix: body rows over a row hierarchy; rows under a member with a group repeat per data row.
    /// </summary>
    public class Tablix : DataRegion
    {
        public TablixBody TablixBody { get; set; } = new TablixBody();

        public TablixHierarchy TablixRowHierarchy { get; set; } = new TablixHierarchy();
    }
}
