// Plain form of the page renderer's report-item factory: it makes a custom report item's rendered item as the
// written engine makes any item (ReportItemInstance.Create), gives that item as the property bag a configured custom
// item is initialized with, and holds no texts of its own. Nothing in the written engine calls it.
using System;
using System.Collections.Generic;
using GrapeCity.ActiveReports.Extensibility.Rendering;
using GrapeCity.ActiveReports.Extensibility.Rendering.Components;
using GrapeCity.ActiveReports.PageReportModel;
using GrapeCity.ActiveReports.Rendering.Components.Interfaces;

namespace GrapeCity.ActiveReports.Rendering.Components
{
	/// <summary>
	/// The factory of the page-report renderer's report items.
	/// </summary>
	internal class RenderReportItemFactory
	{
		private static readonly IReadOnlyDictionary<string, Type> BuiltInCustomReportItemTypes = new Dictionary<string, Type>();

		/// <summary>
		/// The custom report item types the renderer holds itself, by their type names: none, since the library's
		/// layout engine lays out no custom report item.
		/// </summary>
		public static IReadOnlyDictionary<string, Type> GetBuildInCustomReportItemTypes() => BuiltInCustomReportItemTypes;

		/// <summary>
		/// The rendered item of a custom report item's definition in the data scope, made as the renderer makes any
		/// item it has no own kind for (see <see cref="ReportItemInstance.Create"/>).
		/// </summary>
		public virtual IReportItem CreateCustomReportItem(IReportRenderingContext reportRenderingContext, CustomReportItem rdlItem, IDataScopeInternal dataContext, IReportItemProgram<ReportItem> program) =>
			ReportItemInstance.Create(reportRenderingContext, rdlItem, dataContext);

		/// <summary>
		/// A text the factory's items show; the renderer itself has none, so null.
		/// </summary>
		protected virtual string GetResource(ResourceType resourceType, IReportItemProgram<ReportItem> program) => null;

		/// <summary>
		/// The properties a custom report item is initialized with: its definition's item evaluated in the data scope.
		/// </summary>
		protected IPropertyBag CreatePropertiesBag(ReportItem definition, IReportRenderingContext reportRenderingContext, IDataScopeInternal dataContext, IReportItemProgram<ReportItem> program) =>
			new ReportItemPropertyBag(ReportItemInstance.Create(reportRenderingContext, definition, dataContext));
	}
}
