using System.Collections.Generic;
using GrapeCity.ActiveReports.PageReportModel;
using GrapeCity.Enterprise.Data.Expressions;
using LegacyDef = GrapeCity.ActiveReports.Core.ReportItems.Chart.Legacy.Definition;

using System.Collections.ObjectModel;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	/// <summary>
	/// The encodings of a legacy plot: which fields give its values, categories, series (details), colors, shapes,
	/// sizes and texts.
	/// </summary>
	internal class LegacyEncodings
	{
		public Collection<LegacyValuesEncoding> Values { get; } = new Collection<LegacyValuesEncoding>();

		public LegacyCategoryEncoding Category { get; set; } = new LegacyCategoryEncoding();

		public Collection<LegacySeriesEncoding> Details { get; } = new Collection<LegacySeriesEncoding>();

		public LegacyValueEncoding Color { get; set; } = new LegacyValueEncoding();

		public LegacyValueEncoding Shape { get; set; } = new LegacyValueEncoding();

		public LegacyValueEncoding Size { get; set; } = new LegacyValueEncoding();

		public Collection<LegacyTextEncoding> Texts { get; } = new Collection<LegacyTextEncoding>();

		/// <summary>The values of the plot: a list field (one value or an x/y pair) or a dictionary field (lower/upper, high/low/open/close), aggregated.</summary>
		internal class LegacyValuesEncoding
		{
			/// <summary>A <see cref="LegacyListField"/> or a <see cref="LegacyDictionaryField"/>.</summary>
			public object Field { get; set; }

			public LegacyDef.AggregateType Aggregate { get; set; }
		}

		/// <summary>The categories of the plot: their fields and sort order.</summary>
		internal class LegacyCategoryEncoding
		{
			public LegacyListField Field { get; set; } = new LegacyListField();

			public LegacyDef.SortType Sort { get; set; }

			public ExpressionInfo SortingField { get; set; }

			public LegacyDef.AggregateType SortingAggregate { get; set; }
		}

		/// <summary>The series (details) of the plot: their field, how they are arranged, sorted and filtered.</summary>
		internal class LegacySeriesEncoding
		{
			/// <summary>How the series of a group stand beside each other.</summary>
			internal enum GroupType
			{
				None,
				Cluster,
				Stack
			}

			public LegacyListField Field { get; set; } = new LegacyListField();

			public GroupType Group { get; set; }

			public LegacyDef.SortType Sort { get; set; }

			public ExpressionInfo SortingField { get; set; }

			public LegacyDef.AggregateType SortingAggregate { get; set; }

			/// <summary>Whether the series whose value is null are left out.</summary>
			public bool ExcludeNulls { get; set; }
		}

		/// <summary>A color, shape or size encoding: its field, aggregate and the action of its legend.</summary>
		internal class LegacyValueEncoding
		{
			public LegacyListField Field { get; set; } = new LegacyListField();

			public LegacyDef.AggregateType Aggregate { get; set; }

			public Action Action { get; set; }
		}

		/// <summary>A text of the points (label or tooltip): its field and aggregate.</summary>
		internal class LegacyTextEncoding
		{
			public LegacyListField Field { get; set; } = new LegacyListField();

			public LegacyDef.AggregateType Aggregate { get; set; }

			public LegacyDef.TextEncodingTarget Target { get; set; }
		}
	}
}
