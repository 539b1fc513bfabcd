using System.Collections.Generic;
using System.Data.Common;

namespace GrapeCity.ActiveReports.Core.Rendering.Data
{
	/// <summary>
	/// Asks the host for the data of a data source by its name.
	/// </summary>
	public sealed class LocateDataSourceArgs
	{
		private object _data;

		public LocateDataSourceArgs(string name, IReadOnlyList<DbParameter> parameters)
		{
			Name = name;
			Parameters = parameters;
		}

		/// <summary>
		/// Gets the name of the data source.
		/// </summary>
		public string Name { get; }

		/// <summary>
		/// Gets the parameters of the query.
		/// </summary>
		public IReadOnlyList<DbParameter> Parameters { get; }

		/// <summary>
		/// Gets or sets the data; setting it marks it as set.
		/// </summary>
		public object Data
		{
			get => _data;
			set
			{
				_data = value;
				HasTheDataBeenSet = true;
			}
		}

		/// <summary>
		/// Gets whether the host set the data.
		/// </summary>
		public bool HasTheDataBeenSet { get; private set; }
	}
}
