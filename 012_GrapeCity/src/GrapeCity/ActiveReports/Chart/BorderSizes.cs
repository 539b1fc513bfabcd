using System;
using ActiveReports.Chart.Internal;

namespace GrapeCity.ActiveReports.Chart
{
	/// <summary>
	/// Specifies the size of chart plot area borders.
	/// </summary>
	public sealed class BorderSizes
	{
		/// <summary>
		/// Sizes default to zero when the parameterless constructor is used, and no range check is
		/// made on any value.
		/// </summary>
		private float _left;
		private float _right;
		private float _top;
		private float _bottom;

		/// <summary>
		/// Initializes a new instance of the <see cref="T:GrapeCity.ActiveReports.Chart.BorderSizes" /> class.
		/// </summary>
		public BorderSizes()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="T:GrapeCity.ActiveReports.Chart.BorderSizes" /> class
		/// with the specified values of left, right, top, and bottom borders.
		/// </summary>
		/// <param name="left" type="Single">Sets the left border size.</param>
		/// <param name="right" type="Single">Sets the right border size.</param>
		/// <param name="top" type="Single">Sets the top border size.</param>
		/// <param name="bottom" type="Single">Sets the bottom border size.</param>
		public BorderSizes(float left, float right, float top, float bottom)
		{
			_left = left;
			_right = right;
			_top = top;
			_bottom = bottom;
		}

		/// <summary>
		/// Gets or sets the left border size of the chart plot area.
		/// </summary>
		public float Left
		{
			get
			{
				return _left;
			}
			set
			{
				_left = value;
			}
		}

		/// <summary>
		/// Gets or sets the right border size of the chart plot area.
		/// </summary>
		public float Right
		{
			get
			{
				return _right;
			}
			set
			{
				_right = value;
			}
		}

		/// <summary>
		/// Gets or sets the top border size of the chart plot area.
		/// </summary>
		public float Top
		{
			get
			{
				return _top;
			}
			set
			{
				_top = value;
			}
		}

		/// <summary>
		/// Gets or sets the bottom border size of the chart plot area.
		/// </summary>
		public float Bottom
		{
			get
			{
				return _bottom;
			}
			set
			{
				_bottom = value;
			}
		}

		/// <summary>
		/// Maps these sizes onto the internal canvas fields; the mapping is by field, so changing
		/// the order of the initializers has no effect.
		/// </summary>
		internal DrawCanvas ToNativeBorders()
		{
			return (new DrawCanvas()
			{
				Bottom = Bottom,
				Left = Left,
				Right = Right,
				Top = Top
			});
		}
	}
}
