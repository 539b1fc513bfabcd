/*
 * Copies a Dimension into a new LengthValue, so a shared option can be changed without affecting
 * the original. It carries over the option, value and type. It also carries over strict mode when
 * the source implements IStrictModeOption; otherwise strict mode is null.
 */
using GrapeCity.DataVisualization.Chart;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	// for cloning sharable option such as ValueOption
	internal class ValueOptionCloner: ICloneFactory<Dimension>
	{
		/// <summary>
		/// A single shared instance; the class holds no state.
		/// </summary>
		public static readonly ValueOptionCloner _valueOptionCloneMarker = new ValueOptionCloner();
		public Dimension _cloneOf(Dimension option)
		{
			global::System.Nullable<global::System.Boolean> strictMode;
			if(!(option is IStrictModeOption))
			{
				strictMode = null;
			}
			else
			{
				strictMode = ((IStrictModeOption)option)._strictMode;
			}
			var clone = new LengthValue(null, strictMode);
			// The option is copied first, then value and type are assigned, so the explicit value
			// and type are what the clone ends up with.
			clone._setOption(option.option());
			clone.value = option.value;
			clone.type = option.type;
			return clone;
		}
	}
}
