/*
 * Exports an ActiveReports page report to an Excel file, a PDF file or a printer through one
 * shared instance. Export logs the request and routes it to one exporter per format; each exporter
 * catches its own failures, logs them and returns false, so callers get a boolean rather than an
 * exception. Excel output is rendered in memory and written to disk. It is then reopened with
 * EPPlus to widen columns, set print options and turn numeric text under numeric-looking headers
 * into formatted numbers. Post-processing failures are only logged as warnings and don't change
 * the export's result.
 */
using System;
using System.IO;
using OfficeOpenXml;

namespace ReportView
{
    /// <summary>
    /// 导出服务
    /// 负责将报表导出为各种格式：Excel、PDF、打印等
    /// </summary>
    public class ExportService
    {
        /// <summary>
        /// Lazy builds the single instance on first access to Instance, thread-safely by default,
        /// so the EPPlus license call in the constructor runs once before any workbook is opened.
        /// </summary>
        private static readonly Lazy<ExportService> _instance =
            new Lazy<ExportService>(() => new ExportService());

        public static ExportService Instance => _instance.Value;

        private ExportService()
        {
            // 设置EPPlus许可
            ExcelPackage.License.SetNonCommercialOrganization("LuBan");
        }

        /// <summary>
        /// 导出格式枚举
        /// </summary>
        public enum ExportFormat
        {
            Excel,
            Pdf,
            Print
        }

        /// <summary>
        /// 执行导出操作
        /// </summary>
        /// <param name="format">导出格式</param>
        /// <param name="filePath">文件路径</param>
        /// <param name="report">报表对象</param>
        /// <param name="settings">报表设置</param>
        /// <param name="showDialog">是否显示导出对话框</param>
        /// <returns>是否成功</returns>
        public bool Export(ExportFormat format, string filePath, GrapeCity.ActiveReports.PageReport report,
            ReportSetting settings, bool showDialog = false)
        {
            try
            {
                LoggingService.Instance.Info($"Starting export to {format}: {filePath}");

                // A value outside the three cases reaches default, throws NotSupportedException
                // and comes back as false through the catch below.
                switch (format)
                {
                    case ExportFormat.Excel:
                        return ExportToExcel(filePath, report, settings);

                    case ExportFormat.Pdf:
                        return ExportToPdf(filePath, report, settings);

                    case ExportFormat.Print:
                        return ExportToPrint(report, settings, showDialog);

                    default:
                        throw new NotSupportedException($"Export format {format} is not supported");
                }
            }
            catch (Exception ex)
            {
                LoggingService.Instance.Error($"Export failed for {format}: {filePath}", ex);
                return false;
            }
        }

        /// <summary>
        /// 导出为Excel
        /// </summary>
        private bool ExportToExcel(string filePath, GrapeCity.ActiveReports.PageReport report, ReportSetting settings)
        {
            try
            {
                // 创建页面文档
                var pageDocument = new GrapeCity.ActiveReports.Document.PageDocument(report);

                // 配置渲染设置，按数据模式决定是否分页
                var renderSettings = new GrapeCity.ActiveReports.Export.Excel.Page.ExcelRenderingExtensionSettings
                {
                    FileFormat = GrapeCity.ActiveReports.Export.Excel.Page.FileFormat.Xlsx,
                    SheetMode = GrapeCity.ActiveReports.Export.Excel.Page.SheetMode.AllPages,
                    Pagination = !settings.isDataMode
                };

                // 创建渲染器
                var renderer = new GrapeCity.ActiveReports.Export.Excel.Page.ExcelRenderingExtension();
                var provider = new GrapeCity.ActiveReports.Rendering.IO.MemoryStreamProvider();

                // 渲染文档
                pageDocument.Render(renderer, provider, renderSettings.GetSettings());

                // 创建内存流
                using (var stream = new MemoryStream())
                {
                    // The rendered workbook is buffered and then written in one call;
                    // File.WriteAllBytes replaces any existing file at that path.
                    provider.GetPrimaryStream().OpenStream().CopyTo(stream);

                    // 确保目录存在
                    var directory = Path.GetDirectoryName(filePath);
                    // Creates the target folder, including missing parent folders, before writing.
                    if (!Directory.Exists(directory))
                    {
                        Directory.CreateDirectory(directory);
                    }

                    // 保存文件
                    File.WriteAllBytes(filePath, stream.ToArray());
                }

                // 后处理Excel格式
                PostProcessExcelFile(filePath);

                // Logged as completed even when post-processing only logged a warning, since
                // PostProcessExcelFile catches its own exceptions.
                LoggingService.Instance.Info($"Excel export completed: {filePath}");
                return true;
            }
            catch (Exception ex)
            {
                LoggingService.Instance.Error("Excel export failed", ex);
                return false;
            }
        }

