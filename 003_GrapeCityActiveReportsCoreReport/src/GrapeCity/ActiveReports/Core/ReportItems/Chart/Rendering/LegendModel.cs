/*
 * Copies one laid-out legend into a public value: its title, bounds from
 * ChartModel.GetShapeBounds, legend type, position, and its items as LegendItemModel values.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using GrapeCity.ActiveReports.Core.ReportItems.Chart.Definition;
using GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Rendering
{
	[EditorBrowsable(EditorBrowsableState.Never)]
	public struct LegendModel
	{
		internal LegendModel(ILegendInfo legend)
		{
			var dvLegend = (ItemizedLegendView)legend;
			Title = dvLegend.title;
			Bounds = ChartModel.GetShapeBounds(dvLegend._shape());
			// A null type becomes the enum's default value before GetLegendType maps it.
			Type = ChartModel.GetLegendType(dvLegend._option.type.GetValueOrDefault());
			// Position is matched by member name; when the name is not a Position member, TryParse
			// leaves the default value.
			Enum.TryParse(dvLegend.position.ToString(), out Position position);
			Position = position;
			Items = dvLegend.items.Select(f => new LegendItemModel(f.title, f.visible)).ToArray();

		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public LegendItemModel[] Items { get; }

		[EditorBrowsable(EditorBrowsableState.Never)]
		public string Title { get; }

		[EditorBrowsable(EditorBrowsableState.Never)]
		public RectangleF Bounds { get; }

		[EditorBrowsable(EditorBrowsableState.Never)]
		public LegendType Type { get; }

		[EditorBrowsable(EditorBrowsableState.Never)]
		public Position Position { get; }
	}
}
