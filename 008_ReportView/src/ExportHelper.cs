/*
 * Loads a page report template from disk, fills its datasets through a caller-supplied callback,
 * and sends it to an Excel file, a PDF file or a printer. Each of the three export methods follows
 * the same path: it loads the template, hooks LocateData so the renderer pulls rows from the
 * callback, and reads the template's left and right margins. It then replaces the page margins
 * with the values stored by SetReportSetting, falling back to the template's left and right
 * margins when the stored pair is near zero, and renders. The Excel path then reopens the written
 * workbook with EPPlus to widen columns, set up printing and turn numeric text into numbers.
 * SetReportSetting should be called before any export, because the margins and the data-mode
 * switch are read from that stored copy.
 */
using System;
using System.Data;
using System.IO;
using GrapeCity.ActiveReports.Document;
using GrapeCity.ActiveReports.Export.Excel.Page;
using GrapeCity.ActiveReports.PageReportModel;
using GrapeCity.ActiveReports;
using OfficeOpenXml;
using GrapeCity.ActiveReports.Rendering.IO;

namespace ReportView
{
    /// <summary>
    /// 导出助手类，用于将报表导出为PDF、Excel格式或直接打印
    /// </summary>
    public class ExportHelper
    {
        /// <summary>
        /// Called once for every dataset the renderer needs, through LocateData. The constructor
        /// stores whatever it is given.
        /// </summary>
        private GetExporttData m_rptData = null; // 数据获取委托
        /// <summary>
        /// Passed unchanged to the callback as its report-name argument.
        /// </summary>
        private string m_strRptName = string.Empty; // 报表名称
        private string m_strRptTemplateName = string.Empty; // 报表模板名称
        /// <summary>
        /// A value-type copy. If SetReportSetting is never called, it stays at its default: every
        /// margin is 0 and both isVertical and isDataMode are false, so the exports use the
        /// template's left and right margins with zero top and bottom.
        /// </summary>
        private ReportSetting m_reportSetting; // 报表设置

        /// <summary>
        /// 构造函数，初始化导出助手
        /// </summary>
        /// <param name="strRptName">报表名称</param>
        /// <param name="strRptTemplateName">报表模板名称</param>
        /// <param name="callBack">数据获取回调函数</param>
        public ExportHelper(string strRptName, string strRptTemplateName, GetExporttData callBack)
        {
            // The constructor only stores its arguments. No template is loaded and no callback is
            // invoked until an export method runs.
            m_strRptName = strRptName;
            m_strRptTemplateName = strRptTemplateName;
            m_rptData = callBack;
        }

        /// <summary>
        /// 设置报表参数
        /// </summary>
        /// <param name="reportSetting">报表设置对象</param>
        public void SetReportSetting(ReportSetting reportSetting)
        {
            // The struct is copied on assignment, so later changes to the caller's variable do not
            // reach this instance. Each export reads only this stored copy.
            m_reportSetting = reportSetting;
        }

