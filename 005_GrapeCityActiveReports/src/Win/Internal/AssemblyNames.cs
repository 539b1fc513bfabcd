/*
 * Holds string constants that name assemblies, namespaces and types as text, plus three helpers
 * that build assembly name strings. Names come in three forms: simple names built from the prefix
 * constant, full display names with version, culture and public key token, and names followed by a
 * full public key. The helpers rebuild the latter two forms from a simple name using
 * PublicKeyToken and PublicKey, so the literal strings and helper output agree only while their
 * version and token text match. Type and namespace strings are plain text, so nothing checks them
 * against real types, and a renamed type leaves its string stale.
 */
namespace GrapeCity.ActiveReports.Win.Internal
{
	/// <exclude/>
	internal static class AssemblyNames
	{
		/// <summary>
		/// Short form of the key. GetAssemblyFullName appends it after "PublicKeyToken=", and the
		/// literal full names below repeat the same text, so any change here must be copied into
		/// those literals by hand.
		/// </summary>
		public const string PublicKeyToken = "cc4967777c49a3ff";
		public const string BlendAssemblyName = "Blend";
		public const string BlendAssemblyPublicToken = "31bf3856ad364e35";
		/// <summary>
		/// A complete display name with its own token, unlike the names below that share
		/// PublicKeyToken. GetAssemblyFullName cannot produce it, because that helper always
		/// appends PublicKeyToken.
		/// </summary>
		public const string DocumentFormatOpenXml = "DocumentFormat.OpenXml, Version=3.2.0.0, Culture=neutral, PublicKeyToken=8fb06cb64d019a17";

		//current assemblies info
		public const string ViewerAssemblyInfo = "VELROVEX.ActiveReports.Viewer.Win, PublicKey=" + PublicKey;
		/// <summary>
		/// PublicKey may be referenced before its declaration because it is a const, and the
		/// compiler folds the concatenation into one constant string. Each of these equals
		/// GetAssemblyInfo applied to the matching simple name, but only the constant can be used
		/// where a compile-time value is required.
		/// </summary>
		public const string DesignAssemblyInfo = "VELROVEX.ActiveReports.Design.Win, PublicKey=" + PublicKey;
		public const string WpfViewerAssemblyInfo = "VELROVEX.ActiveReports.Viewer.Wpf, PublicKey=" + PublicKey;
		public const string PdfAssemblyInfo = "VELROVEX.ActiveReports.Export.Pdf, PublicKey=" + PublicKey;
		public const string VSPackageAssemblyInfo = "VELROVEX.ActiveReports.VisualStudio, PublicKey=" + PublicKey;

		//assemblies info
		public const string CoreAssembly = "VELROVEX.ActiveReports, Version=19.0.1.0, Culture=neutral, PublicKeyToken=cc4967777c49a3ff";
		public const string WinCoreAssembly = "VELROVEX.ActiveReports.Win, Version=19.0.1.0, Culture=neutral, PublicKeyToken=cc4967777c49a3ff";
		public const string WinPdfAssembly = "VELROVEX.ActiveReports.Export.Pdf.Win, Version=19.0.1.0, Culture=neutral, PublicKeyToken=cc4967777c49a3ff";
		public const string WinImageAssembly = "VELROVEX.ActiveReports.Export.Image.Win, Version=19.0.1.0, Culture=neutral, PublicKeyToken=cc4967777c49a3ff";
		public const string ViewerAssembly = "VELROVEX.ActiveReports.Viewer.Win, Version=19.0.1.0, Culture=neutral, PublicKeyToken=cc4967777c49a3ff";
		public const string DesignAssembly = "VELROVEX.ActiveReports.Design.Win, Version=19.0.1.0, Culture=neutral, PublicKeyToken=cc4967777c49a3ff";
		public const string CodeDomAssembly = "VELROVEX.ActiveReports.Serializer, Version=19.0.1.0, Culture=neutral, PublicKeyToken=cc4967777c49a3ff";
		public const string InteropAssembly = "VELROVEX.ActiveReports.Interop, Version=19.0.1.0, Culture=neutral, PublicKeyToken=cc4967777c49a3ff";

		//current assemblies public key
		public const string PublicKey = "0024000004800000940000000602000000240000525341310004000001000100BB67C7E8F5D1E82A067C1ECB6FFB56ACED7EAC9802B3C54F60BF49E73D0FB7ADF624EABFF0E6F68EA80A7D8B4E17D2855A7F5001CB4E178CA972C23E406E1B657581067C3E16EE6A9C34F065531B0778F15391F77A0207CA2532E484BFDED7002CE3BEF524C1721187CBFFDADD863860C455CE675679164F313329A8B96E0DB5";

