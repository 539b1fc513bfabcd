using System;
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Rendering.Components
{
	/// <summary>
	/// The factory of the page-report renderer's report items.
	/// </summary>
	public class RenderReportItemFactory
	{
		private static readonly IReadOnlyDictionary<string, Type> BuiltInCustomReportItemTypes = new Dictionary<string, Type>();

		/// <summary>
		/// The custom report item types the renderer holds itself, by their type names: none, since the library's
		/// layout engine lays out no custom report item.
		/// </summary>
		public static IReadOnlyDictionary<string, Type> GetBuildInCustomReportItemTypes() => BuiltInCustomReportItemTypes;
	}
}