        /// <summary>
        /// 导出为PDF
        /// </summary>
        private bool ExportToPdf(string filePath, GrapeCity.ActiveReports.PageReport report, ReportSetting settings)
        {
            try
            {
                var pageDocument = new GrapeCity.ActiveReports.Document.PageDocument(report);
                var pdfSettings = new GrapeCity.ActiveReports.Export.Pdf.Page.Settings();
                var renderer = new GrapeCity.ActiveReports.Export.Pdf.Page.PdfRenderingExtension();
                var provider = new GrapeCity.ActiveReports.Rendering.IO.MemoryStreamProvider();

                pageDocument.Render(renderer, provider, pdfSettings);

                using (var stream = new MemoryStream())
                {
                    provider.GetPrimaryStream().OpenStream().CopyTo(stream);

                    var directory = Path.GetDirectoryName(filePath);
                    if (!Directory.Exists(directory))
                    {
                        Directory.CreateDirectory(directory);
                    }

                    File.WriteAllBytes(filePath, stream.ToArray());
                }

                LoggingService.Instance.Info($"PDF export completed: {filePath}");
                return true;
            }
            catch (Exception ex)
            {
                LoggingService.Instance.Error("PDF export failed", ex);
                return false;
            }
        }

        /// <summary>
        /// 打印导出
        /// </summary>
        private bool ExportToPrint(GrapeCity.ActiveReports.PageReport report, ReportSetting settings, bool showDialog)
        {
            try
            {
                var printDoc = new GrapeCity.ActiveReports.Document.PageDocument(report);
                var printSettings = new GrapeCity.ActiveReports.PrinterSettings
                {
                    ShowPrintDialog = showDialog
                };

                // showDialog decides whether the user sees a print dialog before the document is
                // printed.
                GrapeCity.ActiveReports.PrintExtension.Print(printDoc, printSettings);

                LoggingService.Instance.Info("Print export completed");
                return true;
            }
            catch (Exception ex)
            {
                LoggingService.Instance.Error("Print export failed", ex);
                return false;
            }
        }

        /// <summary>
        /// Excel文件后处理
        /// </summary>
        private void PostProcessExcelFile(string filePath)
        {
            try
            {
                // 使用EPPlus重新打开文件进行格式化
                using (var package = new ExcelPackage(new FileInfo(filePath)))
                {
                    foreach (var worksheet in package.Workbook.Worksheets)
                    {
                        // 调整列宽使其更宽松
                        foreach (var column in worksheet.Columns)
                        {
                            // Widens each column by one sixth: width 12 becomes 14.
                            column.Width = column.Width + column.Width / 6;
                        }

                        // 设置工作表名称
                        var sheetName = Path.GetFileNameWithoutExtension(filePath);
                        // Each sheet is renamed to the file name without extension, cut to 31
                        // characters, the Excel limit for sheet names.
                        worksheet.Name = sheetName.Length > 31 ? sheetName.Substring(0, 31) : sheetName;

                        // 设置打印设置
                        worksheet.PrinterSettings.HorizontalCentered = true;
                        // FitToWidth 1 with FitToHeight 0 scales each printout to one page wide
                        // while letting it run over as many pages tall as needed.
                        worksheet.PrinterSettings.FitToPage = true;
                        worksheet.PrinterSettings.FitToWidth = 1;
                        worksheet.PrinterSettings.FitToHeight = 0;

                        // 启用分页视图
                        worksheet.View.PageBreakView = true;

                        // 处理单元格数据
                        ProcessCellsForFormatting(worksheet);
                    }

                    // 保存修改
                    package.Save();
                }
            }
            catch (Exception ex)
            {
                LoggingService.Instance.Warning("Excel post-processing failed: " + ex.Message);
            }
        }

