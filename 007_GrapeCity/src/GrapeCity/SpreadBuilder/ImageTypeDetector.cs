namespace GrapeCity.SpreadBuilder
{
	/// <summary>
	/// Tells a picture's type from its first bytes.
	/// </summary>
	internal static class ImageTypeDetector
	{
		public static string GetMimeType(byte[] data)
		{
			if (data == null || data.Length < 4)
				return null;
			if (data[0] == 0x89 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G')
				return "image/png";
			if (data[0] == 0xFF && data[1] == 0xD8)
				return "image/jpeg";
			// An EMF starts with its header record (type 1) and holds " EMF" at offset 40.
			if (data.Length >= 44 && data[0] == 1 && data[1] == 0 && data[2] == 0 && data[3] == 0
				&& data[40] == ' ' && data[41] == 'E' && data[42] == 'M' && data[43] == 'F')
				return "image/x-emf";
			return null;
		}
	}
}
