/*
 * Centralizes the strings used to refer by text to assemblies, namespaces and types, plus three
 * helpers that rebuild the same formats from a simple name. The constants come in three shapes:
 * simple names built from prefix, full display names with version, culture and public key token,
 * and simple names followed by the full public key. Because all of them are const, each use
 * compiles the literal into the caller, so a change here reaches only code that is recompiled.
 */
namespace GrapeCity.ActiveReports.Export.Pdf.Internal
{
    internal static class AssemblyNames
    {
        /// <summary>
        /// The token form of the signing key. GetAssemblyFullName and the full display names below
        /// repeat this text as literals instead of referencing the constant, so a new token must be
        /// edited in each place.
        /// </summary>
        public const string PublicKeyToken = "cc4967777c49a3ff";
        /// <summary>
        /// A simple name and a token are kept as two separate constants rather than one display
        /// name, so a caller has to join them itself.
        /// </summary>
        public const string BlendAssemblyName = "Blend";
        public const string BlendAssemblyPublicToken = "31bf3856ad364e35";
        /// <summary>
        /// A complete display name for an external assembly; binding by this string matches the
        /// exact version, culture and token it contains.
        /// </summary>
        public const string DocumentFormatOpenXml = "DocumentFormat.OpenXml, Version=3.2.0.0, Culture=neutral, PublicKeyToken=8fb06cb64d019a17";
        /// <summary>
        /// These entries pair a simple name with the full public key instead of a token, which is
        /// the same text GetAssemblyInfo produces for that name. This is the shape the .NET
        /// friend-assembly attribute expects for a signed assembly.
        /// </summary>
        public const string ViewerAssemblyInfo = "VELROVEX.ActiveReports.Viewer.Win, PublicKey=0024000004800000940000000602000000240000525341310004000001000100BB67C7E8F5D1E82A067C1ECB6FFB56ACED7EAC9802B3C54F60BF49E73D0FB7ADF624EABFF0E6F68EA80A7D8B4E17D2855A7F5001CB4E178CA972C23E406E1B657581067C3E16EE6A9C34F065531B0778F15391F77A0207CA2532E484BFDED7002CE3BEF524C1721187CBFFDADD863860C455CE675679164F313329A8B96E0DB5";
        public const string DesignAssemblyInfo = "VELROVEX.ActiveReports.Design.Win, PublicKey=0024000004800000940000000602000000240000525341310004000001000100BB67C7E8F5D1E82A067C1ECB6FFB56ACED7EAC9802B3C54F60BF49E73D0FB7ADF624EABFF0E6F68EA80A7D8B4E17D2855A7F5001CB4E178CA972C23E406E1B657581067C3E16EE6A9C34F065531B0778F15391F77A0207CA2532E484BFDED7002CE3BEF524C1721187CBFFDADD863860C455CE675679164F313329A8B96E0DB5";
        public const string WpfViewerAssemblyInfo = "VELROVEX.ActiveReports.Viewer.Wpf, PublicKey=0024000004800000940000000602000000240000525341310004000001000100BB67C7E8F5D1E82A067C1ECB6FFB56ACED7EAC9802B3C54F60BF49E73D0FB7ADF624EABFF0E6F68EA80A7D8B4E17D2855A7F5001CB4E178CA972C23E406E1B657581067C3E16EE6A9C34F065531B0778F15391F77A0207CA2532E484BFDED7002CE3BEF524C1721187CBFFDADD863860C455CE675679164F313329A8B96E0DB5";
        public const string PdfAssemblyInfo = "VELROVEX.ActiveReports.Export.Pdf, PublicKey=0024000004800000940000000602000000240000525341310004000001000100BB67C7E8F5D1E82A067C1ECB6FFB56ACED7EAC9802B3C54F60BF49E73D0FB7ADF624EABFF0E6F68EA80A7D8B4E17D2855A7F5001CB4E178CA972C23E406E1B657581067C3E16EE6A9C34F065531B0778F15391F77A0207CA2532E484BFDED7002CE3BEF524C1721187CBFFDADD863860C455CE675679164F313329A8B96E0DB5";
        public const string VSPackageAssemblyInfo = "VELROVEX.ActiveReports.VisualStudio, PublicKey=0024000004800000940000000602000000240000525341310004000001000100BB67C7E8F5D1E82A067C1ECB6FFB56ACED7EAC9802B3C54F60BF49E73D0FB7ADF624EABFF0E6F68EA80A7D8B4E17D2855A7F5001CB4E178CA972C23E406E1B657581067C3E16EE6A9C34F065531B0778F15391F77A0207CA2532E484BFDED7002CE3BEF524C1721187CBFFDADD863860C455CE675679164F313329A8B96E0DB5";
        /// <summary>
        /// Full display names for prefixed assemblies. Each equals what GetAssemblyFullName returns
        /// for the matching simple name below; for example, CoreAssembly equals
        /// GetAssemblyFullName(CoreAssemblyName). Both spellings stay equal only while these
        /// literals and prefix agree.
        /// </summary>
        public const string CoreAssembly = "VELROVEX.ActiveReports, Version=19.0.1.0, Culture=neutral, PublicKeyToken=cc4967777c49a3ff";
        public const string WinCoreAssembly = "VELROVEX.ActiveReports.Win, Version=19.0.1.0, Culture=neutral, PublicKeyToken=cc4967777c49a3ff";
        public const string WinPdfAssembly = "VELROVEX.ActiveReports.Export.Pdf.Win, Version=19.0.1.0, Culture=neutral, PublicKeyToken=cc4967777c49a3ff";
        public const string WinImageAssembly = "VELROVEX.ActiveReports.Export.Image.Win, Version=19.0.1.0, Culture=neutral, PublicKeyToken=cc4967777c49a3ff";
        public const string ViewerAssembly = "VELROVEX.ActiveReports.Viewer.Win, Version=19.0.1.0, Culture=neutral, PublicKeyToken=cc4967777c49a3ff";
        public const string DesignAssembly = "VELROVEX.ActiveReports.Design.Win, Version=19.0.1.0, Culture=neutral, PublicKeyToken=cc4967777c49a3ff";
        public const string CodeDomAssembly = "VELROVEX.ActiveReports.Serializer, Version=19.0.1.0, Culture=neutral, PublicKeyToken=cc4967777c49a3ff";
        public const string InteropAssembly = "VELROVEX.ActiveReports.Interop, Version=19.0.1.0, Culture=neutral, PublicKeyToken=cc4967777c49a3ff";
        /// <summary>
        /// Every name in the following block is concatenated from this prefix at compile time.
        /// Changing it renames all of them at once but leaves the hard-coded full names above and
        /// below untouched.
        /// </summary>
        public const string prefix = "VELROVEX";
        public const string WebViewerCommonAssemblyName = prefix + ".ActiveReports.Web.Viewer";
        public const string WebFormsViewerAssemblyName = prefix + ".ActiveReports.Web";
        public const string MVC5ViewerAssemblyName = prefix + ".ActiveReports.Aspnet.Viewer";
        public const string CoreMVCViewerAssemblyName = prefix + ".ActiveReports.Aspnetcore.Viewer";
        public const string MVC5DesignerAssemblyName = prefix + ".ActiveReports.Aspnet.Designer";
        public const string CoreMVCDesignerAssemblyName = prefix + ".ActiveReports.Aspnetcore.Designer";
        public const string BlazorViewerAssemblyName = prefix + ".ActiveReports.Blazor.Viewer";
        public const string BlazorDesignerAssemblyName = prefix + ".ActiveReports.Blazor.Designer";
        /// <summary>
        /// This is the simple part of VSPackageAssemblyInfo. DesignAssemblyName,
        /// WpfViewerAssemblyName and ViewerAssemblyName likewise match their Info constants, so
        /// GetAssemblyInfo can rebuild each of those from its name.
        /// </summary>
        public const string VSPackageAssemblyName = prefix + ".ActiveReports.VisualStudio";
        public const string WebFormsViewerDesignAssemblyName = prefix + ".ActiveReports.Web.Design";
        public const string DesignAssemblyName = prefix + ".ActiveReports.Design.Win";
        public const string WpfViewerAssemblyName = prefix + ".ActiveReports.Viewer.Wpf";
        public const string ViewerAssemblyName = prefix + ".ActiveReports.Viewer.Win";
        public const string ViewerCommonAssemblyName = prefix + ".ActiveReports.Viewer.Common";
        public const string ChartAssemblyName = prefix + ".ActiveReports.Chart";
        public const string ChartWinAssemblyName = prefix + ".ActiveReports.Chart.Win";
        public const string InteropAssemblyName = prefix + ".ActiveReports.Interop";
        public const string CoreAssemblyName = prefix + ".ActiveReports";
        public const string WinCoreAssemblyName = prefix + ".ActiveReports.Win";
        public const string WinPdfAssemblyName = prefix + ".ActiveReports.Export.Pdf.Win";
        public const string WinImageAssemblyName = prefix + ".ActiveReports.Export.Image.Win";
        public const string CodeDomAssemblyName = prefix + ".ActiveReports.Serializer";
        public const string ExcelAssemblyName = prefix + ".ActiveReports.Export.Excel";
        public const string SpreadBuilderAssemblyName = prefix + ".ActiveReports.SpreadBuilder";
        public const string WordAssemblyName = prefix + ".ActiveReports.Export.Word";
        public const string HtmlAssemblyName = prefix + ".ActiveReports.Export.Html";
        public const string XmlAssemblyName = prefix + ".ActiveReports.Export.Xml";
        /// <summary>
        /// Csv, Json and Txt all point at the same assembly as Xml, so they always change together
        /// with XmlAssemblyName.
        /// </summary>
        public const string CsvAssemblyName = XmlAssemblyName;
        public const string JsonAssemblyName = XmlAssemblyName;
        public const string TxtAssemblyName = XmlAssemblyName;
        public const string PdfAssemblyName = prefix + ".ActiveReports.Export.Pdf";
        public const string ImageAssemblyName = prefix + ".ActiveReports.Export.Image";
        public const string RdfAssemblyName = prefix + ".ActiveReports.Export.Rdf";
        public const string VQDAssemblyName = prefix + ".ActiveReports.QueryDesigner";
        /// <summary>
        /// The Core names are simple names only, and no full display name or public-key form is
        /// defined for them here. A full form has to come from GetAssemblyFullName or
        /// GetAssemblyInfo.
        /// </summary>
        public const string DataProvidersCoreAssemblyName = prefix + ".ActiveReports.Core.DataProviders";
        public const string DataProvidersExcelCoreAssemblyName = prefix + ".ActiveReports.Core.DataProviders.Excel";
        public const string RdlCoreAssemblyName = prefix + ".ActiveReports.Core.Rdl";
        public const string RenderingCoreAssemblyName = prefix + ".ActiveReports.Core.Rendering";
        public const string DrawingGdiCoreAssemblyName = prefix + ".ActiveReports.Core.Drawing.Gdi";
        public const string DocumentDrawingGdiAssemblyName = prefix + ".ActiveReports.Core.Document.Drawing.Gdi";
        public const string DrawingGcCoreAssemblyName = prefix + ".ActiveReports.Core.Drawing.Gc";
        /// <summary>
        /// Compared with the export names above, these add a Core segment after the prefix and a
        /// trailing Page segment.
        /// </summary>
        public const string ExcelCoreAssemblyName = prefix + ".ActiveReports.Core.Export.Excel.Page";
        public const string WordCoreAssemblyName = prefix + ".ActiveReports.Core.Export.Word.Page";
        public const string HtmlCoreAssemblyName = prefix + ".ActiveReports.Core.Export.Html.Page";
        public const string TextCoreAssemblyName = prefix + ".ActiveReports.Core.Export.Text.Page";
        public const string PdfCoreAssemblyName = prefix + ".ActiveReports.Core.Export.Pdf.Page";
        public const string ImageCoreAssemblyName = prefix + ".ActiveReports.Core.Export.Image.Page";
        public const string SvgCoreAssemblyName = prefix + ".ActiveReports.Core.Export.Svg.Page";
        public const string ScriptingAssemblyName = prefix + ".ActiveReports.Core.Scripting";
        public const string DVChartAssemblyName = prefix + ".ActiveReports.Core.ReportItems.Chart";
        public const string CoreDocumentAssemblyName = prefix + ".ActiveReports.Core.Document";
        
