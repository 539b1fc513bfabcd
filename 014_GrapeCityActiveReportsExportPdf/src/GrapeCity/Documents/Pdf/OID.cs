namespace GrapeCity.Documents.Pdf
{
	/// <summary>
	/// An object identifier, written in its dotted form.
	/// </summary>
	public sealed class OID
	{
		private readonly string _value;

		public OID(string value)
		{
			_value = value;
		}

		public override string ToString() => _value;

		/// <summary>
		/// The identifiers of the digest algorithms a signature can use.
		/// </summary>
		public static class HashAlgorithms
		{
			public static readonly OID SHA1 = new OID("1.3.14.3.2.26");
			public static readonly OID SHA256 = new OID("2.16.840.1.101.3.4.2.1");
			public static readonly OID SHA384 = new OID("2.16.840.1.101.3.4.2.2");
			public static readonly OID SHA512 = new OID("2.16.840.1.101.3.4.2.3");
		}
	}
}
