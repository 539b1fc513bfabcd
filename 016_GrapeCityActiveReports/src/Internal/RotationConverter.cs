/*
 * Enum converter for Rotation whose standard values come in the fixed order of OrderedValues, from
 * None through 90, 180 and 270 degrees.
 */
using System.ComponentModel;
using GrapeCity.ActiveReports.SectionReportModel;

namespace GrapeCity.ActiveReports.Internal
{
	internal sealed class RotationConverter : EnumConverter
	{
		public RotationConverter(System.Type type) : base(type)
		{
		}

		private static readonly Rotation[] OrderedValues = { Rotation.None, Rotation.Rotate90Degrees, Rotation.Rotate180Degrees, Rotation.Rotate270Degrees };

		public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
		{
			return new TypeConverter.StandardValuesCollection(OrderedValues);
		}
	}
}
