using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Dynamic;
using System.Linq;

namespace GrapeCity.BI.Data.DataProviders
{
	/// <summary>
	/// Event arguments for locating a data source by custom connection.
	/// </summary>
	public sealed class LocateDataSourceArgs
	{
		private readonly string _name;
		private readonly IReadOnlyList<DbParameter> _parameters;
		/// <summary>
		/// True once SetData was called, even with null; the handler result is read only when this
		/// is set.
		/// </summary>
		internal bool hasData;

		/// <summary>
		/// Gets the unique name of the data source.
		/// </summary>
		public string Name
			=> _name;

		/// <summary>
		/// Parameters that should be passed to the data source.
		/// </summary>
		public IReadOnlyList<DbParameter> Parameters
			=> _parameters;

		internal LocateDataSourceArgs(string name, DbParameterCollection parameters)
		{
			_name = name;

			// Parameters are copied into a read-only list; a null collection gives an empty list,
			// so Parameters is never null.
			IReadOnlyList<DbParameter> list = parameters?.OfType<DbParameter>().ToList().AsReadOnly();
			_parameters = list ?? Array.Empty<DbParameter>();
		}


		object _data;

		/// <summary>
		/// Sets a user data source.
		/// </summary>
		/// <remarks>
		/// User data sources can be of the following types: <c>XmlReader</c>, <c>XmlDocument</c>, <c>XPathDocument</c>.
		/// </remarks>
		public void SetData(object data)
		{
			_data = data;
			hasData = true;
		}

		internal object Data
		{
			get { return _data; }
			private set { _data = value; }
		}
	}
}
