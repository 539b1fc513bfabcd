using System.Collections.Generic;

namespace GrapeCity.Documents.Text
{
	/// <summary>
	/// The fonts a document or a text layout may choose from, in order of preference.
	/// </summary>
	public class FontCollection : List<Font>
	{
	}
}
