namespace VELROVEX.ActiveReports.SpreadBuilder.OpenXmlConversion
{
	/// <summary>
	/// The code keeps some of its strings hidden behind numbers. Nothing is decoded here: each
	/// number gives a stable token made from it ("#22243" for 22243), never the hidden text.
	/// </summary>
	internal static class StringDecoder
	{
		public static string GetString(int id) => "#" + id;
	}
}
