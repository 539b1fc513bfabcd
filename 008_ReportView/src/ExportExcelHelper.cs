/*
 * Renders ActiveReports page reports to .xlsx and then reshapes the output with EPPlus, either as
 * one file per report or by gathering every report's worksheets into shared workbooks.
 * ReloadReport applies margins and page-number parameters, then runs and renders one report held
 * in the base class's reports map. After that it either writes and post-processes that report's
 * own file, or copies its sheets into a package in packageMap keyed by the target path. In merge
 * mode nothing reaches disk until Export runs, so Export must be called once after every
 * ReloadReport call. sheetNameMap and packageMap are the state shared between those two methods.
 */
using System;
using System.Collections.Generic;
using System.IO;
using GrapeCity.ActiveReports;
using GrapeCity.ActiveReports.Export.Excel.Page;
using GrapeCity.ActiveReports.Rendering.IO;
using OfficeOpenXml;
using AR = GrapeCity.ActiveReports;

namespace ReportView
{
    /// <summary>
    /// Excel导出助手类 - 支持单文件和合并多文件导出
    /// </summary>
    public class ExportExcelHelper : BaseExportHelper
    {
        /// <summary>
        /// 是否合并导出
        /// </summary>
        private bool isMerge = false;

        /// <summary>
        /// Sheet名称映射
        /// </summary>
        protected Dictionary<string, int> sheetNameMap;

        /// <summary>
        /// Excel包映射
        /// </summary>
        protected Dictionary<string, ExcelPackage> packageMap;

        /// <summary>
        /// merge fixes which of the two output paths every later ReloadReport takes for this
        /// object's whole life; both maps start empty.
        /// </summary>
        public ExportExcelHelper(GetExporttData callBack, bool merge) : base(callBack)
        {
            // 设置非商业许可
            ExcelPackage.License.SetNonCommercialOrganization("LuBan");
            this.isMerge = merge;
            this.sheetNameMap = new Dictionary<string, int>();
            this.packageMap = new Dictionary<string, ExcelPackage>();
        }

