/*
 * Loads page report templates from disk and writes watermark parameters and page margins from a
 * ReportSetting into them before returning the report. LoadReport falls back to EmptyView.rdlx in
 * the same folder when the requested template is missing, and it logs and then rethrows any
 * failure. ApplyReportSettings sets the watermark parameters first and then calls
 * ApplyPageSettings, which may rotate the margin settings for landscape templates.
 * ValidateTemplate checks only the exact file, without that fallback.
 */
using System;
using System.IO;
using GrapeCity.ActiveReports;
using GrapeCity.ActiveReports.PageReportModel;

namespace ReportView
{
    /// <summary>
    /// 报表引擎服务
    /// </summary>
    public class ReportEngineService
    {
        private static readonly Lazy<ReportEngineService> _instance =
            new Lazy<ReportEngineService>(() => new ReportEngineService());

        public static ReportEngineService Instance => _instance.Value;

        private ReportEngineService()
        {
        }

        /// <summary>
        /// 加载报表文件
        /// </summary>
        /// <param name="templatePath">模板路径</param>
        /// <param name="templateName">模板名称</param>
        /// <param name="settings">报表设置</param>
        /// <returns>报表对象</returns>
        public PageReport LoadReport(string templatePath, string templateName, ReportSetting settings)
        {
            try
            {
                LoggingService.Instance.Debug($"Loading report: {templateName}");

                var fullPath = Path.Combine(templatePath, templateName);

                // Only one fallback is tried; if EmptyView.rdlx is also missing, the
                // FileNotFoundException reaches the catch below, is logged and is rethrown.
                if (!File.Exists(fullPath))
                {
                    LoggingService.Instance.Warning($"Report template not found: {fullPath}, using EmptyView.rdlx");
                    fullPath = Path.Combine(templatePath, "EmptyView.rdlx");

                    if (!File.Exists(fullPath))
                    {
                        throw new FileNotFoundException($"Template file not found: {fullPath}");
                    }
                }

                var report = new PageReport(new FileInfo(fullPath));

                // 应用报表设置
                ApplyReportSettings(report.Document.PageReport.Report, settings);

                LoggingService.Instance.Info($"Successfully loaded report: {templateName}");
                return report;
            }
            catch (Exception ex)
            {
                LoggingService.Instance.Error($"Failed to load report: {templateName}", ex);
                throw;
            }
        }

        /// <summary>
        /// 应用报表设置到报表参数
        /// </summary>
        private void ApplyReportSettings(GrapeCity.ActiveReports.PageReportModel.Report report, ReportSetting settings)
        {
            try
            {
                // 应用水印设置
                if (report.ReportParameters.Count > 3 && !string.IsNullOrEmpty(settings.warterMarkText))
                {
                    // Parameter 3 takes the watermark text and parameter 4 the watermark file.
                    // Each is cleared first, so the setting replaces the template defaults rather
                    // than adding to them. Each is changed only when the report has that parameter
                    // and the setting is non-empty.
                    report.ReportParameters[3].DefaultValue.Values.Clear();
                    report.ReportParameters[3].DefaultValue.Values.Add(
                        new GrapeCity.Enterprise.Data.Expressions.ExpressionInfo(settings.warterMarkText));
                }

                if (report.ReportParameters.Count > 4 && !string.IsNullOrEmpty(settings.warterMarkFile))
                {
                    report.ReportParameters[4].DefaultValue.Values.Clear();
                    report.ReportParameters[4].DefaultValue.Values.Add(
                        new GrapeCity.Enterprise.Data.Expressions.ExpressionInfo(settings.warterMarkFile));
                }

                // 设置页面边距
                ApplyPageSettings(report, settings);
            }
            catch (Exception ex)
            {
                LoggingService.Instance.Error("Failed to apply report settings", ex);
                throw;
            }
        }

