namespace GrapeCity.SpreadBuilder
{
	/// <summary>
	/// Security of a saved workbook: the password to open it (the file is encrypted with it),
	/// the password to modify it, and whether it is recommended to be opened read only.
	/// </summary>
	public class DDSecurity
	{
		public string Password { get; set; }
		public string WritePassword { get; set; }
		public string ProtectedBy { get; set; }
		public bool ReadOnlyRecommended { get; set; }
	}
}
