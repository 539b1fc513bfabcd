using System.ComponentModel;

namespace GrapeCity.ActiveReports.Chart
{
	/// <summary>
	/// An axis a custom axis can stand on. Its converter offers, for a custom axis, the other axes of
	/// the custom axis' area, and none (null).
	/// </summary>
	[TypeConverter(typeof(AxisConverter))]
	public class Axis : AxisBase
	{
		public Axis()
		{
		}

		public Axis(string name)
			: base(name)
		{
		}

		internal sealed class AxisConverter : TypeConverter
		{
			public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
			{
				return true;
			}

			public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
			{
				var values = new System.Collections.ArrayList { null };
				Item axis = context == null ? null : context.Instance as Item;
				if (axis != null)
					foreach (object parent in axis.InternalGetParents())
						if (parent is ChartArea)
						{
							foreach (AxisBase other in ((ChartArea)parent).Axes)
								if (other != axis)
									values.Add(other);
							break;
						}
				return new StandardValuesCollection(values);
			}
		}
	}
}
