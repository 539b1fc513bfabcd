namespace GrapeCity.ActiveReports.Printing
{
	/// <summary>
	/// The duplex settings of a printer (the values of System.Drawing.Printing.Duplex).
	/// </summary>
	public enum Duplex
	{
		Simplex = 1,
		Vertical = 2,
		Horizontal = 3,
		Default = -1
	}
}
