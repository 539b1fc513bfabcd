using System.Diagnostics;
using System.Reflection;

namespace GrapeCity.ActiveReports.Export.Excel.Internal
{
    /// <summary>
    /// Version and company info constants
    /// </summary>
    internal static class ProductInfo
    {
        /// <summary>
        /// Full product name
        /// </summary>
        public const string ProductName = "ActiveReports";

        /// <summary>
        /// Sales email
        /// </summary>
        public const string SalesEmail = "sales@vendor.example";

        /// <summary>
        /// Support email
        /// </summary>
        public const string SupportEmail = "support@vendor.example";

        /// <summary>
        /// Major version
        /// </summary>
        public static int MajorVersion = Assembly.GetExecutingAssembly().GetName().Version.Major;

        /// <summary>
        /// The company name
        /// </summary>
        public static string CompanyName = Assembly.GetExecutingAssembly().FullName.Split('.')[0];

        /// <summary>
        /// Copyright message.
        /// </summary>
        public static string Copyright = GetCopyright();

        /// <summary>
        /// HKEY_LOCAL_MACHINE\Software key for the current ActiveReports version
        /// </summary>
        public static string ActiveReportsKey = CompanyName + "\\" + ProductName + "\\v" + MajorVersion;

        /// <summary>
        /// HKEY_LOCAL_MACHINE\Software key prefix
        /// </summary>
        public const string SoftwareKeyPrefix = @"SOFTWARE\";

        /// <summary>
        /// HKEY_LOCAL_MACHINE\Software\Wow6432Node key prefix
        /// </summary>
        public const string Software64KeyPrefix = @"SOFTWARE\Wow6432Node\";

        private static string GetCopyright()
        {
            var location = Assembly.GetExecutingAssembly().Location;
            if (string.IsNullOrEmpty(location))
                return null;
            // LegalCopyright comes from the file's version resource and may be null or empty if
            // that resource lacks it.
            return FileVersionInfo.GetVersionInfo(location)?.LegalCopyright;
        }
    }
}