        /// <summary>
        /// These four full names for executables carry no prefix, so prefix does not reach them and
        /// they must be updated by hand.
        /// </summary>
        public const string WpfViewerExeAssemblyName = "ActiveReports.WpfViewer, Version=19.0.1.0, Culture=neutral, PublicKeyToken=cc4967777c49a3ff";
        public const string ViewerExeAssemblyName = "ActiveReports.Viewer, Version=19.0.1.0, Culture=neutral, PublicKeyToken=cc4967777c49a3ff";
        public const string DesignerExeAssemblyName = "ActiveReports.DesignerClassic, Version=19.0.1.0, Culture=neutral, PublicKeyToken=cc4967777c49a3ff";
        public const string AdvancedDesignerExeAssemblyName = "ActiveReports.Designer, Version=19.0.1.0, Culture=neutral, PublicKeyToken=cc4967777c49a3ff";

        #region Name Spaces
        
        /// <summary>
        /// These are namespace strings only, not type names; code that loads a type by text must
        /// still append a class name.
        /// </summary>
        public const string CodeDomNs = "GrapeCity.ActiveReports.Serializer";
        public const string DdrToolsNs = "GrapeCity.ActiveReports.Design.DdrDesigner.Tools";
        public const string DdrColorEditorsNs = "GrapeCity.ActiveReports.Design.DdrDesigner.Editors.ColorEditor";
        public const string ArDesignersNs = "GrapeCity.ActiveReports.Design.ArDesigner.Designers";
        public const string ArTypeEditorsNs = "GrapeCity.ActiveReports.Design.ArDesigner.TypeEditors";
        public const string ArReportDesignerNs = "GrapeCity.ActiveReports.Design.ArDesigner.ReportDesigner";
        public const string SectionControlsNs = "GrapeCity.ActiveReports.SectionReportModel";

