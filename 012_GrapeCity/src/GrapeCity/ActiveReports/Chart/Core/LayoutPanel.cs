/*
 * Lays out a panel's items in two groups. Visible flow items sit one after another along
 * Direction: items with a measured size get that size, and the rest share the leftover space by
 * Weight. Overlay items are each placed over the whole panel by their LayoutMargin. Arrange must
 * run before Draw, because each item draws at the Bounds that Arrange gave it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using ActiveReports.Chart.Internal;

namespace GrapeCity.ActiveReports.Chart.Core
{
	/// <summary>
	/// Lays its elements side by side or one above another: fixed-size elements get their size,
	/// the others share what is left by weight. Elements added with a margin are laid over the
	/// panel at their alignment instead.
	/// </summary>
	internal sealed class LayoutPanel
	{
		public enum Orientation
		{
			Horizontal,
			Vertical
		}

		public enum Alignment
		{
			Near,
			Far
		}

		private readonly ArrayList elements = new ArrayList();
		private readonly List<KeyValuePair<LayoutItem, LayoutMargin>> overlays = new List<KeyValuePair<LayoutItem, LayoutMargin>>();

		public LayoutPanel(Orientation orientation)
		{
			Direction = orientation;
		}

		public Orientation Direction { get; }

		public ICollection Elements => elements;

		public void Add(LayoutItem item, Alignment alignment)
		{
			elements.Add(item);
		}

		public void Add(LayoutItem item, LayoutMargin margin)
		{
			overlays.Add(new KeyValuePair<LayoutItem, LayoutMargin>(item, margin));
		}

		/// <summary>
		/// Along Direction the extents of the visible items are added up, but a single flexible
		/// item (extent 0) makes the whole panel flexible. Across Direction the widest item wins.
		/// For example, a horizontal panel holding a 110 legend and a 24 spacer measures 134, and
		/// it measures 0 if a title is added.
		/// </summary>
		public float Measure(Orientation orientation)
		{
			float total = 0f;
			foreach (LayoutItem item in elements)
			{
				if (!item.Visible)
					continue;
				float extent = item.Measure(orientation);
				if (orientation != Direction)
					total = Math.Max(total, extent);
				else if (extent <= 0f)
					return 0f;
				else
					total += extent;
			}
			return total;
		}

		public void Arrange(RectangleF bounds)
		{
			bool horizontal = Direction == Orientation.Horizontal;
			float free = horizontal ? bounds.Width : bounds.Height;
			float weights = 0f;
			foreach (LayoutItem item in elements)
			{
				if (!item.Visible)
					continue;
				float extent = item.Measure(Direction);
				if (extent > 0f)
					free -= extent;
				else
					weights += item.Weight;
			}
			// Fixed items can overflow the bounds, so free is clamped to 0 and flexible items then
			// get 0 instead of a negative size.
			free = Math.Max(0f, free);
			float position = horizontal ? bounds.X : bounds.Y;
			foreach (LayoutItem item in elements)
			{
				if (!item.Visible)
					continue;
				float extent = item.Measure(Direction);
				// Each flexible item gets free * Weight / weights. With width 300, a fixed 110
				// item and spacers weighted 100 and 50, this gives 126.67 and 63.33. The guard
				// stops a division by zero when the weights add up to 0.
				if (extent <= 0f)
					extent = weights > 0f ? free * item.Weight / weights : 0f;
				item.Arrange(horizontal
					? new RectangleF(position, bounds.Y, extent, bounds.Height)
					: new RectangleF(bounds.X, position, bounds.Width, extent));
				position += extent;
			}
			// Overlays ignore the flow and take the panel's whole bounds. A measured size of 0
			// fills that side, less the margins.
			foreach (KeyValuePair<LayoutItem, LayoutMargin> overlay in overlays)
				overlay.Key.Arrange(overlay.Value.Place(bounds, overlay.Key.Measure(Orientation.Horizontal), overlay.Key.Measure(Orientation.Vertical)));
		}

		public void Draw(BorderInfo context)
		{
			// Hidden items return inside LayoutItem.Draw. Overlays are drawn last, so they land on
			// top of the flow items.
			foreach (LayoutItem item in elements)
				item.Draw(context);
			foreach (KeyValuePair<LayoutItem, LayoutMargin> overlay in overlays)
				overlay.Key.Draw(context);
		}
	}
}
