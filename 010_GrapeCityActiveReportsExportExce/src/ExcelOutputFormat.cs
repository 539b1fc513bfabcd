namespace GrapeCity.ActiveReports.Export.Excel
{
    /// <summary>
    /// The file an Excel export writes.
    /// </summary>
    public enum ExcelOutputFormat
    {
        /// <summary>Excel 97-2003 binary workbook.</summary>
        Xls,
        /// <summary>Office Open XML workbook, ISO 29500 transitional.</summary>
        TransitionalXlsx,
        /// <summary>Office Open XML workbook, ISO 29500 strict.</summary>
        StrictXlsx
    }
}