        /// <summary>
        /// 处理单元格格式
        /// </summary>
        private void ProcessCellsForFormatting(ExcelWorksheet worksheet)
        {
            try
            {
                foreach (var cell in worksheet.Cells)
                {
                    // Text is the displayed text, so a value that is already formatted is tested
                    // as it is shown rather than by its raw value.
                    var cellText = cell.Text?.Trim();
                    // Cells with empty text are skipped; string values without a formula are then
                    // stored trimmed, and formula cells keep their content.
                    if (string.IsNullOrEmpty(cellText)) continue;

                    // 去除前后空格
                    if (cell.Value is string && string.IsNullOrEmpty(cell.Formula)) cell.Value = cellText;

                    // 检测数值格式
                    if (double.TryParse(cellText, out var numericValue))
                    {
                        // 跳过首行
                        if (cell.Start.Row > worksheet.Dimension.Start.Row)
                        {
                            // Cells in the first used row are never converted: if the data starts
                            // at row 3, row 3 is skipped and rows 4 onward are checked against the
                            // rows above them.
                            ProcessNumericCell(worksheet, cell, numericValue);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LoggingService.Instance.Warning("Cell processing failed: " + ex.Message);
            }
        }

        /// <summary>
        /// 处理数值单元格格式化
        /// 根据列头信息判断是否需要特殊格式化
        /// </summary>
        private void ProcessNumericCell(ExcelWorksheet worksheet, ExcelRangeBase cell, double numericValue)
        {
            try
            {
                // 获取列头信息（向上查找同宽列中的单元格）
                var headerCell = cell.Offset(-1, 0);
                // Walks upward from the cell above while the column widths compare equal within
                // 0.000001, formatting the cell at the first row that looks like a numeric header
                // and stopping there, or after it has checked row 1.
                while (headerCell != null && Math.Abs(worksheet.Column(headerCell.Start.Column).Width - worksheet.Column(cell.Start.Column).Width) < 0.000001)
                {
                    if (IsHeaderIndicatingNumeric(headerCell))
                    {
                        // Passes the displayed text so that the number of decimals shown is kept
                        // in the number format.
                        ApplyNumericFormatting(cell, numericValue, cell.Text);
                        break;
                    }

                    // 到达首行时停止向上查找
                    if (headerCell.Start.Row <= 1) break;

                    headerCell = headerCell.Offset(-1, 0);
                }
            }
            catch (Exception ex)
            {
                LoggingService.Instance.Debug("Numeric cell processing failed: " + ex.Message);
            }
        }

        /// <summary>
        /// 检查标题是否指示数值列
        /// </summary>
        private bool IsHeaderIndicatingNumeric(ExcelRangeBase headerCell)
        {
            // A header counts as numeric when its trimmed text contains any of the listed
            // characters or itself parses as a number; null or empty text never does.
            var headerText = headerCell.Text?.Trim();
            if (string.IsNullOrEmpty(headerText)) return false;

            // 常见的数值列标题关键词
            return headerText.Contains("元") ||
                   headerText.Contains("金") ||
                   headerText.Contains("额") ||
                   headerText.Contains("税") ||
                   headerText.Contains("费") ||
                   headerText.Contains("量") ||
                   headerText.Contains("价") ||
                   headerText.Contains("值") ||
                   double.TryParse(headerText, out _);
        }

        /// <summary>
        /// 应用数值格式化
        /// </summary>
        private void ApplyNumericFormatting(ExcelRangeBase cell, double value, string text)
        {
            try
            {
                // 设置数值格式
                var decimalIndex = text.IndexOf('.');
                if (decimalIndex != -1)
                {
                    // Decimal places are the characters after the first dot: "12.50" has its dot
                    // at index 2, giving 5 - 2 - 1 = 2 and the format "0.00", while "300" gets
                    // "0". The parsed double then replaces the value, so the cell holds a real
                    // number.
                    var decimalDigits = text.Length - decimalIndex - 1;
                    cell.Style.Numberformat.Format = "0." + new string('0', decimalDigits);
                }
                else
                {
                    cell.Style.Numberformat.Format = "0";
                }

                // 设置数值
                cell.Value = value;
            }
            catch (Exception ex)
            {
                LoggingService.Instance.Debug("Numeric formatting failed: " + ex.Message);
            }
        }
    }
}
