namespace ActiveReports.Chart.Internal
{
	/// <summary>
	/// One value, the same at every index.
	/// </summary>
	internal sealed class ConstantItem : IItemCollection
	{
		private readonly object value;

		public ConstantItem(object value)
		{
			this.value = value;
		}

		public int Count => 1;

		public object this[int index] => value;
	}
}
