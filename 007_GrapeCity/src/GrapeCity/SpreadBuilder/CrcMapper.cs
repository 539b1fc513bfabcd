namespace GrapeCity.SpreadBuilder
{
	/// <summary>
	/// Compares picture digests, so that a picture used several times is stored once.
	/// </summary>
	internal class CrcMapper
	{
		public static bool AreEqual(byte[] a, byte[] b)
		{
			if (a == null || b == null || a.Length != b.Length)
				return false;
			for (int i = 0; i < a.Length; i++)
				if (a[i] != b[i])
					return false;
			return true;
		}
	}
}
