namespace GrapeCity.ActiveReports.Chart
{
	/// <summary>
	/// How an area is viewed: its rotations in degrees.
	/// </summary>
	public sealed class Projection : Item
	{
		private float verticalRotation;

		public float VerticalRotation
		{
			get { return verticalRotation; }
			set { verticalRotation = value; Changed(); }
		}
	}
}
