namespace GrapeCity.ActiveReports.Export.Excel.Page
{
    /// <summary>
    /// The file format of the rendered workbook.
    /// </summary>
    public enum FileFormat
    {
        /// <summary>Office Open XML workbook (.xlsx).</summary>
        Xlsx = 0,
        /// <summary>Excel 97-2003 binary workbook (.xls).</summary>
        Biff8 = 1
    }
}
