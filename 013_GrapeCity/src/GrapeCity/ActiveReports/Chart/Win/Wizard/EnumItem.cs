using System;

namespace GrapeCity.ActiveReports.Chart.Win.Wizard
{
	/// <summary>An enum value in a list: it shows its name and equals any EnumItem of the same value.</summary>
	internal sealed class EnumItem
	{
		public EnumItem(object enumValue, Type enumType)
		{
			EnumValue = enumValue;
			EnumType = enumType;
		}

		public object EnumValue { get; private set; }

		public Type EnumType { get; private set; }

		public override bool Equals(object obj)
		{
			EnumItem other = obj as EnumItem;
			return other != null && EnumType == other.EnumType && Equals(EnumValue, other.EnumValue);
		}

		public override int GetHashCode()
		{
			return EnumValue == null ? 0 : EnumValue.GetHashCode();
		}

		public override string ToString()
		{
			return Enum.GetName(EnumType, EnumValue);
		}
	}
}