        /// <summary>
        /// 应用页面设置（页边距等）
        /// </summary>
        private void ApplyPageSettings(GrapeCity.ActiveReports.PageReportModel.Report report, ReportSetting settings)
        {
            // Landscape is only a starting value; both branches below replace it with the
            // template's own orientation.
            PaperOrientation paperOrientation = PaperOrientation.Landscape;
            double leftMarginCm = 0, rightMarginCm = 0;

            if (report.ReportSections.Count > 0)
            {
                var section = report.ReportSections[0];
                paperOrientation = section.Page.PaperOrientation;
                leftMarginCm = section.Page.LeftMargin.ToCentimeters();
                rightMarginCm = section.Page.RightMargin.ToCentimeters();
            }
            else
            {
                paperOrientation = report.PaperOrientation;
                leftMarginCm = report.LeftMargin.ToCentimeters();
                rightMarginCm = report.RightMargin.ToCentimeters();
            }

            double topMarginCm, bottomMarginCm, leftMarginFinal, rightMarginFinal;

            // For a landscape template with isVertical set, the four settings rotate: left becomes
            // top, right becomes bottom, top becomes left and bottom becomes right. Settings of
            // top 1, bottom 2, left 3 and right 4 therefore give top 3, bottom 4, left 1 and right
            // 2.
            if (paperOrientation == PaperOrientation.Landscape && settings.isVertical)
            {
                topMarginCm = settings.leftMargins;
                bottomMarginCm = settings.rightMargins;
                leftMarginFinal = settings.topMargins;
                rightMarginFinal = settings.bottomMargins;
            }
            else
            {
                topMarginCm = settings.topMargins;
                bottomMarginCm = settings.bottomMargins;
                leftMarginFinal = settings.leftMargins;
                rightMarginFinal = settings.rightMargins;
            }

            var totalMarginCm = leftMarginCm + rightMarginCm;
            // If the two side margins sum to under 0.01 cm, the template's own side margins are
            // shared evenly: 2.5 and 1.5 give 2.0 each.
            if (leftMarginFinal + rightMarginFinal < 0.01)
            {
                leftMarginFinal = totalMarginCm / 2;
                rightMarginFinal = totalMarginCm - leftMarginFinal;
            }

            Length.Unit unit = Length.Unit.Centimeter;

            if (report.ReportSections.Count > 0)
            {
                var section0 = report.ReportSections[0];
                section0.Page.TopMargin = new Length(topMarginCm, unit);
                section0.Page.LeftMargin = new Length(leftMarginFinal, unit);
                section0.Page.RightMargin = new Length(rightMarginFinal, unit);
                section0.Page.BottomMargin = new Length(bottomMarginCm, unit);
            }
            else if (report.Body.ReportItems.Count > 0)
            {
                // When the first body item isn't a FixedPage the conversion throws;
                // ApplyReportSettings and LoadReport then log the error and rethrow it.
                var item0 = (FixedPage)Convert.ChangeType(report.Body.ReportItems[0], typeof(FixedPage));

                if (item0.Pages.Count > 0)
                {
                    item0.Pages[0].TopMargin = new Length(topMarginCm, unit);
                    item0.Pages[0].LeftMargin = new Length(leftMarginFinal, unit);
                    item0.Pages[0].RightMargin = new Length(rightMarginFinal, unit);
                    item0.Pages[0].BottomMargin = new Length(bottomMarginCm, unit);
                }
            }
        }

        /// <summary>
        /// 创建数据表
        /// </summary>
        public System.Data.DataTable CreateDataTable()
        {
            // Returns a new table with no columns or rows.
            return new System.Data.DataTable();
        }

        /// <summary>
        /// 验证报表模板是否存在
        /// </summary>
        public bool ValidateTemplate(string templatePath, string templateName)
        {
            // Unlike LoadReport, this checks only the named file, so it returns false even in
            // cases where LoadReport would fall back to EmptyView.rdlx.
            var fullPath = Path.Combine(templatePath, templateName);
            var exists = File.Exists(fullPath);

            if (!exists)
            {
                LoggingService.Instance.Warning($"Template validation failed: {fullPath}");
            }

            return exists;
        }
    }
}
