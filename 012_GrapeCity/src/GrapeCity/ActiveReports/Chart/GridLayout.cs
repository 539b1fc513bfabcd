/*
 * Holds a grid's column and row counts, each 1 by default; the setters store the value and call
 * Changed, which marks the item dirty. Its converter writes and reads the invariant text "columns;
 * rows", so designers and saved charts round-trip the grid.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace GrapeCity.ActiveReports.Chart
{
	/// <summary>
	/// Columns and rows of a grid; its text form is "columns; rows".
	/// </summary>
	[TypeConverter(typeof(GridLayout.GridLayoutConverter))]
	public sealed class GridLayout : Item
	{
		private int columns = 1;
		private int rows = 1;

		public GridLayout()
		{
		}

		public GridLayout(int columns, int rows)
		{
			// The constructor sets the fields directly and marks nothing dirty.
			this.columns = columns;
			this.rows = rows;
		}

		public int Columns
		{
			get { return columns; }
			set { columns = value; Changed(); }
		}

		public int Rows
		{
			get { return rows; }
			set { rows = value; Changed(); }
		}

		internal sealed class GridLayoutConverter : ExpandableObjectConverter
		{
			public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
			{
				return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
			}

			public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
			{
				string text = value as string;
				if (text == null)
					return base.ConvertFrom(context, culture, value);
				// Splits on ';' and parses each part with the invariant culture; int.Parse accepts
				// the space after the separator, so "3; 2" gives 3 columns and 2 rows. Text with
				// no ';' makes parts[1] throw.
				string[] parts = text.Split(';');
				return new GridLayout(int.Parse(parts[0], CultureInfo.InvariantCulture), int.Parse(parts[1], CultureInfo.InvariantCulture));
			}

			public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
			{
				GridLayout grid = value as GridLayout;
				if (grid != null && destinationType == typeof(string))
					return string.Format(CultureInfo.InvariantCulture, "{0}; {1}", grid.Columns, grid.Rows);
				return base.ConvertTo(context, culture, value, destinationType);
			}
		}
	}
}
