using GrapeCity.ActiveReports.Chart.Core;

namespace GrapeCity.ActiveReports.Chart
{
	/// <summary>
	/// An axis of a chart area, known by its name within the area.
	/// </summary>
	public class AxisBase : DrawCustomizableItem
	{
		private bool visible = true;

		public AxisBase()
		{
		}

		public AxisBase(string name)
		{
			Name = name;
		}

		public string Name { get; set; }

		public bool Visible
		{
			get { return visible; }
			set { visible = value; Changed(); }
		}

		internal override object CreateEngineObject()
		{
			return new AxisElement();
		}

		internal override void UpdateEngineObject(object engineObject, int seqNum)
		{
			((AxisElement)engineObject).Visible = visible;
		}
	}
}
