/*
 * Adapts an IAxisScale2 to IAxisScaleModel, so callers can query and adjust an axis scale through
 * one object whose scale can be swapped via _scale. The numeric queries return null when no scale
 * is set. The padding and base-value calls act only when the scale also implements IPaddedScale or
 * IDateScale; otherwise they return null or do nothing. The range, reversal, tick-number and
 * tick-list calls forward directly and need a scale to be set, and _hasScale lets callers check
 * first.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal partial class AxisScaleWrapper : IAxisScaleModel
	{
		private IAxisScale2 scale;

		public IAxisScale2 _scale
		{
			get
			{
				return this.scale;
			}
			set
			{
				this.scale = value;
			}
		}

		/// <summary>
		/// The minimum and maximum come from the scale's niceMin and niceMax, each wrapped in a
		/// nullable.
		/// </summary>
		public double? _minimum
		{
			get
			{
				IAxisScale2 scale = this._scale;
				if (scale != null)
				{
					return new double?(scale.niceMin());
				}
				return null;
			}
		}

		public double? _maximum
		{
			get
			{
				IAxisScale2 scale = this._scale;
				if (scale != null)
				{
					return new double?(scale.niceMax());
				}
				return null;
			}
		}

		/// <summary>
		/// Both units come from the scale's actual units, _getActualMajorUnit and
		/// _getActualMinorUnit, not from any configured value held here.
		/// </summary>
		public double? _majorUnit
		{
			get
			{
				IAxisScale2 scale = this._scale;
				if (scale != null)
				{
					return new double?(scale._getActualMajorUnit());
				}
				return null;
			}
		}

		public double? _minorUnit
		{
			get
			{
				IAxisScale2 scale = this._scale;
				if (scale != null)
				{
					return new double?(scale._getActualMinorUnit());
				}
				return null;
			}
		}

		/// <summary>
		/// Passes the nullable input to the scale unchanged, so the scale decides what a null value
		/// maps to.
		/// </summary>
		public double? _value(double? value)
		{
			IAxisScale2 scale = this._scale;
			if (scale != null)
			{
				return scale.value(value);
			}
			return null;
		}

		public double? _getActualValue(double value)
		{
			IAxisScale2 scale = this._scale;
			if (scale != null)
			{
				return new double?(scale._getActualValue(value));
			}
			return null;
		}

		/// <summary>
		/// Only a date scale supplies a base value; any other scale, or no scale, gives null.
		/// </summary>
		public double? _getBaseValue()
		{
			IAxisScale2 scale = this._scale;
			if (scale is IDateScale)
			{
				return new double?((scale as IDateScale)._getBaseValue());
			}
			return null;
		}

		public List<double> _getRange()
		{
			return this._scale._getRange();
		}

		public void _setRange(List<double> range)
		{
			this._scale._setRange(range);
		}

		public void _internalSetRange(List<double> range)
		{
			this._scale._internalSetRange(range);
		}

		public List<double> _getRangePadding()
		{
			IAxisScale2 scale = this._scale;
			if (scale is IPaddedScale)
			{
				return (scale as IPaddedScale)._getRangePadding();
			}
			return null;
		}

		public void _setRangePadding(List<double> padding)
		{
			IAxisScale2 scale = this._scale;
			if (scale is IPaddedScale)
			{
				(scale as IPaddedScale)._setRangePadding(padding);
			}
		}

		public List<double> _getDomainPadding()
		{
			IAxisScale2 scale = this._scale;
			if (scale is IPaddedScale)
			{
				return (scale as IPaddedScale)._getDomainPadding();
			}
			return null;
		}

		public void _setDomainPadding(List<double> padding)
		{
			IAxisScale2 scale = this._scale;
			if (scale is IPaddedScale)
			{
				(scale as IPaddedScale)._setDomainPadding(padding);
			}
		}

		public bool _getReversed()
		{
			return this._scale._getReversed();
		}

		public void _setReversed(bool reversed)
		{
			this._scale._setReversed(reversed);
		}

		public double? _getTickNumber()
		{
			return this._scale._getTickNumber();
		}

		public void _setTickNumber(double? tickNumber)
		{
			this._scale._setTickNumber(tickNumber);
		}

		/// <summary>
		/// Returns only the scale's major ticks; minor ticks are not exposed here.
		/// </summary>
		public List<double> _ticks()
		{
			return this._scale._getMajorTicks();
		}

		public bool _hasScale()
		{
			return this._scale != null;
		}

		public List<ITickValue> _majorTickValueModels()
		{
			return this._scale._majorTickValueModels();
		}
	}
}
