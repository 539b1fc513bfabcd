namespace GrapeCity.ActiveReports.Viewer.Wpf.Internal
{
    internal static class AssemblyNames
    {
        public const string WpfSurfaceAssemblyName = "" + @"WpfSurface";

        public const string XDesProcAssemblyName = "" + @"XDesProc";

        public const string DesignToolsServerAssemblyName = "" + @"DesignToolsServer";

        public const string BlendAssemblyName = "" + @"Blend";

        public const string BlendAssemblyPublicToken = "" + @"31bf3856ad364e35";

        public const string PublicKeyToken = "" + @"cc4967777c49a3ff";

        public const string PublicKey = "" + @"0024000004800000940000000602000000240000525341310004000001000100BB67C7E8F5D1E82A067C1ECB6FFB56ACED7EAC9802B3C54F60BF49E73D0FB7ADF624EABFF0E6F68EA80A7D8B4E17D2855A7F5001CB4E178CA972C23E406E1B657581067C3E16EE6A9C34F065531B0778F15391F77A0207CA2532E484BFDED7002CE3BEF524C1721187CBFFDADD863860C455CE675679164F313329A8B96E0DB5";

        public const string prefix = "" + @"VELROVEX";

        public const string WpfViewerExeAssemblyName = "" + @"ActiveReports.WpfViewer";

        public const string ViewerExeAssemblyName = "" + @"ActiveReports.Viewer";

        public const string DesignerExeAssemblyName = "" + @"ActiveReports.DesignerClassic";

        public const string AdvancedDesignerExeAssemblyName = "" + @"ActiveReports.Designer";

        public const string ViewerAssemblyInfo = "" + @"VELROVEX.ActiveReports.Viewer.Win, " + @"PublicKey=" + PublicKey;

        public const string DesignAssemblyInfo = "" + @"VELROVEX.ActiveReports.Design.Win, " + @"PublicKey=" + PublicKey;

        public const string WpfViewerAssemblyInfo = "" + @"VELROVEX.ActiveReports.Viewer.Wpf, " + @"PublicKey=" + PublicKey;

        public const string PdfAssemblyInfo = "" + @"VELROVEX.ActiveReports.Export.Pdf, " + @"PublicKey=" + PublicKey;

        public const string VSPackageAssemblyInfo = "" + @"VELROVEX.ActiveReports.VisualStudio, " + @"PublicKey=" + PublicKey;

        public const string LicensingWinAssemblyInfo = "" + @"VELROVEX.ActiveReports.Licensing.Win, " + @"PublicKey=" + PublicKey;

        public const string LicensingWebAssemblyInfo = "" + @"VELROVEX.ActiveReports.Licensing.Web, " + @"PublicKey=" + PublicKey;
    }
}