        /// <summary>
        /// 导出报表到Excel格式
        /// </summary>
        /// <param name="excelPath">Excel文件保存路径</param>
        /// <param name="rptPath">报表文件路径</param>
        public void ExportToExcel(string excelPath, string rptPath)
        {
            // A failure from template load through rendering to file write is passed on to the
            // caller. The target file may be left partial or missing.
            try
            {
                // 从文件创建PageReport对象
                PageReport rpt = new PageReport(new FileInfo(rptPath));
                // 创建页面文档对象
                PageDocument page = new PageDocument(rpt);
                // 注册数据源定位事件
                page.LocateDataSource += new LocateDataSourceEventHandler(LocateData);
                // 获取报表对象
                Report report = rpt.Document.PageReport.Report;

                #region 读取模板默认边距
                // 初始化边距变量
                double dleft = 0;     // 左边距
                // These two template margins are used only by the fallback below, which fills in
                // the left and right margins when the settings leave them at zero.
                double dright = 0;    // 右边距

                // 处理多个报表节的情况
                if (report.ReportSections.Count > 0)
                {
                    ReportSectionPage rp = report.ReportSections[0].Page;
                    // Converted to centimetres so the template values share a unit with the
                    // settings margins, which are written back with a centimetre unit below.
                    dleft = rp.LeftMargin.ToCentimeters();
                    dright = rp.RightMargin.ToCentimeters();
                }
                else  // 处理单一报表体的情况
                {
                    // A template with no report sections keeps its page margins on the Report
                    // object itself, so they are read from there instead.
                    dleft = report.LeftMargin.ToCentimeters();
                    dright = report.RightMargin.ToCentimeters();
                }
                #endregion

                #region 报表边距设置（根据报表类型应用不同边距）
                // 初始化最终边距变量
                double dTopMargin = 0;     // 上边距
                double dBottomMargin = 0;  // 下边距
                double dLeftMargin = 0;    // 最终左边距
                double dRightMargin = 0;   // 最终右边距

                // 判断报表类型并设置对应边距
                if (rpt.Report.Description == "横表" && m_reportSetting.isVertical)
                {
                    // 派工单报表的边距设置（横表）
                    dTopMargin = m_reportSetting.topMargins;
                    // Reached when the template description equals the literal text and isVertical
                    // is true. The else branch assigns the same four settings values, so the final
                    // margins come from the settings either way.
                    dBottomMargin = m_reportSetting.bottomMargins;
                    dLeftMargin = m_reportSetting.leftMargins;
                    dRightMargin = m_reportSetting.rightMargins;
                }
                else
                {
                    // 其他报表的边距设置 （竖表）
                    dTopMargin = m_reportSetting.topMargins;
                    dBottomMargin = m_reportSetting.bottomMargins;
                    dLeftMargin = m_reportSetting.leftMargins;
                    dRightMargin = m_reportSetting.rightMargins;
                }
                #endregion

                // 边距校验逻辑
                double dMarginSum = dleft + dright;
                // Example: the settings give left 0 and right 0, and the template has left 2.5 cm
                // and right 1.5 cm. The sum is 4, so each side becomes 2 cm. Top and bottom have
                // no such fallback and stay as the settings give them, even at 0.
                if (dLeftMargin + dRightMargin < 0.01)  // 考虑浮点数精度问题
                {
                    dLeftMargin = dMarginSum / 2;
                    // Subtracting instead of halving again keeps the two sides adding up exactly
                    // to the template sum.
                    dRightMargin = dMarginSum - dLeftMargin;
                }

                // 设置长度单位为厘米
                GrapeCity.ActiveReports.PageReportModel.Length.Unit unit = Length.Unit.Centimeter;

                // 应用边距到报表
                if (report.ReportSections.Count > 0)
                {
                    // Only the first section's page gets the new margins. Any later sections keep
                    // the margins from the template.
                    ReportSectionPage rp = report.ReportSections[0].Page;
                    rp.TopMargin = new Length(dTopMargin, unit);
                    rp.LeftMargin = new Length(dLeftMargin, unit);
                    rp.BottomMargin = new Length(dBottomMargin, unit);
                    rp.RightMargin = new Length(dRightMargin, unit);
                }
                else if (report.Body.ReportItems.Count > 0)
                {
                    // Convert.ChangeType returns the item unchanged when it is already a
                    // FixedPage. For any other item type it throws InvalidCastException, which the
                    // outer catch passes on to the caller.
                    FixedPage rsPage = (FixedPage)Convert.ChangeType(report.Body.ReportItems[0], typeof(FixedPage));
                    if (rsPage.Pages.Count > 0)
                    {
                        rsPage.Pages[0].TopMargin = new Length(dTopMargin, unit);
                        rsPage.Pages[0].LeftMargin = new Length(dLeftMargin, unit);
                        rsPage.Pages[0].RightMargin = new Length(dRightMargin, unit);
                        rsPage.Pages[0].BottomMargin = new Length(dBottomMargin, unit);
                    }
                }

                #region 报表参数设置（是否是空白报表，过滤空报表）
                // 设置报表参数是否是空白（参数为index为6的位置。参出导出pdf时添一致）
                // 如果是空表则不是空白，正常表（true为不是空白，false为空白，只需要判断空表即可）
                if (report.ReportParameters.Count > 5)
                {
                    // The Count > 5 guard makes sure index 5, the sixth parameter, exists before
                    // "1" is appended to its default values. Templates with fewer parameters skip
                    // this step.
                    report.ReportParameters[5].DefaultValue.Values.Add("1");   // 如果导出的是空白报表则需要设置为false
                }
                #endregion

                // 创建Excel渲染设置
                ExcelRenderingExtensionSettings settings = new ExcelRenderingExtensionSettings();
                // A3 paper, xlsx output and one worksheet are fixed for every export. Only
                // pagination depends on the settings.
                settings.PageSettings.PaperSize = ExcelRenderingExtensionPageSettings.PaperSizes.A3;
                settings.FileFormat = FileFormat.Xlsx;   // XLSX格式
                settings.SheetMode = SheetMode.SingleSheet;     // 单工作表模式
                if (m_reportSetting.isDataMode)
                {
                    // In data mode the renderer is told not to paginate.
                    settings.Pagination = false;
                }
                else
                {
                    settings.Pagination = true;
                }

                // 渲染报表
                ExcelRenderingExtension xlsRpt = new ExcelRenderingExtension();
                MemoryStreamProvider msp = new MemoryStreamProvider();
                // Rendering writes into in-memory streams. The LocateData handler registered above
                // runs during this call to supply each dataset.
                page.Render(xlsRpt, msp, settings.GetSettings());

                // 将渲染结果写入缓冲MemoryStream
                MemoryStream buffer = new MemoryStream();
                // The primary stream holds the workbook bytes. It is copied into one buffer so it
                // can be written to disk in a single call.
                msp.GetPrimaryStream().OpenStream().CopyTo(buffer);
                // FileMode.Create overwrites an existing file at excelPath. The file must be
                // closed before EPPlus reopens it below.
                FileStream hFile = new FileStream(excelPath, FileMode.Create);
                hFile.Write(buffer.ToArray(), 0, (int)buffer.Length);
                hFile.Flush();
                hFile.Close();

                // 后处理Excel文件（优化表格格式）
                try
                {
                    // EPPlus requires a licence declaration before an ExcelPackage is created, so
                    // this runs first inside the inner try.
                    OfficeOpenXml.ExcelPackage.License.SetNonCommercialOrganization("LuBan");
                    // This reopens the file just written. Every change in this block reaches the
                    // disk only when Save runs at the end.
                    using (ExcelPackage excelPackage = new ExcelPackage(excelPath))
                    {
                        foreach (var worksheet in excelPackage.Workbook.Worksheets)
                        {
                            // 列宽调整（原宽度的7/6）
                            foreach (var column in worksheet.Columns)
                            {
                                // Each width grows by a sixth. Example: 12 becomes 12 + 2 = 14.
                                column.Width = column.Width + column.Width / 6;
                            }
                            // 设置工作表名称
                            var workSheetName = Path.GetFileNameWithoutExtension(excelPath);
                            // The sheet name is the output file name without its extension.
                            // Example: "Sales.xlsx" gives the name "Sales".
                            worksheet.Name = workSheetName;

                            // 设置打印参数
                            worksheet.PrinterSettings.HorizontalCentered = true;     // 水平居中
                            worksheet.PrinterSettings.FitToPage = true;              // 适应页面
                            worksheet.PrinterSettings.FitToWidth = 1;                // 适应1页宽
                            // FitToWidth 1 with FitToHeight 0 scales the sheet to one page wide
                            // and lets it run as many pages tall as the rows need.
                            worksheet.PrinterSettings.FitToHeight = 0;                // 高度不限页数
                            worksheet.View.PageBreakView = true;

                            // Landscape print orientation depends only on the template
                            // description. isVertical is not checked here, unlike the margin
                            // choice above.
                            if (rpt.Report.Description == "横表")
                            {
                                worksheet.PrinterSettings.Orientation = eOrientation.Landscape;
                            }

                            // 数据处理（主要是处理合计与小计行）
                            foreach (var cell in worksheet.Cells)
                            {
                                // 数据清洗：去除前后空白字符

                                var cellValue = cell.Text.Trim();
                                // Every text cell is rewritten as trimmed text; numbers, dates and
                                // formulas keep their values. This happens before the numeric check,
                                // so text cells not turned into numbers stay stored as strings.
                                if (cell.Value is string && string.IsNullOrEmpty(cell.Formula)) cell.Value = cellValue;

                                // Cells that are blank after trimming are left alone. Only
                                // non-blank cells below the first used row are tested as numbers.
                                if (!string.IsNullOrEmpty(cellValue))
                                {
                                    double numValue = 0;

                                    // 当前行在第二行及以上
                                    if (cell.Start.Row > worksheet.Dimension.Start.Row && !string.IsNullOrEmpty(cellValue) && double.TryParse(cellValue, out numValue))
                                    {
                                        // The search for a label or number starts at the cell
                                        // directly above and moves up the same column.
                                        ExcelRangeBase preRow = cell.Offset(-1, 0);
                                        while (preRow != null && Math.Abs(worksheet.Column(preRow.Start.Column).Width - worksheet.Column(cell.Start.Column).Width) < 1e-6)
                                        {
                                            // 如果没有数据的时候取前面一行的数据
                                            bool bFlg = false;

                                            // If the nearest value above is already a number, this
                                            // cell is treated as numeric too.
                                            if (preRow.Value is double)
                                            {
                                                bFlg = true;
                                            }
                                            else
                                            {
                                                // A blank cell above does not decide anything. The
                                                // search moves one row higher and stops once it
                                                // reaches row 1.
                                                string preRValue = preRow.Text.Trim();
                                                if (string.IsNullOrEmpty(preRValue))
                                                {
                                                    if (preRow.Start.Row <= 1)
                                                    {
                                                        // 所有行都没有数据，则跳出
                                                        break;
                                                    }
                                                    preRow = preRow.Offset(-1, 0);
                                                    continue;
                                                }

                                                double preValue = 0;
                                                // Text above that parses as a number leaves bFlg
                                                // false, and the cell stays text. Text above that
                                                // does not parse counts as a heading only if it
                                                // contains one of the listed characters.
                                                if (!double.TryParse(preRValue, out preValue))
                                                {
                                                    if (preRValue.Contains("元") || preRValue.Contains("金") || preRValue.Contains("额") || preRValue.Contains("税") ||
                                                        preRValue.Contains("费") || preRValue.Contains("量") || preRValue.Contains("价") || preRValue.Contains("值"))
                                                    {
                                                        bFlg = true;
                                                    }
                                                }
                                            }

                                            // Any other text above ends the search, and the cell
                                            // keeps its text value.
                                            if (bFlg == false)
                                            {
                                                break;
                                            }

                                            // The number format keeps as many decimals as the
                                            // trimmed text shows. Example: "12.50" has its dot at
                                            // index 2 and a length of 5, so 5 - 2 - 1 = 2 and the
                                            // format is "0.00". "7" has no dot and gets "0".
                                            int nIndex = cellValue.IndexOf('.');
                                            if (nIndex != -1)
                                            {
                                                int nDecimalCount = cellValue.Length - nIndex - 1;
                                                cell.Style.Numberformat.Format = "0." + new string('0', nDecimalCount);
                                            }
                                            else
                                            {
                                                cell.Style.Numberformat.Format = "0";
                                            }
                                            // This stores the parsed double, so Excel sees a
                                            // number instead of text while the format keeps the
                                            // original decimal places.
                                            cell.Value = numValue;

                                            // One decision per cell. After converting, the upward
                                            // search ends.
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                        // If anything in this pass throws before Save, the inner catch swallows
                        // it. The file then stays as the renderer wrote it, and the caller is not
                        // told.
                        excelPackage.Save();

                    }
                }
                catch (Exception)
                {
                }
            }
            catch
            {
                // A bare throw rethrows the original exception with its stack trace.
                throw;
            }
        }

        /// <summary>
        /// 导出报表为PDF格式
        /// </summary>
        /// <param name="excelPath">PDF保存路径</param>
        /// <param name="rptPath">报表文件路径</param>
        public void ExportToPdf(string excelPath, string rptPath)
        {
            // Every failure is passed on to the caller, the same as in the Excel export.
            try
            {
                // 从文件创建PageReport对象
                PageReport rpt = new PageReport(new FileInfo(rptPath));
                // 创建页面文档对象
                PageDocument page = new PageDocument(rpt);
                // 注册数据源定位事件
                page.LocateDataSource += new LocateDataSourceEventHandler(LocateData);
                // 获取报表对象
                Report report = rpt.Document.PageReport.Report;

                // 声明纸张方向变量
                PaperOrientation N_PaperOrientation = PaperOrientation.Landscape;
                #region 读取模板默认边距
                // 初始化边距变量
                double dleft = 0;     // 左边距
                double dright = 0;    // 右边距

                // 处理多个报表节的情况
                if (report.ReportSections.Count > 0)
                {
                    ReportSectionPage rp = report.ReportSections[0].Page;
                    // Unlike the Excel path, the PDF path reads the paper orientation from the
                    // template, and the margin choice below tests it.
                    N_PaperOrientation = rp.PaperOrientation;  // 获取纸张方向
                    dleft = rp.LeftMargin.ToCentimeters();
                    dright = rp.RightMargin.ToCentimeters();
                }
                else  // 处理单一报表体的情况
                {
                    // Without report sections, the orientation is read from the Report object.
                    N_PaperOrientation = report.PaperOrientation;  // 获取纸张方向
                    dleft = report.LeftMargin.ToCentimeters();
                    dright = report.RightMargin.ToCentimeters();
                }
                #endregion

                #region 报表边距设置（根据报表类型应用不同边距）
                // 初始化最终边距变量
                double dTopMargin = 0;     // 上边距
                double dBottomMargin = 0;  // 下边距
                double dLeftMargin = 0;    // 最终左边距
                double dRightMargin = 0;   // 最终右边距

                // 判断报表类型并设置对应边距（横版报表）
                if (N_PaperOrientation == PaperOrientation.Landscape && m_reportSetting.isVertical)  // 横版 报表设置
                {
                    // Reached for a landscape template when isVertical is true. The else branch
                    // assigns the same four settings values.
                    dTopMargin = m_reportSetting.topMargins;
                    dBottomMargin = m_reportSetting.bottomMargins;
                    dLeftMargin = m_reportSetting.leftMargins;
                    dRightMargin = m_reportSetting.rightMargins;
                }
                else// 竖版报表设置
                {
                    dTopMargin = m_reportSetting.topMargins;
                    dBottomMargin = m_reportSetting.bottomMargins;
                    dLeftMargin = m_reportSetting.leftMargins;
                    dRightMargin = m_reportSetting.rightMargins;
                }
                #endregion

                // 边距校验逻辑
                double dMarginSum = dleft + dright;
                // The same fallback as the Excel export: near-zero left and right margins are
                // replaced by halves of the template's left plus right.
                if (dLeftMargin + dRightMargin < 0.01)
                {
                    dLeftMargin = dMarginSum / 2;
                    dRightMargin = dMarginSum - dLeftMargin;
                }

                // 设置长度单位为厘米
                GrapeCity.ActiveReports.PageReportModel.Length.Unit unit = Length.Unit.Centimeter;

                // 应用边距到报表
                if (report.ReportSections.Count > 0)
                {
                    ReportSectionPage rp = report.ReportSections[0].Page;
                    rp.TopMargin = new Length(dTopMargin, unit);
                    rp.LeftMargin = new Length(dLeftMargin, unit);
                    rp.BottomMargin = new Length(dBottomMargin, unit);
                    rp.RightMargin = new Length(dRightMargin, unit);
                }
                else if (report.Body.ReportItems.Count > 0)
                {
                    // The same conversion as in the Excel path. A first body item that is not a
                    // FixedPage raises InvalidCastException, which is passed on to the caller.
                    FixedPage rsPage = (FixedPage)Convert.ChangeType(report.Body.ReportItems[0], typeof(FixedPage));
                    if (rsPage.Pages.Count > 0)
                    {
                        rsPage.Pages[0].TopMargin = new Length(dTopMargin, unit);
                        rsPage.Pages[0].LeftMargin = new Length(dLeftMargin, unit);
                        rsPage.Pages[0].RightMargin = new Length(dRightMargin, unit);
                        rsPage.Pages[0].BottomMargin = new Length(dBottomMargin, unit);
                    }
                }

                // 创建PDF输出流
                MemoryStream pPDF = new MemoryStream();
                // 创建PDF渲染设置
                GrapeCity.ActiveReports.Export.Pdf.Page.Settings pdfSettings = new GrapeCity.ActiveReports.Export.Pdf.Page.Settings();

                // 渲染为PDF
                GrapeCity.ActiveReports.Export.Pdf.Page.PdfRenderingExtension pdf = new GrapeCity.ActiveReports.Export.Pdf.Page.PdfRenderingExtension();
                // PDF settings are left at their defaults. Data mode and paper size from the
                // settings are not applied to PDF output.
                GrapeCity.ActiveReports.Rendering.IO.MemoryStreamProvider msp = new GrapeCity.ActiveReports.Rendering.IO.MemoryStreamProvider();

                // LocateData runs during this call for each dataset the template declares.
                page.Render(pdf, msp, pdfSettings);

                // 将渲染结果写入MemoryStream
                msp.GetPrimaryStream().OpenStream().CopyTo(pPDF);

                // The parameter named excelPath receives the PDF target path here. FileMode.Create
                // overwrites any existing file.
                FileStream hFile = new FileStream(excelPath, FileMode.Create);

                hFile.Write(pPDF.ToArray(), 0, (int)pPDF.Length);
                hFile.Flush();
                hFile.Close();
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 直接打印报表
        /// </summary>
        /// <param name="rptPath">报表文件路径</param>
        /// <param name="showDialog">是否显示打印对话框</param>
        public void ExportToPrint(string rptPath, bool showDialog)
        {
            // Unlike the two file exports, every exception from loading through printing is caught
            // by the empty handler at the end. The caller gets no signal that printing failed.
            try
            {
                // 从文件创建PageReport对象
                PageReport rpt = new PageReport(new FileInfo(rptPath));
                // 创建页面文档对象
                PageDocument page = new PageDocument(rpt);
                // 注册数据源定位事件
                page.LocateDataSource += new LocateDataSourceEventHandler(LocateData);
                // 获取报表对象
                Report report = rpt.Document.PageReport.Report;

                // 声明纸张方向变量
                PaperOrientation N_PaperOrientation = PaperOrientation.Landscape;
                #region 读取模板默认边距
                // 初始化边距变量
                double dleft = 0;     // 左边距
                double dright = 0;    // 右边距

                // 处理多个报表节的情况
                if (report.ReportSections.Count > 0)
                {
                    ReportSectionPage rp = report.ReportSections[0].Page;
                    // The orientation is read so the margin choice below can test for landscape,
                    // the same as in the PDF path.
                    N_PaperOrientation = rp.PaperOrientation;  // 获取纸张方向
                    dleft = rp.LeftMargin.ToCentimeters();
                    dright = rp.RightMargin.ToCentimeters();
                }
                else  // 处理单一报表体的情况
                {
                    N_PaperOrientation = report.PaperOrientation;  // 获取纸张方向
                    dleft = report.LeftMargin.ToCentimeters();
                    dright = report.RightMargin.ToCentimeters();
                }
                #endregion

                #region 报表边距设置（根据报表类型应用不同边距）
                // 初始化最终边距变量
                double dTopMargin = 0;     // 上边距
                double dBottomMargin = 0;  // 下边距
                double dLeftMargin = 0;    // 最终左边距
                double dRightMargin = 0;   // 最终右边距

                // 判断报表类型并设置对应边距（横版报表）
                if (N_PaperOrientation == PaperOrientation.Landscape && m_reportSetting.isVertical)  // 横版报表设置
                {
                    // Landscape with isVertical true leads here. The else branch takes the same
                    // four values, so printing uses the settings margins in every case.
                    dTopMargin = m_reportSetting.topMargins;
                    dBottomMargin = m_reportSetting.bottomMargins;
                    dLeftMargin = m_reportSetting.leftMargins;
                    dRightMargin = m_reportSetting.rightMargins;
                }
                else// 竖版报表设置
                {
                    dTopMargin = m_reportSetting.topMargins;
                    dBottomMargin = m_reportSetting.bottomMargins;
                    dLeftMargin = m_reportSetting.leftMargins;
                    dRightMargin = m_reportSetting.rightMargins;
                }
                #endregion

                // 边距校验逻辑
                double dMarginSum = dleft + dright;
                // The same fallback as the other exports: when the settings' left plus right is
                // below 0.01, the template's left and right margins are split evenly.
                if (dLeftMargin + dRightMargin < 0.01)
                {
                    dLeftMargin = dMarginSum / 2;
                    dRightMargin = dMarginSum - dLeftMargin;
                }

                // 设置长度单位为厘米
                GrapeCity.ActiveReports.PageReportModel.Length.Unit unit = Length.Unit.Centimeter;

                // 应用边距到报表
                if (report.ReportSections.Count > 0)
                {
                    ReportSectionPage rp = report.ReportSections[0].Page;
                    rp.TopMargin = new Length(dTopMargin, unit);
                    rp.LeftMargin = new Length(dLeftMargin, unit);
                    rp.BottomMargin = new Length(dBottomMargin, unit);
                    rp.RightMargin = new Length(dRightMargin, unit);
                }
                else if (report.Body.ReportItems.Count > 0)
                {
                    // If the first body item is not a FixedPage, this throws, and the empty catch
                    // below ends the print.
                    FixedPage rsPage = (FixedPage)Convert.ChangeType(report.Body.ReportItems[0], typeof(FixedPage));
                    if (rsPage.Pages.Count > 0)
                    {
                        rsPage.Pages[0].TopMargin = new Length(dTopMargin, unit);
                        rsPage.Pages[0].LeftMargin = new Length(dLeftMargin, unit);
                        rsPage.Pages[0].RightMargin = new Length(dRightMargin, unit);
                        rsPage.Pages[0].BottomMargin = new Length(dBottomMargin, unit);
                    }
                }

                // 创建打印设置并启动打印
                GrapeCity.ActiveReports.PrinterSettings pPrintSetting = new GrapeCity.ActiveReports.PrinterSettings();
                // 是否显示打印对话框
                pPrintSetting.ShowPrintDialog = showDialog;
                // With showDialog true, the print dialog is shown before printing. With false,
                // printing goes ahead without it.
                GrapeCity.ActiveReports.PrintExtension.Print(page, pPrintSetting);
            }
            catch { }
        }

        /// <summary>
        /// 数据源定位事件处理程序
        /// </summary>
        /// <param name="sender">事件发送者</param>
        /// <param name="args">事件参数</param>
        private void LocateData(Object sender, LocateDataSourceEventArgs args)
        {
            // A fresh table is created for every dataset request, so rows from one dataset never
            // carry over into another.
            DataTable DataTable = new DataTable();
            // The dataset name comes from the renderer's event arguments. The data source name is
            // always passed as an empty string.
            Int32 nResult = m_rptData.Invoke(DataTable, m_strRptName, m_strRptTemplateName, args.DataSet.Name, String.Empty);

            // Only a return of exactly 1 counts as success. Any other value, such as 0 or -1,
            // gives the report an empty table, so it renders without rows and does not fail.
            if (nResult == 1)
            {
                args.Data = DataTable;
            }
            else
            {
                args.Data = new DataTable();
            }
        }

        /// <summary>
        /// 数据获取委托
        /// 用于从数据库获取报表数据
        /// </summary>
        /// <param name="dataTable">数据表</param>
        /// <param name="strRptName">报表名称</param>
        /// <param name="strRptTemplateName">报表模板名称</param>
        /// <param name="strDataSetName">数据集名称</param>
        /// <param name="strDataSourceName">数据源名称</param>
        /// <returns>操作结果（1表示成功）</returns>
        public delegate int GetExporttData(DataTable dataTable, string strRptName, string strRptTemplateName, string strDataSetName, string strDataSourceName);
    }
}
