using System.ComponentModel;
using System.Globalization;
using System.Resources;

namespace GrapeCity.ActiveReports.Licensing
{
	/// <summary>
	/// A strongly-typed resource class for looking up localized licensing strings.
	/// </summary>
	[System.CodeDom.Compiler.GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
	[System.Diagnostics.DebuggerNonUserCode]
	internal class Strings
	{
		private static ResourceManager resourceMan;
		private static CultureInfo resourceCulture;

		internal Strings()
		{
		}

		/// <summary>
		/// Returns the cached ResourceManager instance used by this class.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal static ResourceManager ResourceManager
		{
			get
			{
				if (resourceMan == null)
					resourceMan = new ResourceManager("GrapeCity.ActiveReports.Licensing.Strings", typeof(Strings).Assembly);
				return resourceMan;
			}
		}

		/// <summary>
		/// Overrides the current thread's CurrentUICulture property for all resource lookups using this class.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal static CultureInfo Culture
		{
			get { return resourceCulture; }
			set { resourceCulture = value; }
		}

		internal static string ErrorCodeMessage
		{
			get { return ResourceManager.GetString("ErrorCodeMessage", resourceCulture); }
		}

		internal static string Exception_LicenseExpired
		{
			get { return ResourceManager.GetString("Exception_LicenseExpired", resourceCulture); }
		}

		internal static string Exception_LicenseInvalid
		{
			get { return ResourceManager.GetString("Exception_LicenseInvalid", resourceCulture); }
		}

		internal static string Exception_LicenseNotExist
		{
			get { return ResourceManager.GetString("Exception_LicenseNotExist", resourceCulture); }
		}

		internal static string Exception_NoLicense
		{
			get { return ResourceManager.GetString("Exception_NoLicense", resourceCulture); }
		}

		internal static string Exception_WebLicenseMessage
		{
			get { return ResourceManager.GetString("Exception_WebLicenseMessage", resourceCulture); }
		}
	}
}
