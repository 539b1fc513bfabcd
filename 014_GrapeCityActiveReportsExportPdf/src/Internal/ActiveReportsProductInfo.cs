using System;
using System.Reflection;
using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace GrapeCity.ActiveReports.Export.Pdf.Internal
{
	/// <summary>
	/// Provides assembly-level information.
	/// </summary>
	internal static class ActiveReportsProductInfo
	{
		/// <summary>
		/// The major assembly version number.
		/// </summary>
		public static int MajorVersion;
		/// <summary>
		/// The product name.
		/// </summary>
		public const string ProductName = "ActiveReports";
		/// <summary>
		/// The company name.
		/// </summary>
		public static string CompanyName;
		/// <summary>
		/// The assembly copyright.
		/// </summary>
		public static string Copyright;
		/// <summary>
		/// The email for sales inquiries.
		/// </summary>
		public const string SalesEmail = "sales@vendor.example";
		/// <summary>
		/// The email for support inquiries.
		/// </summary>
		public const string SupportEmail = "support@vendor.example";
		/// <summary>
		/// The HKEY_LOCAL_MACHINE software registry key.
		/// </summary>
		public static string ActiveReportsKey;
		/// <summary>
		/// The software registry key prefix.
		/// </summary>
		public const string SoftwareKeyPrefix = @"SOFTWARE\";
		/// <summary>
		/// The 64-bit software registry key prefix.
		/// </summary>
		public const string Software64KeyPrefix = @"SOFTWARE\Wow6432Node\";

		private static string GetCopyright()
		{
			var co = System.Reflection.Assembly.GetExecutingAssembly().Location;
			if (string.IsNullOrEmpty(co))
				return null;
			var fileInfo = FileVersionInfo.GetVersionInfo(co);
			if (null == fileInfo)
				return null;
			return fileInfo.LegalCopyright;
		}

		static ActiveReportsProductInfo()
		{
			// Only the major version is kept, for example 19 for an assembly version of 19.0.1.0.
			var require = Assembly.GetExecutingAssembly().GetName().Version.Major;
			MajorVersion = require;
			
			// Company name is the text before the first dot of the assembly full name.
			CompanyName =  Assembly.GetExecutingAssembly().FullName.Split('.')[0];
			Copyright = GetCopyright();
			// For a major version of 19 this gives "<CompanyName>\ActiveReports\v19", meant to be
			// joined to one of the SOFTWARE prefixes.
			ActiveReportsKey = CompanyName + @"\ActiveReports\v" + MajorVersion;
		}
	}
}
