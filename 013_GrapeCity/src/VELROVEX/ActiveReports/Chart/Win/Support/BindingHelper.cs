using System;
using System.ComponentModel;
using System.ComponentModel.Design;

namespace VELROVEX.ActiveReports.Chart.Win.Support
{
	/// <summary>Creates data components in the host that designs the report.</summary>
	internal static class BindingHelper
	{
		/// <summary>
		/// Creates a component of the named type (a System.Data type) in the host; null when the type
		/// can't be found or the host refuses it.
		/// </summary>
		public static IComponent CreateComponent(string typeName, IDesignerHost host)
		{
			Type type = typeof(System.Data.DataSet).Assembly.GetType(typeName) ?? Type.GetType(typeName);
			if (type == null || host == null)
				return null;
			try
			{
				return host.CreateComponent(type);
			}
			catch (Exception)
			{
				return null;
			}
		}
	}
}