        /// <summary>
        /// 执行导出操作
        /// </summary>
        public void Export()
        {
            // Holds only the first save failure, so later failures are dropped but still don't
            // stop the remaining workbooks from being saved.
            Exception saveError = null;
            try
            {
                foreach (KeyValuePair<string, ExcelPackage> item in packageMap)
                {
                    // 后处理 - 调整列宽
                    foreach (var worksheet in item.Value.Workbook.Worksheets)
                    {
                        foreach (ExcelRangeColumn column in worksheet.Columns)
                        {
                            // Scales every column by 0.89644, so a width of 10 becomes 8.9644;
                            // this runs once per merged workbook, after all sheets have been
                            // copied in.
                            column.Width *= 0.89644; // 调整列宽
                        }

                        // 启用分页视图
                        worksheet.View.PageBreakView = true;
                    }

                    // Each merged workbook is written only here, so ReloadReport must have been
                    // called for every report before this runs. A failure to save one workbook
                    // does not stop the others; the first such failure is rethrown afterwards.
                    try
                    {
                        item.Value.SaveAs(new FileInfo(item.Key));
                    }
                    catch (Exception ex)
                    {
                        if (saveError == null)
                        {
                            saveError = ex;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }

            if (saveError != null)
            {
                // Capture().Throw() rethrows the stored exception with its original stack trace
                // instead of starting a new trace at this line.
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(saveError).Throw();
            }
        }

        /// <summary>
        /// 重载报表并渲染为Excel
        /// </summary>
        /// <param name="rptName">报表名称</param>
        /// <param name="rptTemplateName">模板名称</param>
        /// <param name="projectName">项目名称</param>
        /// <param name="rptPath">报表路径</param>
        /// <param name="exportPath">导出路径</param>
        /// <param name="type">类型</param>
        public override void ReloadReport(string rptName, string rptTemplateName, string projectName,
            string rptPath, string exportPath, string type)
        {
            try
            {
                exportPath = ShortenPath(exportPath);
                m_strRptName = rptName;
                m_strRptTemplateName = rptTemplateName;
                m_strProjectName = projectName;

                // 构建报表键
                var reportKey = m_strRptName + m_strProjectName;
                // Reports are keyed by the report name followed directly by the project name; an
                // absent key throws, and the outer catch then ends the call with no output.
                var report = reports[reportKey].Report;

                // 获取页面边距
                double leftMarginCm = 0, rightMarginCm = 0;
                // Template margins are read from the first report section when sections exist,
                // else from the report itself; they are used only by the side-margin fallback
                // below.
                if (report.ReportSections.Count > 0)
                {
                    var section = report.ReportSections[0];
                    leftMarginCm = section.Page.LeftMargin.ToCentimeters();
                    rightMarginCm = section.Page.RightMargin.ToCentimeters();
                }
                else
                {
                    leftMarginCm = report.LeftMargin.ToCentimeters();
                    rightMarginCm = report.RightMargin.ToCentimeters();
                }

                // 设置页边距
                double topMarginCm, bottomMarginCm, leftMarginCmFinal, rightMarginCmFinal;

                if (report.Description == "横表" && m_reportSetting.isVertical)
                {
                    topMarginCm = m_reportSetting.topMargins;
                    bottomMarginCm = m_reportSetting.bottomMargins;
                    leftMarginCmFinal = m_reportSetting.leftMargins;
                    rightMarginCmFinal = m_reportSetting.rightMargins;
                }
                else
                {
                    topMarginCm = m_reportSetting.topMargins;
                    bottomMarginCm = m_reportSetting.bottomMargins;
                    leftMarginCmFinal = m_reportSetting.leftMargins;
                    rightMarginCmFinal = m_reportSetting.rightMargins;
                }

                // 非合并导出时限制上下边距
                if (!isMerge)
                {
                    // Outside merge mode the top margin is capped at 1 cm and the bottom at 0.5
                    // cm, so settings of 2 and 1.5 become 1 and 0.5.
                    if (topMarginCm > 1)
                    {
                        topMarginCm = 1;
                    }

                    if (bottomMarginCm > 0.5)
                    {
                        bottomMarginCm = 0.5;
                    }
                }

                // 计算左右边距
                var totalMarginCm = leftMarginCm + rightMarginCm;
                // When the configured left and right margins together are under 0.01 cm, the
                // template's total side margin is split evenly: 1.2 + 0.8 gives 1.0 on each side.
                if (leftMarginCmFinal + rightMarginCmFinal < 0.01)
                {
                    leftMarginCmFinal = totalMarginCm / 2;
                    rightMarginCmFinal = totalMarginCm - leftMarginCmFinal;
                }

                // 应用页边距设置
                GrapeCity.ActiveReports.PageReportModel.Length.Unit unit =
                    GrapeCity.ActiveReports.PageReportModel.Length.Unit.Centimeter;

                // Margins go to the first section's page, or, for a report without sections, to
                // the first page of the first body item, which must convert to a FixedPage.
                if (report.ReportSections.Count > 0)
                {
                    var section0 = report.ReportSections[0];
                    section0.Page.TopMargin = new GrapeCity.ActiveReports.PageReportModel.Length(topMarginCm, unit);
                    section0.Page.LeftMargin = new GrapeCity.ActiveReports.PageReportModel.Length(leftMarginCmFinal, unit);
                    section0.Page.BottomMargin = new GrapeCity.ActiveReports.PageReportModel.Length(bottomMarginCm, unit);
                    section0.Page.RightMargin = new GrapeCity.ActiveReports.PageReportModel.Length(rightMarginCmFinal, unit);
                }
                else if (report.Body.ReportItems.Count > 0)
                {
                    var item0 = (GrapeCity.ActiveReports.PageReportModel.FixedPage)Convert.ChangeType(
                        report.Body.ReportItems[0], typeof(GrapeCity.ActiveReports.PageReportModel.FixedPage));

                    if (item0.Pages.Count > 0)
                    {
                        item0.Pages[0].TopMargin = new GrapeCity.ActiveReports.PageReportModel.Length(topMarginCm, unit);
                        item0.Pages[0].LeftMargin = new GrapeCity.ActiveReports.PageReportModel.Length(leftMarginCmFinal, unit);
                        item0.Pages[0].RightMargin = new GrapeCity.ActiveReports.PageReportModel.Length(rightMarginCmFinal, unit);
                        item0.Pages[0].BottomMargin = new GrapeCity.ActiveReports.PageReportModel.Length(bottomMarginCm, unit);
                    }
                }

                // 设置页码参数
                int paramCount = report.ReportParameters.Count;
                // With continuous numbering and at least three parameters, parameters 0 to 2
                // receive "1", the running page number and the total page count; the values are
                // appended to any defaults already present rather than replacing them.
                if (paramCount >= 3 && m_reportSetting.continousPaperNumber)
                {
                    report.ReportParameters[0].DefaultValue.Values.Add(new GrapeCity.Enterprise.Data.Expressions.ExpressionInfo("1"));
                    report.ReportParameters[1].DefaultValue.Values.Add(new GrapeCity.Enterprise.Data.Expressions.ExpressionInfo(currentPageNumber.ToString()));
                    report.ReportParameters[2].DefaultValue.Values.Add(new GrapeCity.Enterprise.Data.Expressions.ExpressionInfo(totalPageNumber.ToString()));
                }

                // Parameter 5 receives "1" whenever it exists, regardless of the numbering
                // setting.
                if (paramCount > 5)
                {
                    report.ReportParameters[5].DefaultValue.Values.Add(new GrapeCity.Enterprise.Data.Expressions.ExpressionInfo("1"));
                }

                // 运行报表
                reports[reportKey].Run();

                // 配置Excel导出设置
                var xlsRenderingExtensionSettings = new GrapeCity.ActiveReports.Export.Excel.Page.ExcelRenderingExtensionSettings();
                xlsRenderingExtensionSettings.PageSettings.PaperSize = GrapeCity.ActiveReports.Export.Excel.Page.ExcelRenderingExtensionPageSettings.PaperSizes.A4;
                xlsRenderingExtensionSettings.FileFormat = GrapeCity.ActiveReports.Export.Excel.Page.FileFormat.Xlsx;
                xlsRenderingExtensionSettings.SheetMode = GrapeCity.ActiveReports.Export.Excel.Page.SheetMode.AllPages;

                // Data mode renders without pagination; every other mode paginates the Excel
                // output.
                if (m_reportSetting.isDataMode)
                {
                    xlsRenderingExtensionSettings.Pagination = false; // 优化显示效率
                }
                else
                {
                    xlsRenderingExtensionSettings.Pagination = true;
                }

                var xlsRenderingExtension = new GrapeCity.ActiveReports.Export.Excel.Page.ExcelRenderingExtension();
                var provider = new GrapeCity.ActiveReports.Rendering.IO.MemoryStreamProvider();

                // isEmptyReport is cleared before rendering so a value left by an earlier report
                // can't carry over; the report is disposed right after rendering, so only the
                // streams held by provider are used from here on.
                isEmptyReport = false;
                reports[reportKey].Document.Render(xlsRenderingExtension, provider, xlsRenderingExtensionSettings.GetSettings());
                reports[reportKey].Dispose();

                // 过滤空白报表
                if (isEmptyReport && m_reportSetting.filterBlankReport)
                {
                    // Returning here leaves currentPageNumber unchanged, so a filtered report
                    // consumes no page numbers.
                    return;
                }

                // 处理导出的流
                var outputStream = new MemoryStream();
                // The rendered workbook is copied into a MemoryStream and rewound so the file
                // write or EPPlus reads it from the start.
                provider.GetPrimaryStream().OpenStream().CopyTo(outputStream);
                outputStream.Position = 0;
                // Advances the running page number by this report's page count; the next report's
                // parameter 1 starts from the new value.
                currentPageNumber += pageCountMap[reportKey];

                // 确保目录存在
                var dirPath = Path.GetDirectoryName(exportPath + type + ".xlsx");
                // The directory is taken from the single-file path, and merge mode reuses it for
                // its combined workbook.
                if (!Directory.Exists(dirPath))
                {
                    Directory.CreateDirectory(dirPath);
                }

                if (!isMerge)
                {
                    // 单文件导出
                    var fs = new FileStream(exportPath + type + ".xlsx", FileMode.Create);
                    // The whole buffer is written and the stream closed before EPPlus reopens the
                    // same file by path.
                    fs.Write(outputStream.ToArray(), 0, (int)outputStream.Length);
                    fs.Flush();
                    fs.Close();

                    // EPPlus后处理
                    ExcelPackage.License.SetNonCommercialOrganization("LuBan");
                    using (var package = new ExcelPackage(exportPath + type + ".xlsx"))
                    {
                        foreach (var worksheet in package.Workbook.Worksheets)
                        {
                            // 调整列宽
                            foreach (ExcelRangeColumn column in worksheet.Columns)
                            {
                                // Widens each column by one eighth: width 8 becomes 9.
                                column.Width = column.Width + column.Width / 8;
                            }

                            // 设置分页视图和纸张方向
                            worksheet.View.PageBreakView = true;
                            // EPPlus takes printer margins in inches; sheets of reports whose
                            // Description is "横表" are also switched to landscape.
                            if (report.Description == "横表")
                            {
                                worksheet.PrinterSettings.Orientation = OfficeOpenXml.eOrientation.Landscape;
                                worksheet.PrinterSettings.TopMargin = 0.3937;
                                worksheet.PrinterSettings.BottomMargin = 0;
                            }
                            else
                            {
                                worksheet.PrinterSettings.TopMargin = 0.3937;
                                worksheet.PrinterSettings.BottomMargin = 0;
                                worksheet.PrinterSettings.LeftMargin = 0.5906;
                                worksheet.PrinterSettings.RightMargin = 0.5906;
                            }
                        }
                        package.Save();
                    }
                }
                else
                {
                    // 合并导出
                    var projectNameParts = projectName.Split('/');
                    // The merged file prefix is the project name minus its last character, or,
                    // when it splits on '/' into more than two parts, the second-to-last part:
                    // "a/b/" splits into a, b and an empty string and gives "b", while "abc/"
                    // gives "abc".
                    var prefix = projectName.Substring(0, projectName.Length - 1);
                    if (projectNameParts.Length > 2)
                    {
                        prefix = projectNameParts[projectNameParts.Length - 2];
                    }

                    var xlsPath = dirPath + "\\" + prefix + type + ".xlsx";

                    // 创建或获取Excel包
                    if (!packageMap.ContainsKey(xlsPath))
                    {
                        // One ExcelPackage per target path is created on first use and kept in
                        // memory until Export saves it.
                        packageMap[xlsPath] = new ExcelPackage();
                    }

                    // The rendered stream is opened as a temporary package whose worksheets are
                    // copied into the merged package by sheets.Add before it is disposed.
                    using (var package = new ExcelPackage(outputStream))
                    {
                        foreach (var worksheet in package.Workbook.Worksheets)
                        {
                            // 设置打印方向
                            if (report.Description == "横表")
                            {
                                worksheet.PrinterSettings.Orientation = OfficeOpenXml.eOrientation.Landscape;
                                worksheet.PrinterSettings.TopMargin = 0.5906;
                            }
                            else
                            {
                                worksheet.PrinterSettings.TopMargin = 0.5906;
                                worksheet.PrinterSettings.BottomMargin = 0.5906;
                            }

                            // 添加工作表
                            var sheets = packageMap[xlsPath].Workbook.Worksheets;
                            // sheetKey scopes the suffix counter to one target workbook and one
                            // report name.
                            var sheetKey = xlsPath + "|" + rptName;
                            var sheetName = rptName;
                            int sheetIndex;
                            if (!sheetNameMap.TryGetValue(sheetKey, out sheetIndex))
                            {
                                sheetIndex = 1;
                            }
                            // Tries names from the stored counter upward until none is taken: the
                            // first "Sales" keeps its name, the second becomes "Sales(2)", and the
                            // third starts from 2, finds "Sales" taken and becomes "Sales(3)".
                            while (sheets[sheetName] != null)
                            {
                                sheetIndex++;
                                sheetName = rptName + "(" + sheetIndex + ")";
                            }
                            sheetNameMap[sheetKey] = sheetIndex;
                            sheets.Add(sheetName, worksheet);
                        }
                    }
                }

                // In merge mode the copied sheets live on in packageMap after this stream is
                // closed.
                outputStream.Close();
            }
            catch (Exception)
            {
            }
        }
    }
}
