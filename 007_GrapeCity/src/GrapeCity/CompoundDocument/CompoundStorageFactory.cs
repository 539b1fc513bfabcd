namespace GrapeCity.CompoundDocument
{
	public static class CompoundStorageFactory
	{
		/// <summary>
		/// A new, empty compound file held in memory.
		/// </summary>
		public static CompoundStorage CreateStorage(StorageType type) => CompoundStorage.CreateRoot();
	}
}
