using GrapeCity.ActiveReports.Extensibility.Rendering;
using GrapeCity.ActiveReports.Extensibility.Rendering.Components;

namespace GrapeCity.ActiveReports.Rendering.Components
{
	/// <summary>
	/// The properties of a report item as a custom report item is initialized with them: the item made from its
	/// definition, with its name, place, size, style, bookmark, tooltip and visibility evaluated in its data scope.
	/// </summary>
	internal sealed class ReportItemPropertyBag : IPropertyBag
	{
		public ReportItemPropertyBag(IReportItem item)
		{
			Item = item;
		}

		public IReportItem Item { get; }
	}
}
