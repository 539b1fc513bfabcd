using System;
using System.Data;
using System.IO;
using System.Linq;

namespace ReportView
{
    /// <summary>
    /// The program's start: exports report templates one by one or merged, with the current settings.
    /// <code>
    /// ReportView export &lt;pdf|excel|print&gt; &lt;templateFolder&gt; &lt;templateName&gt; &lt;outputFile&gt;
    /// ReportView single &lt;pdf|excel|print&gt; &lt;template.rdlx&gt; &lt;outputFile&gt; &lt;dataFolder&gt;
    /// ReportView merge &lt;pdf|pdf-files|excel|excel-files|print&gt; &lt;outputPath&gt; &lt;dataFolder&gt; &lt;template.rdlx&gt;...
    /// </code>
    /// </summary>
    internal static class Program
    {
        private static string _dataFolder;

        private static int Main(string[] args)
        {
            var settings = ConfigurationService.Instance.CurrentSettings;
            if (args.Length == 5 && args[0] == "export")
                return Export(args[1], args[2], args[3], args[4], settings);
            if (args.Length == 5 && args[0] == "single")
                return Single(args[1], args[2], args[3], args[4], settings);
            if (args.Length >= 5 && args[0] == "merge")
                return Merge(args[1], args[2], args[3], args.Skip(4).ToArray(), settings);
            Console.Error.WriteLine("ReportView export <pdf|excel|print> <templateFolder> <templateName> <outputFile>");
            Console.Error.WriteLine("ReportView single <pdf|excel|print> <template.rdlx> <outputFile> <dataFolder>");
            Console.Error.WriteLine("ReportView merge <pdf|pdf-files|excel|excel-files|print> <outputPath> <dataFolder> <template.rdlx>...");
            return 2;
        }

        // The template brings its own data sources.
        private static int Export(string format, string templateFolder, string templateName, string outputFile, ReportSetting settings)
        {
            var exportFormat = format == "pdf" ? ExportService.ExportFormat.Pdf
                : format == "excel" ? ExportService.ExportFormat.Excel
                : format == "print" ? ExportService.ExportFormat.Print
                : throw new ArgumentException("Unknown format " + format);
            var report = ReportEngineService.Instance.LoadReport(templateFolder, templateName, settings);
            return ExportService.Instance.Export(exportFormat, outputFile, report, settings) ? 0 : 1;
        }

        private static int Single(string format, string template, string outputFile, string dataFolder, ReportSetting settings)
        {
            _dataFolder = dataFolder;
            var name = Path.GetFileNameWithoutExtension(template);
            var helper = new ExportHelper(name, name, GetExportData);
            helper.SetReportSetting(settings);
            switch (format)
            {
                case "pdf":
                    helper.ExportToPdf(outputFile, template);
                    return 0;
                case "excel":
                    helper.ExportToExcel(outputFile, template);
                    return 0;
                case "print":
                    helper.ExportToPrint(template, false);
                    return 0;
                default:
                    throw new ArgumentException("Unknown format " + format);
            }
        }

        // Every template is added, then reloaded in the same order, then the helper exports.
        // A merged PDF is written at outputPath; the other kinds write their files into the
        // outputPath folder, named after the report (a merged workbook after the folder).
        private static int Merge(string kind, string outputPath, string dataFolder, string[] templates, ReportSetting settings)
        {
            _dataFolder = dataFolder;
            var project = Path.GetFileName(Path.GetFullPath(outputPath).TrimEnd(Path.DirectorySeparatorChar)) + "/";
            BaseExportHelper helper;
            switch (kind)
            {
                case "pdf":
                case "pdf-files":
                    helper = new ExportPDFHelper(GetExportData);
                    break;
                case "excel":
                case "excel-files":
                    helper = new ExportExcelHelper(GetExportData, kind == "excel");
                    break;
                case "print":
                    helper = new ExportPrintHelper(GetExportData);
                    break;
                default:
                    throw new ArgumentException("Unknown kind " + kind);
            }
            helper.SetReportSetting(settings);
            foreach (var template in templates)
            {
                var name = Path.GetFileNameWithoutExtension(template);
                helper.AddFile(name, name, project, template);
            }
            foreach (var template in templates)
            {
                var name = Path.GetFileNameWithoutExtension(template);
                var exportPath = kind == "pdf" || kind == "print" ? string.Empty : Path.Combine(outputPath, name);
                helper.ReloadReport(name, name, project, template, exportPath, string.Empty);
            }
            switch (helper)
            {
                case ExportPDFHelper pdf when kind == "pdf":
                    pdf.Export(outputPath);
                    break;
                case ExportExcelHelper excel:
                    excel.Export();
                    break;
                case ExportPrintHelper print:
                    print.Export();
                    break;
            }
            return 0;
        }

        /// <summary>
        /// The host's data: fills the data set's table from &lt;dataFolder&gt;/&lt;dataSetName&gt;.xml
        /// (a DataTable written with its schema) and returns 1, or returns 0 when there is no such file.
        /// </summary>
        private static int GetExportData(DataTable dataTable, string reportName, string templateName, string dataSetName, string dataSourceName)
        {
            var file = Path.Combine(_dataFolder, dataSetName + ".xml");
            if (!File.Exists(file))
                return 0;
            dataTable.ReadXml(file);
            return 1;
        }
    }
}
