/*
 * Turns an aggregate axis value into label text through one shared, lazily created builder. A
 * supplied formatter takes precedence over the value's own string form.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class AxisLabelBuilder
	{
		private static AxisLabelBuilder instance;

		/// <summary>
		/// The Synchronized option locks the method, so concurrent first calls cannot create two
		/// instances.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public static AxisLabelBuilder defaultAxisLabelBuilder()
		{
			if (AxisLabelBuilder.instance == null)
			{
				AxisLabelBuilder.instance = new AxisLabelBuilder();
			}
			return AxisLabelBuilder.instance;
		}

		public string buildLabel(IAxisView axis, IFormatter formatter, AggregateValue value, System.Collections.Generic.List<AggregateValue> values)
		{
			if (formatter != null)
			{
				IFormat option = axis._getDefinition()._option.format;
				string labelFormat = axis._getLabelFormat(value, values);
				return formatter.format(labelFormat, value, (option == null) ? null : option.type);
			}
			// Without a formatter, the value's toString is used, and a null value gives a null
			// label.
			if (value != null)
			{
				return value.toString();
			}
			return null;
		}
	}
}
