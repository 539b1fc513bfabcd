using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using GrapeCity.ActiveReports.Extensibility.Layout;
using GrapeCity.Viewer.Common;

namespace GrapeCity.ActiveReports.Viewer.Common.Internal
{
	/// <summary>
	/// Extensions for <see cref="ILayoutArea"/>.
	/// </summary>
	/// <since>11.0J</since>
	public static class LayoutAreaExtensions
	{
		/// <summary>Number of TWIPS in one inch.</summary>
		/// <since>11.0J</since>
		public const double TwipsPerInch = 1440.0;

		/// <summary>
		/// Returns detached object which can be used after the underlying XmlReader is disposed.
		/// Returned object does not have leaf regions.
		/// </summary>
		/// <param name="area">Source layout area.</param>
		/// <returns>New area without leaf layout areas.</returns>
		/// <since>11.0J</since>
		public static ILayoutArea Detach(this ILayoutArea area)
		{
			return new LayoutAreaExtensions.DetachedLayoutArea(area);
		}

		/// <summary>
		/// Returns <see cref="RectangleF"/> of the specified layout area.
		/// </summary>
		/// <param name="area">Source layout area.</param>
		/// <returns>Area rectangle in TWIPS.</returns>
		/// <since>11.0J</since>
		public static RectangleF GetRectangleF(this ILayoutArea area)
		{
			return new RectangleF(new PointF(area.Left, area.Top), new SizeF(area.Width, area.Height));
		}

		/// <summary>
		/// Returns <see cref="Rect"/> of the specified layout area.
		/// </summary>
		/// <param name="area">Source layout area.</param>
		/// <returns>Area rectangle in TWIPS.</returns>
		/// <since>11.0J</since>
		public static GrapeCity.Viewer.Common.Rect GetRect(this ILayoutArea area)
		{
			return new GrapeCity.Viewer.Common.Rect((double)area.Left, (double)area.Top, (double)area.Width, (double)area.Height);
		}

		/// <summary>
		/// Returns <see cref="Rect"/> of the specified layout area.
		/// </summary>
		/// <param name="area">Source layout area.</param>
		/// <returns>Area rectangle in inches.</returns>
		/// <since>11.0J</since>
		public static GrapeCity.Viewer.Common.Rect GetRectIn(this ILayoutArea area)
		{
			// Dividing by 1440 turns twips into inches, so a 2880-twip width becomes 2.0 inches.
			return area.GetRect().Scale(1.0 / TwipsPerInch);
		}

		/// <summary>
		/// Recursively streams the leaf areas of the specified layout page.
		/// </summary>
		/// <param name="layoutPage">Layout page.</param>
		/// <returns>A sequence of all leaf layout areas of the header, body and footer.</returns>
		/// <since>11.0J</since>
		public static IEnumerable<ILayoutArea> GetAllAreas(this ILayoutPage layoutPage)
		{
			// Header, body and footer are concatenated in that order, and any section that is null
			// or has null children is skipped, so a page with no sections yields an empty
			// sequence.
			IEnumerable<ILayoutArea> result = Enumerable.Empty<ILayoutArea>();
			ILayoutArea header = layoutPage.Header;
			IReadOnlyList<ILayoutArea> list;
			if (header == null)
			{
				list = null;
			}
			else
			{
				list = header.Children;
			}
			if (list != null)
			{
				result = Enumerable.Concat<ILayoutArea>(result, layoutPage.Header.Children);
			}
			if ((layoutPage.BodyArea != null) && (((layoutPage.BodyArea != null) ? layoutPage.BodyArea.Children : null) != null))
			{
				result = Enumerable.Concat<ILayoutArea>(result, layoutPage.BodyArea.Children);
			}
			ILayoutArea footer = layoutPage.Footer;
			IReadOnlyList<ILayoutArea> list2;
			if (footer == null)
			{
				list2 = null;
			}
			else
			{
				list2 = footer.Children;
			}
			if (list2 != null)
			{
				result = Enumerable.Concat<ILayoutArea>(result, layoutPage.Footer.Children);
			}
			// Only leaves are streamed: an area with children never appears itself, just its
			// descendants at any depth.
			return LayoutAreaExtensions.Recursive(result);
		}

		private static IEnumerable<ILayoutArea> Recursive(IEnumerable<ILayoutArea> children)
		{
			foreach (ILayoutArea child in children)
			{
				// An area with a null or empty child list counts as a leaf.
				if (child.Children == null || !Enumerable.Any<ILayoutArea>(child.Children))
				{
					yield return child;
				}
				else
				{
					foreach (ILayoutArea descendant in LayoutAreaExtensions.Recursive(child.Children))
					{
						yield return descendant;
					}
				}
			}
			yield break;
		}

		/// <summary>
		/// Snapshot of position, size, content range and name copied at construction; hierarchy
		/// members return null and the edge flags are always false.
		/// </summary>
		private class DetachedLayoutArea : ILayoutArea
		{
			public float Left { get; }
			public float Top { get; }
			public float Width { get; }
			public float Height { get; }
			public IContentRange ContentRange { get; }
			public bool IsFirstHorizontally => false;
			public bool IsLastHorizontally => false;
			public bool IsFirstVertically => false;
			public bool IsLastVertically => false;
			public IReadOnlyList<ILayoutArea> Children => null;
			public ILayoutPage Page => null;
			public ILayoutArea Parent => null;
			public string Name { get; }

			/// <summary>
			/// The report item is not kept on the snapshot; callers must go through ContentRange
			/// instead.
			/// </summary>
			public GrapeCity.ActiveReports.Extensibility.Rendering.Components.IReportItem ReportItem
				=> throw new Exception("Use ContentRange.ReportItem");

			public IList<GrapeCity.ActiveReports.Rendering.Components.InteractiveArea> InteractivityAreas => null;

			public DetachedLayoutArea(ILayoutArea area)
			{
				Left = area.Left;
				Top = area.Top;
				Width = area.Width;
				Height = area.Height;
				ContentRange = area.ContentRange;
				Name = area.Name;
			}
		}
	}
}
