using System;
using System.Drawing;
using GrapeCity.ActiveReports.Chart.Core.Objects;
using GrapeCity.ActiveReports.Chart.Graphics;

namespace ActiveReports.Chart.Internal
{
	/// <summary>
	/// Draws one candle: a wick from high to low and a body from open to close, hollow when the
	/// close is above the open.
	/// </summary>
	internal sealed class CurveRenderer
	{
		private const float BodyWidth = 8f;

		private float x;
		private double high;
		private double low;
		private double open;
		private double close;

		/// <summary>The point's style, or null for a black candle.</summary>
		public PointMarker Style;

		/// <summary>Takes the candle's place along X and its high, low, open and close along Y.</summary>
		public void SetValues(float position, double highValue, double lowValue, double openValue, double closeValue)
		{
			x = position;
			high = highValue;
			low = lowValue;
			open = openValue;
			close = closeValue;
		}

		public void Draw(ChartLayout layout)
		{
			Line line = Style != null && Style.Line != null ? Style.Line : new Line();
			layout.Draw(new LineShape(line, new[] { new PointF(x, (float)high), new PointF(x, (float)low) }));
			Backdrop body = new Backdrop(close >= open ? Color.White : line.Color);
			layout.Draw(new BackdropFill(line, body, x - BodyWidth / 2, (float)Math.Min(open, close), BodyWidth, (float)Math.Abs(close - open)));
		}
	}
}
