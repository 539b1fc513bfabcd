/*
 * Loads page-report templates, fills them with data from a caller-supplied callback, and merges
 * the rendered pages into one section document that is later saved as a PDF or sent to the
 * printer. The calls come in a fixed order. SetReportSetting must come first because AddFile reads
 * its margins and blank-report flag. AddFile is then called for every report to run it once and
 * count its pages. ReloadReport is then called for each report in the same order, passing the
 * running and total page numbers into report parameters and appending the pages. Export writes or
 * prints the merged document. State shared across these calls includes the page counters, the
 * cached PageReport objects keyed by report name plus project name, and the set of datasets that
 * came back empty.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Data;

using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Markup;
using GrapeCity.ActiveReports;
using GrapeCity.ActiveReports.Document;
using GrapeCity.ActiveReports.Export.Pdf.Page;

using GrapeCity.ActiveReports.Core.Document;
using GrapeCity.ActiveReports.Extensibility.Rendering.IO;
using GrapeCity.ActiveReports.Document.Section;
using GrapeCity.ActiveReports.Extensibility.Rendering;
using GrapeCity.ActiveReports.Core.Rendering;
using GrapeCity.ActiveReports.Rendering.IO;
using GrapeCity.ActiveReports.Export.Rdf;
using GrapeCity.ActiveReports.PageReportModel;
using PageReportModel = GrapeCity.ActiveReports.PageReportModel;

namespace ReportView
{
    public class BaseExportHelper
    {
        /// <summary>
        /// Callback that fills the given DataTable for one dataset of one report. LocateData treats
        /// a return value of 1 as success and any other value as no data.
        /// </summary>
        public delegate int GetExporttData( DataTable dataTable, string strRptName, 
        string strRptTemplateName, string strDataSetName, string strDataSourceName);

        /// <summary>
        /// Starts true and becomes false once any AddFile call gets past the blank-report filter.
        /// Clear does not reset it.
        /// </summary>
        public bool isAllEmptyReport = true;

        /// <summary>
        /// Data callback given to the constructor and invoked from LocateData for every dataset a
        /// report asks for.
        /// </summary>
        protected GetExporttData m_rptData = null;

        /// <summary>
        /// Name of the report being processed. LocateData reads it together with the project name
        /// to build its keys.
        /// </summary>
        protected String m_strRptName = "";

        protected String m_strRptTemplateName = "";

        /// <summary>
        /// Counts how many times each report name has been bookmarked, so repeated reports get
        /// numbered bookmark titles.
        /// </summary>
        protected System.Collections.Generic.Dictionary<string, int> bookmarkMap = null;

        /// <summary>
        /// Merged output that ReloadReport appends pages to, and that the Export methods save or
        /// print.
        /// </summary>
        protected GrapeCity.ActiveReports.Document.SectionDocument document = null;

        /// <summary>
        /// Reports loaded by AddFile, keyed by report name concatenated with project name.
        /// ReloadReport looks them up by the same key.
        /// </summary>
        protected System.Collections.Generic.Dictionary<string, GrapeCity.ActiveReports.PageReport> reports = null;

        protected ReportSetting m_reportSetting;


        /// <summary>
        /// Sum of the page counts recorded by AddFile for every report kept. It is passed as a
        /// report parameter in ReloadReport.
        /// </summary>
        protected int totalPageNumber;
        /// <summary>
        /// Pages already emitted by earlier ReloadReport calls. It is read into a parameter before
        /// being advanced, so each report sees the count of the reports before it.
        /// </summary>
        protected int currentPageNumber;
        protected List<ReportInfo> reportInfos;

        /// <summary>
        /// Page count per report key, recorded by AddFile and added to currentPageNumber by the
        /// base ReloadReport.
        /// </summary>
        protected Dictionary<string, int> pageCountMap = null;
        /// <summary>
        /// Keys of report name plus project name plus dataset name whose callback returned no data.
        /// They persist until Clear, so a later render of the same dataset is flagged empty at
        /// once.
        /// </summary>
        protected HashSet<String> emptySet = null;

        protected string m_strProjectName;
        /// <summary>
        /// Set to false before each render and switched to true by LocateData when any dataset is
        /// empty. It is read right after Render returns.
        /// </summary>
        protected Boolean isEmptyReport;


        /// <summary>
        /// Only stores the callback and creates empty collections. Report settings must still be
        /// supplied through SetReportSetting before AddFile runs.
        /// </summary>
        public BaseExportHelper(GetExporttData callBack)
        {
            m_rptData = callBack;

            bookmarkMap = new System.Collections.Generic.Dictionary<string, int>();
            document = new GrapeCity.ActiveReports.Document.SectionDocument();

            totalPageNumber = 0;
            currentPageNumber = 0;
            reportInfos = new List<ReportInfo>();

            reports = new Dictionary<string, PageReport>();
            emptySet = new HashSet<String>();

            pageCountMap = new Dictionary<string, int>();
        }
        public void SetReportSetting(ReportSetting reportSetting)
        {
            this.m_reportSetting = reportSetting;
        }

        /// <summary>
        /// Resets everything for a new batch except isAllEmptyReport and m_reportSetting. A fresh
        /// SectionDocument replaces the merged pages.
        /// </summary>
        public void Clear()
        {
            m_strRptName = "";
            m_strRptTemplateName = "";
            bookmarkMap.Clear();
            document = new GrapeCity.ActiveReports.Document.SectionDocument();

            totalPageNumber = 0;
            currentPageNumber = 0;
            reportInfos = new List<ReportInfo>();

            reports.Clear();
            emptySet.Clear();

            pageCountMap.Clear();
        }


        /// <summary>
        /// First pass over a report. It loads the template, overrides its margins, and renders it
        /// to RDF in memory to learn whether it is empty and how many pages it has. It then caches
        /// the report for ReloadReport. A report that is blank while filterBlankReport is set is
        /// neither counted nor cached, so ReloadReport must not be called for it.
        /// </summary>
        public void AddFile(string rptName, String rptTemplateName, string projectName, string rdlxFile)
        {
            try
            {
                // These fields must be set before Render, because LocateData reads them during
                // rendering to name the datasets it requests.
                m_strRptName = rptName;
                m_strRptTemplateName = rptTemplateName;

                this.m_strProjectName = projectName;

                PageReport report = new PageReport(new FileInfo(rdlxFile));

                PageDocument doc = new PageDocument(report);
                // Rendering raises LocateDataSource for each dataset, and LocateData supplies the
                // table from the callback.
                doc.LocateDataSource += new LocateDataSourceEventHandler(LocateData);

                doc.Parameters.Clear();

                // 处理报表边距
                var pageReport = report.Document.PageReport.Report;

                // Left and right margins of the template in centimetres. They come from the first
                // report section when sections exist, otherwise from the report itself.
                double orirocuMarginLeft = 0;
                double orirocuMarginRight = 0;
                if (pageReport.ReportSections.Count > 0)
                {
                    var pageReportSection = pageReport.ReportSections[0].Page;
                    orirocuMarginLeft = pageReportSection.LeftMargin.ToCentimeters(); // 设计模板左边距
                    orirocuMarginRight = pageReportSection.RightMargin.ToCentimeters();// 设计模板右边距
                }
                else
                {
                    orirocuMarginLeft = pageReport.LeftMargin.ToCentimeters(); // 设计模板左边距
                    orirocuMarginRight = pageReport.RightMargin.ToCentimeters();// 设计模板右边距
                }

                // 打印边距
                double curRptMarginTop;
                double curRptMarginBottom;
                double curRptMarginLeft;
                double curRptMarginRight;

                // Both branches take all four margins straight from the report setting.
                if (pageReport.Description == "横表" && m_reportSetting.isVertical)
                {
                    curRptMarginTop = m_reportSetting.topMargins;
                    curRptMarginBottom = m_reportSetting.bottomMargins;
                    curRptMarginLeft = m_reportSetting.leftMargins;
                    curRptMarginRight = m_reportSetting.rightMargins;
                }
                else
                {
                    curRptMarginTop = m_reportSetting.topMargins;
                    curRptMarginBottom = m_reportSetting.bottomMargins;
                    curRptMarginLeft = m_reportSetting.leftMargins;
                    curRptMarginRight = m_reportSetting.rightMargins;
                }


                //当在窗体上编辑边距值后使得打印边距之和小于设计模型边距之和时，需要将打印边距重新布局
                //此处打印边距小于模板设置边距
                double rocuMarginSumOri = orirocuMarginLeft + orirocuMarginRight;
                const double eps = 0.01;
                // If the configured left and right margins add up to less than 0.01 cm, the
                // template's combined width is split evenly. For example, template margins of 2.0
                // and 1.5 give 1.75 on each side.
                if (curRptMarginLeft + curRptMarginRight < eps)//当边距都为0.0时对其进行设定
                {

                    curRptMarginLeft = rocuMarginSumOri / 2.0;
                    curRptMarginRight = rocuMarginSumOri - curRptMarginLeft;
                }



                // All margin lengths below are built in centimetres to match the values computed
                // above.
                GrapeCity.ActiveReports.PageReportModel.Length.Unit unit = PageReportModel.Length.Unit.Centimeter;

                // 添加文件
                if (pageReport.ReportSections.Count > 0)
                {
                    // Section 设置页面边距
                    var pageReportSection = pageReport.ReportSections[0].Page;
                    pageReportSection.TopMargin = new PageReportModel.Length(curRptMarginTop, unit);
                    pageReportSection.LeftMargin = new PageReportModel.Length(curRptMarginLeft, unit);
                    pageReportSection.BottomMargin = new PageReportModel.Length(curRptMarginBottom, unit);
                    pageReportSection.RightMargin = new PageReportModel.Length(curRptMarginRight, unit);
                }
                else if (pageReport.Body.ReportItems.Count > 0)
                {
                    // Body 设置页面边距
                    var bodyPageReportSection = (FixedPage)Convert.ChangeType(pageReport.Body.ReportItems[0], typeof(FixedPage));
                    // Margins go to the first page of the first body item, which is converted to a
                    // FixedPage. If that item has no pages, the margins stay as the template set
                    // them.
                    if (bodyPageReportSection.Pages.Count > 0)
                    {
                        bodyPageReportSection.Pages[0].TopMargin = new PageReportModel.Length(curRptMarginTop, unit);
                        bodyPageReportSection.Pages[0].LeftMargin = new PageReportModel.Length(curRptMarginLeft, unit);
                        bodyPageReportSection.Pages[0].RightMargin = new PageReportModel.Length(curRptMarginRight, unit);
                        bodyPageReportSection.Pages[0].BottomMargin = new PageReportModel.Length(curRptMarginBottom, unit);
                    }

                }

                var rdfExportSet = new GrapeCity.ActiveReports.Export.Rdf.Settings();
                var rdfExport = new RdfRenderingExtension();
                MemoryStreamProvider workStream = new MemoryStreamProvider();

                // Must be cleared before Render, because only LocateData sets it back to true
                // during that call.
                isEmptyReport = false;
                doc.Render(rdfExport, workStream, rdfExportSet);
                // Returning here skips the cache and page count, so a filtered blank report
                // contributes no pages and no entry in reports.
                if (isEmptyReport && m_reportSetting.filterBlankReport == true)
                {
                    return;
                }

                //非空表
                isAllEmptyReport = false;

                MemoryStream ms = new MemoryStream();
                // The RDF output is copied into a seekable stream and rewound so that
                // SectionDocument.Load can read it from the start.
                workStream.GetPrimaryStream().OpenStream().CopyTo(ms);
                ms.Position = 0;

                SectionDocument secDoc = new GrapeCity.ActiveReports.Document.SectionDocument();
                secDoc.Load(ms);

                PaperOrientation orientation = PaperOrientation.Portrait;
                // Orientation is read from the first section when one exists, otherwise from the
                // report. It decides how the page count is derived below.
                if (report.Report.ReportSections.Count > 0)
                {
                    orientation = report.Report.ReportSections[0].Page.PaperOrientation;
                }
                else
                {
                    orientation = report.Report.PaperOrientation;
                }

                var searchReportName = this.m_strRptName + this.m_strProjectName;

                if (orientation == PaperOrientation.Portrait)
                {
                    // For portrait reports, half the rendered page count is recorded, using
                    // integer division. For example, 7 rendered pages count as 3. Landscape
                    // reports count every page.
                    this.totalPageNumber += secDoc.Pages.Count / 2;
                    pageCountMap[searchReportName] = secDoc.Pages.Count / 2;
                }
                else
                {
                    this.totalPageNumber += secDoc.Pages.Count;
                    pageCountMap[searchReportName] = secDoc.Pages.Count;
                }

                // The cached report keeps the margins set above, and ReloadReport runs it again
                // later under the same key.
                this.reports[searchReportName] = report;
            }
            catch (System.Exception ex)
            {
                throw;
            }
        }
        /// <summary>
        /// Second pass for one report that AddFile already cached. It sets page-number and
        /// watermark parameters, runs and renders the report, then disposes it. With an exportPath,
        /// the result is written as its own PDF file. Otherwise its pages are appended to the
        /// merged document with a bookmark. Exceptions, including a missing key, are caught and
        /// ignored.
        /// </summary>
        public virtual void ReloadReport(string rptName, string rptTemplateName, string projectName, string rptPath, string exportPath, string type)
        {
            try
            {
                m_strRptName = rptName;
                m_strRptTemplateName = rptTemplateName;
                this.m_strProjectName = projectName;

                // Same key as AddFile, so rptName and projectName must match the earlier call
                // exactly, or the lookup throws.
                var searchReportName = this.m_strRptName + this.m_strProjectName;
                var pageReport = this.reports[searchReportName].Report;

                var paramCount = pageReport.ReportParameters.Count;


                // With at least three parameters and continuous numbering on, the first three
                // receive 1, the pages before this report, and the total. For example, with
                // reports of 3 and 4 pages, the second gets 1, 3 and 7.
                if (paramCount >= 3 && m_reportSetting.continousPaperNumber)
                {
                    pageReport.ReportParameters[0].DefaultValue.Values.Add("1");
                    pageReport.ReportParameters[1].DefaultValue.Values.Add(currentPageNumber.ToString());
                    pageReport.ReportParameters[2].DefaultValue.Values.Add(totalPageNumber.ToString());
                }

                // The fourth parameter receives the watermark text and the fifth the watermark
                // file, each only when the report declares that many parameters and the setting is
                // non-empty.
                if (paramCount >= 4 && !string.IsNullOrEmpty(m_reportSetting.warterMarkText))
                {
                    pageReport.ReportParameters[3].DefaultValue.Values.Add(m_reportSetting.warterMarkText);
                }

                if (paramCount >= 5 && !string.IsNullOrEmpty(m_reportSetting.warterMarkFile))
                {
                    pageReport.ReportParameters[4].DefaultValue.Values.Add(m_reportSetting.warterMarkFile);
                }


                // 执行文件
                this.reports[searchReportName].Run();

                // 将报表文件打开，读取报表的信息
                var rdfExportSet = new GrapeCity.ActiveReports.Export.Rdf.Settings();
                var rdfExport = new RdfRenderingExtension();
                MemoryStreamProvider workStream = new MemoryStreamProvider();

                isEmptyReport = false;
                // A non-empty exportPath makes this call render straight to PDF instead of RDF,
                // and the bytes are then saved to a file below.
                if (!string.IsNullOrEmpty(exportPath))
                {
                    var pdfSet = new GrapeCity.ActiveReports.Export.Pdf.Page.Settings();
                    var pdfExtension = new PdfRenderingExtension();
                    this.reports[searchReportName].Document.Render(pdfExtension, workStream, pdfSet);
                }
                else
                {
                    this.reports[searchReportName].Document.Render(rdfExport, workStream, rdfExportSet);
                }


                // 将报表释放掉，节约内存
                this.reports[searchReportName].Dispose();

                // A blank filtered report is dropped after disposal, and currentPageNumber is not
                // advanced for it.
                if (isEmptyReport && m_reportSetting.filterBlankReport == true)
                {
                    return;
                }


                MemoryStream ms = new MemoryStream();
                workStream.GetPrimaryStream().OpenStream().CopyTo(ms);

                // Advances by the count AddFile recorded, not by the pages just rendered, so the
                // numbers passed to later reports stay consistent with totalPageNumber.
                this.currentPageNumber += pageCountMap[searchReportName];

                if (!string.IsNullOrEmpty(exportPath))
                {
                    // Builds the file name as exportPath followed by type and ".pdf", creating its
                    // directory first if needed.
                    var dir = Path.GetDirectoryName(Path.GetFullPath(exportPath + type + ".pdf"));
                    if (!Directory.Exists(dir))
                    {
                        Directory.CreateDirectory(dir);
                    }
                    FileStream pdfFs = new FileStream(exportPath + type + ".pdf", FileMode.Create);
                    // ToArray returns the whole buffer whatever the stream position, so no rewind
                    // is needed before writing.
                    pdfFs.Write(ms.ToArray(), 0, (int)ms.Length);
                    pdfFs.Flush();
                    pdfFs.Close();
                }
                else
                {
                    // Unlike the PDF branch, Load reads from the current position, so the stream
                    // must be rewound after the copy.
                    ms.Position = 0;
                    SectionDocument secDoc = new SectionDocument();
                    secDoc.Load(ms);

                    // 如果报表的页数大于0页，才需要生成报表的主题
                    if (secDoc.Pages.Count > 0)
                    {
                        String keyTitle = rptName;
                        // The first bookmark for a name uses the plain name and stores 1. Later
                        // ones append the next count, so the second becomes the name plus "2",
                        // then the name plus "3".
                        if (this.bookmarkMap.ContainsKey(rptName) == true)
                        {
                            var value = this.bookmarkMap[rptName] + 1;
                            keyTitle += System.Convert.ToString(value);

                            this.bookmarkMap.Remove(rptName);
                            this.bookmarkMap.Add(rptName, value);

                        }
                        else
                        {
                            this.bookmarkMap.Add(rptName, 1);
                        }

                        var firstPage = secDoc.Pages[0];
                        // The bookmark is attached to the first page of this report, so each
                        // report appears once in the merged document's outline.
                        firstPage.AddBookmark(keyTitle, 0);
                    }

                    // 添加报表
                    this.document.Pages.AddRange(secDoc.Pages);
                }

                ms.Close();
            }
            catch (System.Exception ex)
            {
            }

        }
        #region  私有函数
        /// <summary>
        /// Handler for LocateDataSource. It asks the callback for each dataset and flags the
        /// current render as empty when the dataset is already known to be empty or the callback
        /// does not return 1.
        /// </summary>
        protected void LocateData(object sender, LocateDataSourceEventArgs args)
        {
            // The key combines report, project and dataset names without separators, matching the
            // entries added to emptySet below.
            var rptName = m_strRptName +m_strProjectName + args.DataSet.Name;
            if(emptySet.Contains(rptName))
            {
                isEmptyReport=true;
            }
            DataTable dataTable = new DataTable();

            if (m_rptData(dataTable, m_strRptName, m_strRptTemplateName, args.DataSet.Name, "") == 1)
            {
                args.Data = dataTable;
            }
            else
            {
                // A failed dataset still gets an empty table, so rendering can continue while the
                // render is marked empty.
                args.Data = new DataTable();
                emptySet.Add(rptName);
                isEmptyReport=true;
            }

        }

        /// <summary>
        /// Splits a path on '/' and shortens any segment longer than 40 characters. That segment
        /// becomes its first 36 characters plus its extension. The segments are rejoined with the
        /// platform directory separator.
        /// </summary>
        public string ShortenPath(string path)
        {
            var parts = path.Split('/');

            // 如果输入的报表名称很长
            for (int i = 0; i < parts.Length; i++)
            {
                if (parts[i].Length > 40)
                {
                    parts[i] = Path.GetFileNameWithoutExtension(parts[i]) + Path.GetExtension(parts[i]);
                    if (parts[i].Length > 40)
                    {
                        // For example, a 50-character segment ending in ".rdlx" becomes its first
                        // 36 characters followed by ".rdlx", 41 characters in total.
                        parts[i] = parts[i].Substring(0, 36) + Path.GetExtension(parts[i]);

                    }
                }
            }

            return string.Join(Path.DirectorySeparatorChar.ToString(), parts);

        }
        #endregion

    }

    /// <summary>
    /// PDF 打印操作
    /// </summary>
    public class ExportPDFHelper : BaseExportHelper
    {

        public ExportPDFHelper(GetExporttData callBack) : base(callBack)
        { }

        /// <summary>
        /// Saves every page appended by ReloadReport into one PDF file, then calls Clear so the
        /// helper can start a new batch.
        /// </summary>
        public void Export(string exportFile)
        {
            try
            {
                var pdfExsis = new GrapeCity.ActiveReports.Export.Pdf.Section.PdfExport();
                pdfExsis.Export(document, exportFile);

                //清除数据
                Clear();
            }
            catch (System.Exception)
            {
                throw;
            }
        }

    }

    /// <summary>
    /// 打印操作
    /// </summary>
    public class ExportPrintHelper : BaseExportHelper
    {

        public ExportPrintHelper(GetExporttData callBack) : base(callBack)
        {
        }

        //打印所有已经被加载的报表
        public void Export()
        {
            // Exceptions raised while printing are caught and ignored.
            try
            {
                PrintExtension.Print(document);
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Print variant of ReloadReport. Unlike the base version, it reapplies the margin rules
        /// before running, always renders to RDF, and advances currentPageNumber by the pages
        /// actually rendered. It also marks wide pages as landscape, and adds no bookmarks and
        /// writes no files.
        /// </summary>
        public override void ReloadReport(string rptName, string rptTemplateName, string projectName, string rptPath, string exportPath, string type)
        {
            try
            {
                m_strRptName = rptName;
                m_strRptTemplateName = rptTemplateName;
                this.m_strProjectName = projectName;

                var searchReportName = this.m_strRptName + this.m_strProjectName;
                var pageReport = this.reports[searchReportName].Report;

                // 预览特殊处理部分
                PaperOrientation reportOri = PaperOrientation.Portrait;
                // Template margins and orientation are read from the first section if present,
                // otherwise from the report, as in AddFile.
                double orirocuMarginLeft = 0.0;
                double orirocuMarginRight = 0.0;
                if (pageReport.ReportSections.Count > 0)
                {
                    var pageReportSection = pageReport.ReportSections[0].Page;
                    reportOri = pageReportSection.PaperOrientation;
                    orirocuMarginLeft = pageReportSection.LeftMargin.ToCentimeters(); // 设计模板左边距
                    orirocuMarginRight = pageReportSection.RightMargin.ToCentimeters();// 设计模板右边距
                }
                else
                {
                    reportOri = pageReport.PaperOrientation;
                    orirocuMarginLeft = pageReport.LeftMargin.ToCentimeters(); // 设计模板左边距
                    orirocuMarginRight = pageReport.RightMargin.ToCentimeters();// 设计模板右边距
                }

                var curRptMarginTop = 0.0;
                var curRptMarginBottom = 0.0;
                var curRptMarginLeft = 0.0;
                var curRptMarginRight = 0.0;

                // Both branches take the four margins from the report setting.
                if (reportOri == PaperOrientation.Portrait && m_reportSetting.isVertical == true)//纵向
                {
                    curRptMarginTop = m_reportSetting.topMargins;
                    curRptMarginBottom = m_reportSetting.bottomMargins;
                    curRptMarginLeft = m_reportSetting.leftMargins;
                    curRptMarginRight = m_reportSetting.rightMargins;
                }
                else
                {
                    curRptMarginTop = m_reportSetting.topMargins;
                    curRptMarginBottom = m_reportSetting.bottomMargins;
                    curRptMarginLeft = m_reportSetting.leftMargins;
                    curRptMarginRight = m_reportSetting.rightMargins;
                }

                //当在窗体上编辑边距值后使得打印边距之和小于设计模型边距之和时，需要将打印边距重新布局
                //此处打印边距小于模板设置边距
                var rocuMarginSumOri = orirocuMarginLeft + orirocuMarginRight;
                const double eps = 0.01;

                // The same fallback as AddFile: a combined margin under 0.01 cm is replaced by the
                // template's width split evenly between left and right.
                if (curRptMarginLeft + curRptMarginRight < eps)//当边距都为0.0时对其进行设定
                {
                    curRptMarginLeft = rocuMarginSumOri / 2.0;
                    curRptMarginRight = rocuMarginSumOri - curRptMarginLeft;
                }

                GrapeCity.ActiveReports.PageReportModel.Length.Unit unit = PageReportModel.Length.Unit.Centimeter;
                // 添加文件
                if (pageReport.ReportSections.Count > 0)
                {
                    // Section 设置页面边距
                    var pageReportSection = pageReport.ReportSections[0].Page;
                    pageReportSection.TopMargin = new PageReportModel.Length(curRptMarginTop, unit);
                    pageReportSection.LeftMargin = new PageReportModel.Length(curRptMarginLeft, unit);
                    pageReportSection.BottomMargin = new PageReportModel.Length(curRptMarginBottom, unit);
                    pageReportSection.RightMargin = new PageReportModel.Length(curRptMarginRight, unit);
                }
                else if (pageReport.Body.ReportItems.Count > 0)
                {
                    // Body 设置页面边距
                    var bodyPageReportSection = (FixedPage)Convert.ChangeType(pageReport.Body.ReportItems[0], typeof(FixedPage));
                    if (bodyPageReportSection.Pages.Count > 0)
                    {
                        bodyPageReportSection.Pages[0].TopMargin = new PageReportModel.Length(curRptMarginTop, unit);
                        bodyPageReportSection.Pages[0].LeftMargin = new PageReportModel.Length(curRptMarginLeft, unit);
                        bodyPageReportSection.Pages[0].RightMargin = new PageReportModel.Length(curRptMarginRight, unit);
                        bodyPageReportSection.Pages[0].BottomMargin = new PageReportModel.Length(curRptMarginBottom, unit);
                    }
                }

                var paramCount = pageReport.ReportParameters.Count;
                // Parameters are filled as in the base ReloadReport, using currentPageNumber from
                // earlier calls and totalPageNumber from AddFile.
                if (paramCount >= 3 && m_reportSetting.continousPaperNumber)
                {
                    pageReport.ReportParameters[0].DefaultValue.Values.Add("1");
                    pageReport.ReportParameters[1].DefaultValue.Values.Add(currentPageNumber.ToString());
                    pageReport.ReportParameters[2].DefaultValue.Values.Add(totalPageNumber.ToString());
                }

                if (paramCount >= 4 && !string.IsNullOrEmpty(m_reportSetting.warterMarkText))
                {
                    pageReport.ReportParameters[3].DefaultValue.Values.Add(m_reportSetting.warterMarkText);
                }

                if (paramCount >= 5 && !string.IsNullOrEmpty(m_reportSetting.warterMarkFile))
                {
                    pageReport.ReportParameters[4].DefaultValue.Values.Add(m_reportSetting.warterMarkFile);
                }



                // 执行文件
                this.reports[searchReportName].Run();

                // 将报表文件打开，读取报表的信息
                var rdfExportSet = new GrapeCity.ActiveReports.Export.Rdf.Settings();
                var rdfExport = new RdfRenderingExtension();
                MemoryStreamProvider workStream = new MemoryStreamProvider();

                // Reset before rendering so LocateData can flag this run as empty.
                isEmptyReport = false;
                this.reports[searchReportName].Document.Render(rdfExport, workStream, rdfExportSet);

                // 将报表释放掉，节约内存
                this.reports[searchReportName].Dispose();

                // A blank report dropped here leaves currentPageNumber and the document unchanged.
                if (isEmptyReport && m_reportSetting.filterBlankReport == true)
                {
                    return;
                }


                MemoryStream ms = new MemoryStream();
                workStream.GetPrimaryStream().OpenStream().CopyTo(ms);
                // Rewound so SectionDocument.Load reads the copied RDF data from the start.
                ms.Position = 0;

                SectionDocument doc = new SectionDocument();
                doc.Load(ms);

                for (int lp_count = 0; lp_count < doc.Pages.Count; lp_count++)
                {
                    // Any page wider than 10 units in the document's page size is set to landscape
                    // orientation before it is added.
                    if (doc.Pages[lp_count].Size.Width > 10.0f)
                        doc.Pages[lp_count].Orientation = PageOrientation.Landscape;
                }
                // Counts the pages actually rendered here, so later reports' page parameters
                // follow what was printed rather than the AddFile count.
                this.currentPageNumber += doc.Pages.Count;
                document.Pages.AddRange(doc.Pages);
            }
            catch (System.Exception ex)
            {
            }

        }


    }
}
