/*
 * Gives the PDF export its localized texts and default values by name: each static property asks
 * one shared ResourceManager for the string stored under a key equal to the property's name. The
 * manager is built on the first read of any property and kept for every later read, so callers
 * need no setup or call order. Strings are not cached here; each read looks the key up again with
 * the culture held in resourceCulture.
 */
using System.Globalization;
using System.Resources;

namespace GrapeCity.ActiveReports.Export.Pdf
{
	/// <summary>
	/// The texts and default values of the PDF export, read from Resources.resx.
	/// </summary>
	internal class Resources
	{
		/// <summary>
		/// Stays null until the ResourceManager getter first runs; the getter then creates it and
		/// keeps it.
		/// </summary>
		private static ResourceManager resourceMan;

		/// <summary>
		/// Nothing in this class sets it, so it stays null and GetString falls back to the current
		/// thread's UI culture on every read; the language therefore follows the culture of the
		/// thread reading a property.
		/// </summary>
		private static CultureInfo resourceCulture;

		internal Resources()
		{
		}

		/// <summary>
		/// The base name must match the embedded resource's full name in this assembly (namespace
		/// plus Resources), or lookups throw MissingManifestResourceException instead of returning
		/// text.
		/// </summary>
		internal static ResourceManager ResourceManager
		{
			get
			{
				if (resourceMan == null)
					resourceMan = new ResourceManager("GrapeCity.ActiveReports.Export.Pdf.Resources", typeof(Resources).Assembly);
				return resourceMan;
			}
		}

		/// <summary>
		/// GetString returns null when the resources hold no entry with this key, so callers get
		/// null rather than an exception for a missing value.
		/// </summary>
		internal static string ApplicationDefault => ResourceManager.GetString("ApplicationDefault", resourceCulture);

		internal static string FontFallbackDefault => ResourceManager.GetString("FontFallbackDefault", resourceCulture);

		internal static string NeverEmbedFontsDefault => ResourceManager.GetString("NeverEmbedFontsDefault", resourceCulture);

		internal static string ProductName => ResourceManager.GetString("ProductName", resourceCulture);

		/// <summary>
		/// Key strings are not checked at compile time; the property name and the key text must be
		/// kept equal by hand, since a typo in either compiles but yields null.
		/// </summary>
		internal static string DocumentToAddBeforeReportException => ResourceManager.GetString("DocumentToAddBeforeReportException", resourceCulture);

		internal static string DocumentToAddAfterReportException => ResourceManager.GetString("DocumentToAddAfterReportException", resourceCulture);

		internal static string Desc_Application => ResourceManager.GetString("Desc_Application", resourceCulture);

		internal static string Desc_Author => ResourceManager.GetString("Desc_Author", resourceCulture);

		internal static string Desc_CenterWindow => ResourceManager.GetString("Desc_CenterWindow", resourceCulture);

		internal static string Desc_DisplayMode => ResourceManager.GetString("Desc_DisplayMode", resourceCulture);

		internal static string Desc_DisplayTitle => ResourceManager.GetString("Desc_DisplayTitle", resourceCulture);

		internal static string Desc_FitWindow => ResourceManager.GetString("Desc_FitWindow", resourceCulture);

		internal static string Desc_HideMenuBar => ResourceManager.GetString("Desc_HideMenuBar", resourceCulture);

		internal static string Desc_HideToolbar => ResourceManager.GetString("Desc_HideToolbar", resourceCulture);

		internal static string Desc_HideWindowUI => ResourceManager.GetString("Desc_HideWindowUI", resourceCulture);

		internal static string Desc_Keywords => ResourceManager.GetString("Desc_Keywords", resourceCulture);

		internal static string Desc_OnlyForPrint => ResourceManager.GetString("Desc_OnlyForPrint", resourceCulture);

		internal static string Desc_Subject => ResourceManager.GetString("Desc_Subject", resourceCulture);

		internal static string Desc_Title => ResourceManager.GetString("Desc_Title", resourceCulture);

		/// <summary>
		/// These keys resolve through the same shared manager and culture as every other property
		/// here.
		/// </summary>
		internal static string SignatureLabel_Contact => ResourceManager.GetString("SignatureLabel_Contact", resourceCulture);

		internal static string SignatureLabel_DN => ResourceManager.GetString("SignatureLabel_DN", resourceCulture);

		internal static string SignatureLabel_Date => ResourceManager.GetString("SignatureLabel_Date", resourceCulture);

		internal static string SignatureLabel_Location => ResourceManager.GetString("SignatureLabel_Location", resourceCulture);

		internal static string SignatureLabel_Name => ResourceManager.GetString("SignatureLabel_Name", resourceCulture);

		internal static string SignatureLabel_Reason => ResourceManager.GetString("SignatureLabel_Reason", resourceCulture);
	}
}