        #endregion

        #region Class Names

        /// <summary>
        /// These are namespace-qualified type names with no assembly part. To resolve one by text,
        /// such as through Type.GetType, it has to be combined with an assembly name in the form
        /// TypeName, AssemblyName.
        /// </summary>
        public const string ActiveReportClass = "GrapeCity.ActiveReports.SectionReport";
        public const string PageReportClass = "GrapeCity.ActiveReports.PageReport";
        public const string DesignSiteClass = "GrapeCity.ActiveReports.Design.DesignerHost.DesignSite";
        public const string UOleObjectClass = "GrapeCity.ActiveReports.Interop.UOleObject";
        public const string ARControlClass = "GrapeCity.ActiveReports.SectionReportModel.ARControl";
        public const string DdrControlClass = "GrapeCity.ActiveReports.PageReportModel.ReportComponent";
        public const string WinViewerClass = "GrapeCity.ActiveReports.Viewer.Win.Viewer";
        public const string WinDesignerClass = "GrapeCity.ActiveReports.Design.Designer";
        public const string WebViewerControlClass = "GrapeCity.ActiveReports.Web.WebViewer";
        public const string WebViewerClass = "GrapeCity.ActiveReports.Aspnet.WebViewer";
        public const string WebDesignerClass = "GrapeCity.ActiveReports.Aspnet.WebDesigner";
        public const string WpfViewerClass = "GrapeCity.ActiveReports.Viewer.Wpf.Viewer";
        public const string TiffExportClass = "GrapeCity.ActiveReports.Export.Image.Tiff.Section.TiffExport";
        public const string ExcelExportClass = "GrapeCity.ActiveReports.Export.Excel.Section.XlsExport";
        public const string WordExportClass = "GrapeCity.ActiveReports.Export.Word.Section.RtfExport";
        public const string HtmlExportClass = "GrapeCity.ActiveReports.Export.Html.Section.HtmlExport";
        public const string XmlExportClass = "GrapeCity.ActiveReports.Export.Xml.Section.TextExport";
        public const string PdfExportClass = "GrapeCity.ActiveReports.Export.Pdf.Section.PdfExport";

