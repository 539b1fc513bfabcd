namespace GrapeCity.ActiveReports.Viewer.Wpf.Internal
{
    internal static class BuildVersion
    {
        public const string Version = "" + @"19.0.1.0";

        public const string PackageVersion = "" + @"19.0.1";
    }

    internal static class ReleaseVersion
    {
        public const string Version = "" + @"19.0.1.0";

        public const string PackageVersion = "" + @"19.0.1";
    }
}
