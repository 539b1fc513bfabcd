namespace GrapeCity.ActiveReports.Export.Excel
{
    /// <summary>
    /// Tells why a sheet name was refused.
    /// </summary>
    public enum ErrorCodes
    {
        /// <summary>The name holds one of : \ / ? * [ ].</summary>
        ForbiddenSheetNameCharacters,
        /// <summary>The name is longer than 31 characters.</summary>
        LongSheetName,
        /// <summary>The name is empty.</summary>
        Empty,
        /// <summary>The name starts with an apostrophe.</summary>
        SheetNameStartsWithQuote
    }
}