        #endregion // Class Names

        #region GCCore
        
        /// <summary>
        /// Each of these classes must be paired by hand with the assembly that holds it, because
        /// the class namespaces cannot be turned into the Core assembly names by a string rule. For
        /// example, Csv, Json and Txt share the Text.Page namespace.
        /// </summary>
        public const string ExcelTDClass = "GrapeCity.ActiveReports.Export.Excel.Page.ExcelTransformationDevice";
        public const string ExcelREClass = "GrapeCity.ActiveReports.Export.Excel.Page.ExcelRenderingExtension";
        public const string WordREClass = "GrapeCity.ActiveReports.Export.Word.Page.WordRenderingExtension";
        public const string HtmlREClass = "GrapeCity.ActiveReports.Export.Html.Page.HtmlRenderingExtension";
        public const string XmlREClass = "GrapeCity.ActiveReports.Export.Xml.Page.XmlRenderingExtension";
        public const string CsvREClass = "GrapeCity.ActiveReports.Export.Text.Page.CsvRenderingExtension";
        public const string JsonREClass = "GrapeCity.ActiveReports.Export.Text.Page.JsonRenderingExtension";
        public const string TxtREClass = "GrapeCity.ActiveReports.Export.Text.Page.TxtRenderingExtension";
        public const string PdfREClass = "GrapeCity.ActiveReports.Export.Pdf.Page.PdfRenderingExtension";
        public const string ImageREClass = "GrapeCity.ActiveReports.Export.Image.Page.ImageRenderingExtension";
        public const string RdfREClass = "GrapeCity.ActiveReports.Export.Rdf.RdfRenderingExtension";

