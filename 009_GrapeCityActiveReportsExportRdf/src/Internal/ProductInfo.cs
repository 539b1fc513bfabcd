/*
 * Holds product constants, some of them computed from the executing assembly when the type is
 * first initialized.
 */
using System;
using System.Reflection;
using System.Diagnostics;
using GrapeCity.ActiveReports.Configuration;
using GrapeCity.ActiveReports.Document.Section;
using GrapeCity.ActiveReports.Document.Drawing;
using GrapeCity.ActiveReports.Extensibility.Rendering.Components;
using GrapeCity.ActiveReports.Rendering.IO;
using GrapeCity.ActiveReports.Drawing;
using GrapeCity.ActiveReports.Drawing.Core;
namespace GrapeCity.ActiveReports.Export.Rdf.Internal
{
    internal static class ProductInfo
    {
        public const string ProductName = "ActiveReports";
        public const string SalesEmail = "sales@vendor.example";
        public const string SupportEmail = "support@vendor.example";
        public static int MajorVersion = Assembly.GetExecutingAssembly().GetName().Version.Major;

        /// <summary>
        /// This is the text before the first '.' in the assembly full name; a full name such as
        /// "A.B, Version=…" gives "A".
        /// </summary>
        public static string CompanyName = Assembly.GetExecutingAssembly().FullName.Split('.')[0];


        /// <summary>
        /// Computed once, during type initialization.
        /// </summary>
        public static string Copyright = GetCopyright();

        public const string SoftwareKeyPrefix = @"SOFTWARE\";
        public const string Software64KeyPrefix = @"SOFTWARE\Wow6432Node\";
        /// <summary>
        /// Static initializers run in textual order, so CompanyName and MajorVersion are set before
        /// this line; with company "A" and major version 17 the value is "A\ActiveReports\v17".
        /// </summary>
        public static string ActiveReportsKey = $@"{CompanyName}\ActiveReports\v{MajorVersion}";


        /// <summary>
        /// Get Copyright string from AssemblyInfo.
        /// </summary>
        private static string GetCopyright()
        {
            var assemblyLocation = Assembly.GetExecutingAssembly().Location;
            if (string.IsNullOrEmpty(assemblyLocation))
            {
                return null;
            }

            return FileVersionInfo.GetVersionInfo(assemblyLocation)?.LegalCopyright;

        }


    }
}
