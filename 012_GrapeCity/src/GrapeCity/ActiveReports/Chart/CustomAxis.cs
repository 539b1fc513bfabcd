namespace GrapeCity.ActiveReports.Chart
{
	/// <summary>
	/// An extra axis placed along a parent axis: PlacementLocation is where it stands on the parent,
	/// PlacementLength how long it is, both in the parent's values (NaN: the parent's whole range).
	/// MinDerived/MaxDerived take the ends of the scale from the parent.
	/// </summary>
	public sealed class CustomAxis : Axis
	{
		public CustomAxis()
		{
		}

		public CustomAxis(string name)
			: base(name)
		{
		}

		[GraphXmlNonSerializable]
		public Axis Parent { get; set; }

		public bool MinDerived { get; set; }

		public bool MaxDerived { get; set; }

		public double PlacementLocation { get; set; } = double.NaN;

		public double PlacementLength { get; set; } = double.NaN;
	}
}
