namespace GrapeCity.CompoundDocument
{
	/// <summary>
	/// What a compound file is made for.
	/// </summary>
	public enum StorageType
	{
		/// <summary>
		/// The container of an encrypted xlsx package.
		/// </summary>
		EncryptionOnly = 0
	}
}