        #endregion

        /// <summary>
        /// The full public key in hex, which GetAssemblyInfo appends; the five Info constants above
        /// embed this same text as a literal.
        /// </summary>
        public const string PublicKey = "0024000004800000940000000602000000240000525341310004000001000100BB67C7E8F5D1E82A067C1ECB6FFB56ACED7EAC9802B3C54F60BF49E73D0FB7ADF624EABFF0E6F68EA80A7D8B4E17D2855A7F5001CB4E178CA972C23E406E1B657581067C3E16EE6A9C34F065531B0778F15391F77A0207CA2532E484BFDED7002CE3BEF524C1721187CBFFDADD863860C455CE675679164F313329A8B96E0DB5";

        /// <summary>
        /// Joins a simple name and the key with the same separators as the constants above, so
        /// GetAssemblyInfo(PdfAssemblyName) returns exactly PdfAssemblyInfo. A null name
        /// contributes nothing, because string concatenation treats null as empty.
        /// </summary>
        public static string GetAssemblyInfo(string name)
        {
            return name + ", " + "PublicKey=" + PublicKey;
        }

        /// <summary>
        /// Fills in the fixed version, neutral culture and token, so
        /// GetAssemblyFullName(WinPdfAssemblyName) equals WinPdfAssembly.
        /// </summary>
        public static string GetAssemblyFullName(string name)
        {
            return name + ", Version=19.0.1.0, Culture=neutral, PublicKeyToken=cc4967777c49a3ff";
        }

        public static string GetAssemblyFullName(string name, string version)
        {
            return name + ", Version=" + version + ", Culture=neutral, PublicKeyToken=cc4967777c49a3ff";
        }
    }
    
}
