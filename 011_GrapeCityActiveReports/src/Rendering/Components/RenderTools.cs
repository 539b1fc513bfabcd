using GrapeCity.ActiveReports.PageReportModel;
using DataElementOutput = GrapeCity.ActiveReports.Extensibility.Rendering.Components.DataElementOutput;

namespace GrapeCity.ActiveReports.Rendering.Components
{
    /// <summary>
    /// Turns template settings into their rendered form.
    /// </summary>
    internal static class RenderTools
    {
        /// <summary>The template's data element output of an item; Auto outputs it.</summary>
        public static DataElementOutput ConvertRdlDataElementOutput(PageReportModel.DataElementOutput value, ReportItem item)
        {
            switch (value)
            {
                case PageReportModel.DataElementOutput.NoOutput:
                    return DataElementOutput.NoOutput;
                case PageReportModel.DataElementOutput.ContentsOnly:
                    return DataElementOutput.ContentsOnly;
                default:
                    return DataElementOutput.Output;
            }
        }
    }
}
