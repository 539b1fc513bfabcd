namespace GrapeCity.ActiveReports.Rendering.DataProcessing
{
	/// <summary>
	/// A query parameter by name; an array value holds the values of a multi-value parameter.
	/// </summary>
	public sealed class CommandParameter
	{
		public CommandParameter(string name, object value)
		{
			Name = name;
			Value = value;
		}

		public string Name { get; }

		public object Value { get; }
	}
}
