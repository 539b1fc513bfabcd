namespace GrapeCity.Documents.Pdf
{
	/// <summary>
	/// The time stamp authority that a signature's time stamp is asked from.
	/// </summary>
	public sealed class TimeStamp
	{
		public TimeStamp(string serverUrl, string userName, string password, OID hashAlgorithm)
		{
			ServerUrl = serverUrl;
			UserName = userName;
			Password = password;
			HashAlgorithm = hashAlgorithm;
		}

		public string ServerUrl { get; }
		public string UserName { get; }
		public string Password { get; }
		public OID HashAlgorithm { get; }
	}
}
