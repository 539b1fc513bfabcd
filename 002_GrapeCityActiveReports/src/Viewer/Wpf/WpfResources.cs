/*
 * Reads the viewer's texts by key through one resource manager, made on first use.
 */
using System.Globalization;
using System.Resources;

namespace GrapeCity.ActiveReports.Viewer.Wpf
{
	/// <summary>
	/// The texts of the WPF viewer, read from WpfResources.resx.
	/// </summary>
	public class WpfResources
	{
		private static ResourceManager resourceMan;

		/// <summary>
		/// Stays null in this code, so GetString looks texts up by the thread's current UI culture.
		/// </summary>
		private static CultureInfo resourceCulture;

		public static ResourceManager ResourceManager
		{
			get
			{
				if (resourceMan == null)
					resourceMan = new ResourceManager("GrapeCity.ActiveReports.Viewer.Wpf.WpfResources", typeof(WpfResources).Assembly);
				return resourceMan;
			}
		}

		public static string ParametersPanel_Title => ResourceManager.GetString("ParametersPanel_Title", resourceCulture);

		public static string SearchPanel_Title => ResourceManager.GetString("SearchPanel_Title", resourceCulture);
	}
}
