using System.Drawing;
using GrapeCity.ActiveReports.Document.Section;
using GrapeCity.Viewer.Common;
using Size = GrapeCity.Viewer.Common.Size;

namespace GrapeCity.ActiveReports.Viewer.Common.Internal
{
	/// <summary>
	/// A page of a section document as the viewer shows it: its size in inches, drawn as the page records it.
	/// </summary>
	internal sealed class SectionPageView : GraphicsPageView
	{
		public SectionPageView(Page page, DeviceKind device = DeviceKind.Screen)
			: base(device)
		{
			Page = page;
		}

		public Page Page { get; }

		public override Size Size => new Size(Page.Width, Page.Height);

		/// <summary>
		/// Draws the page in the surface's pixels, at its resolution.
		/// </summary>
		public override void Render(Graphics graphics) => PrintExtension.PaintPage(Page, graphics);

		public override bool Equals(object obj) => obj is SectionPageView view && view.Page == Page && view.Device == Device;

		public override int GetHashCode() => Page.GetHashCode();
	}
}
