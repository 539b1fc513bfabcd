namespace ActiveReports.Chart.Internal
{
	/// <summary>
	/// No value at any index; it sets no point count.
	/// </summary>
	internal sealed class EmptyItem : IItemCollection
	{
		public int Count => 0;

		public object this[int index] => null;
	}
}