		//current assemblies name
		public const string prefix = "VELROVEX";
		/// <summary>
		/// These names are spelled out in full rather than concatenated from prefix, although they
		/// produce the same text. Changing prefix does not update them, so they must be edited by
		/// hand.
		/// </summary>
		public const string WebViewerCommonAssemblyName = "VELROVEX.ActiveReports.Web.Viewer";
		public const string WebFormsViewerAssemblyName = "VELROVEX.ActiveReports.Web";
		public const string MVC5ViewerAssemblyName = "VELROVEX.ActiveReports.Aspnet.Viewer";
		public const string CoreMVCViewerAssemblyName = "VELROVEX.ActiveReports.Aspnetcore.Viewer";
		public const string MVC5DesignerAssemblyName = "VELROVEX.ActiveReports.Aspnet.Designer";
		public const string CoreMVCDesignerAssemblyName = "VELROVEX.ActiveReports.Aspnetcore.Designer";
		public const string BlazorViewerAssemblyName = "VELROVEX.ActiveReports.Blazor.Viewer";
		public const string BlazorDesignerAssemblyName = "VELROVEX.ActiveReports.Blazor.Designer";
		/// <summary>
		/// Concatenating two const strings is itself constant, so names built from prefix can still
		/// appear in attributes and switch labels.
		/// </summary>
		public const string VSPackageAssemblyName = prefix + ".ActiveReports.VisualStudio";
		public const string WebFormsViewerDesignAssemblyName = "VELROVEX.ActiveReports.Web.Design";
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
		public const string CsvAssemblyName = prefix + ".ActiveReports.Export.Xml";
		public const string JsonAssemblyName = prefix + ".ActiveReports.Export.Xml";
		public const string TxtAssemblyName = prefix + ".ActiveReports.Export.Xml";
		public const string PdfAssemblyName = prefix + ".ActiveReports.Export.Pdf";
		public const string ImageAssemblyName = prefix + ".ActiveReports.Export.Image";
		public const string RdfAssemblyName = prefix + ".ActiveReports.Export.Rdf";
		public const string VQDAssemblyName = prefix + ".ActiveReports.QueryDesigner";
		public const string DataProvidersCoreAssemblyName = prefix + ".ActiveReports.Core.DataProviders";
		public const string DataProvidersExcelCoreAssemblyName = prefix + ".ActiveReports.Core.DataProviders.Excel";
		public const string RdlCoreAssemblyName = prefix + ".ActiveReports.Core.Rdl";
		public const string RenderingCoreAssemblyName = prefix + ".ActiveReports.Core.Rendering";
		public const string DrawingGdiCoreAssemblyName = prefix + ".ActiveReports.Core.Drawing.Gdi";
		public const string DocumentDrawingGdiAssemblyName = prefix + ".ActiveReports.Core.Document.Drawing.Gdi";
		public const string DrawingGcCoreAssemblyName = prefix + ".ActiveReports.Core.Drawing.Gc";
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
		/// These executable names lack the prefix, so GetAssemblyFullName on a prefixed simple name
		/// never produces them. Their version and token must be kept equal to that helper's output
		/// by hand.
		/// </summary>
		public const string WpfViewerExeAssemblyName = "ActiveReports.WpfViewer, Version=19.0.1.0, Culture=neutral, PublicKeyToken=cc4967777c49a3ff";
		public const string ViewerExeAssemblyName = "ActiveReports.Viewer, Version=19.0.1.0, Culture=neutral, PublicKeyToken=cc4967777c49a3ff";
		public const string DesignerExeAssemblyName = "ActiveReports.DesignerClassic, Version=19.0.1.0, Culture=neutral, PublicKeyToken=cc4967777c49a3ff";
		public const string AdvancedDesignerExeAssemblyName = "ActiveReports.Designer, Version=19.0.1.0, Culture=neutral, PublicKeyToken=cc4967777c49a3ff";

		//current types namespaces
		public const string CodeDomNs = "GrapeCity.ActiveReports.Serializer";
		/// <summary>
		/// These are namespace strings only. Joining one with a type name and then with an assembly
		/// name from above gives an assembly-qualified type name.
		/// </summary>
		public const string DdrToolsNs = "GrapeCity.ActiveReports.Design.DdrDesigner.Tools";
		public const string DdrColorEditorsNs = "GrapeCity.ActiveReports.Design.DdrDesigner.Editors.ColorEditor";
		public const string ArDesignersNs = "GrapeCity.ActiveReports.Design.ArDesigner.Designers";
		public const string ArTypeEditorsNs = "GrapeCity.ActiveReports.Design.ArDesigner.TypeEditors";
		public const string ArReportDesignerNs = "GrapeCity.ActiveReports.Design.ArDesigner.ReportDesigner";

		//current controls namespace
		public const string SectionControlsNs = "GrapeCity.ActiveReports.SectionReportModel";
		/// <summary>
		/// Fully qualified type names with no assembly part. Given only such a name, Type.GetType
		/// searches the calling assembly and the core library. Finding a type in another assembly
		/// therefore needs an assembly name appended, such as one of the full names above.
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

		//current export plugins
		public const string TiffExportClass = "GrapeCity.ActiveReports.Export.Image.Tiff.Section.TiffExport";
		public const string ExcelExportClass = "GrapeCity.ActiveReports.Export.Excel.Section.XlsExport";
		public const string WordExportClass = "GrapeCity.ActiveReports.Export.Word.Section.RtfExport";
		public const string HtmlExportClass = "GrapeCity.ActiveReports.Export.Html.Section.HtmlExport";
		public const string XmlExportClass = "GrapeCity.ActiveReports.Export.Xml.Section.TextExport";
		public const string PdfExportClass = "GrapeCity.ActiveReports.Export.Pdf.Section.PdfExport";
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

		/// <summary>
		/// Example: GetAssemblyInfo(ViewerAssemblyName) returns the same text as the
		/// ViewerAssemblyInfo constant, because both join the name, ", PublicKey=" and PublicKey. A
		/// null name yields a string beginning with ", PublicKey=", because string concatenation
		/// treats null as empty.
		/// </summary>
		public static string GetAssemblyInfo(string name) => name + ", PublicKey=" + PublicKey;

		/// <summary>
		/// Version and culture are fixed to the same values as the literal full names above. For a
		/// prefixed simple name this rebuilds the matching constant; for example, CoreAssemblyName
		/// gives exactly CoreAssembly.
		/// </summary>
		public static string GetAssemblyFullName(string name) => name + ", Version=19.0.1.0, Culture=neutral, PublicKeyToken=" + PublicKeyToken;

		public static string GetAssemblyFullName(string name, string version) => name + ", Version=" + version + ", Culture=neutral, PublicKeyToken=" + PublicKeyToken;
	}
}
