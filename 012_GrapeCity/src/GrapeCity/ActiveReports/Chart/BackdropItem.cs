/*
 * Keeps the chart's background color, white unless one is given, reports each change through
 * Changed, and writes the color onto a BackdropElement whenever the engine object is updated.
 */
using System.Drawing;
using GrapeCity.ActiveReports.Chart.Core;

namespace GrapeCity.ActiveReports.Chart
{
	/// <summary>
	/// The background of the chart: a fill color.
	/// </summary>
	public sealed class BackdropItem : DrawCustomizableItem
	{
		private Color color = Color.White;

		public BackdropItem()
		{
		}

		public BackdropItem(Color color)
		{
			this.color = color;
		}

		public Color Color
		{
			get { return color; }
			set { color = value; Changed(); }
		}

		internal override object CreateEngineObject()
		{
			return new BackdropElement();
		}

		internal override void UpdateEngineObject(object engineObject, int seqNum)
		{
			((BackdropElement)engineObject).Color = color;
		}
	}
}
