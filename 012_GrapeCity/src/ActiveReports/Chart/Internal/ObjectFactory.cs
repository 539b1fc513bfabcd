using System;
using System.ComponentModel.Design.Serialization;

namespace ActiveReports.Chart.Internal
{
	/// <summary>
	/// Builds the descriptors designers generate creation code from.
	/// </summary>
	internal static class ObjectFactory
	{
		/// <summary>
		/// Describes the value as a call of its type's parameterless constructor; the rest of its
		/// state is left for the designer to set property by property.
		/// </summary>
		public static InstanceDescriptor CreateInstanceDescriptor(object value, Type type)
		{
			return new InstanceDescriptor(type.GetConstructor(Type.EmptyTypes), null, false);
		}
	}
}
