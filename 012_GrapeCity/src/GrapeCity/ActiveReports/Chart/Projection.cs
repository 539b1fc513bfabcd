namespace GrapeCity.ActiveReports.Chart
{
	/// <summary>
	/// How an area is viewed: its rotations in degrees and how depth is projected.
	/// </summary>
	public sealed class Projection : Item
	{
		private float verticalRotation;
		private float horizontalRotation;
		private float projectionDX;
		private float projectionDY;
		private float perspectiveRatioPct = 50f;
		private ProjectionType projectionType = ProjectionType.Ortogonal;

		public float HorizontalRotation
		{
			get { return horizontalRotation; }
			set { horizontalRotation = value; Changed(); }
		}

		/// <summary>The horizontal shift of depth in an orthogonal projection.</summary>
		public float ProjectionDX
		{
			get { return projectionDX; }
			set { projectionDX = value; Changed(); }
		}

		/// <summary>The vertical shift of depth in an orthogonal projection.</summary>
		public float ProjectionDY
		{
			get { return projectionDY; }
			set { projectionDY = value; Changed(); }
		}

		public float PerspectiveRatioPct
		{
			get { return perspectiveRatioPct; }
			set { perspectiveRatioPct = value; Changed(); }
		}

		public ProjectionType ProjectionType
		{
			get { return projectionType; }
			set { projectionType = value; Changed(); }
		}

		public float VerticalRotation
		{
			get { return verticalRotation; }
			set { verticalRotation = value; Changed(); }
		}
	}
}
