using System.Runtime.CompilerServices;
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Chart.CoreFramework.Style;
using GrapeCity.DataVisualization.Toolkit;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	/// <summary>
	/// Represents a style value that holds a color.
	/// </summary>
	internal class FillValue : ValueBase, IDataValueHolder, IStringFormatter, IInterfaceQuery, IStringifiable
	{
		/// <summary>
		/// Specifies the style value.
		/// </summary>
		private readonly IColor _value;

		/// <summary>
		/// Initializes a new instance of the <see cref="FillValue" /> class.
		/// </summary>
		/// <param name="value">Specifies the style value.</param>
		public FillValue(IColor value)
		{
			this._value = value;
		}

		/// <summary>
		/// Serializes style value.
		/// </summary>
		/// <param name="groupIndent">Backing field for source code indent.</param>
		/// <param name="indent">Indent for source code align.</param>
		/// <returns>
		/// Source code of the style value.
		/// </returns>
		public override string _toString(string groupIndent = null, string indent = null)
		{
			return FormatToken._toTemplateString(this._stringify());
		}

		/// <summary>
		/// Gets the value of the style. Can be already resolved.
		/// </summary>
		/// <returns>
		/// The value of the style.
		/// </returns>
		private string _getValue(IColor value)
		{
			if (value is ChartColor)
			{
				return ((ChartColor)value).color;
			}
			return null;
		}

		/// <summary>
		/// The value of the style.
		/// </summary>
		/// <value>
		/// <see cref="IColor" />
		/// </value>
		public IColor value
		{
			get
			{
				return this._value;
			}
		}

		/// <summary>
		/// Gets the serialization source code object that stringify method expected.
		/// </summary>
		/// <returns>
		/// Source code object to generate final source code of type <see cref="!:GrapeCity.DataVisualization.Chart.IChartSerializable" />.
		/// </returns>
		public ITypedValue _stringify()
		{
			string text = this._getValue(this._value);
			bool flag = text != null;
			if (flag)
			{
				return new FormatToken("Value", text);
			}
			return null;
		}

		/// <summary>
		/// Queries the interface from style.
		/// </summary>
		/// <param name="itype">Specifies the name of the queried interface.</param>
		/// <returns>Returns itself (represent <see cref="!:GrapeCity.DataVisualization.Chart.IStyleValue" />) if queried <see cref="!:GrapeCity.DataVisualization.Chart.IStyleValue" />
		/// or <see cref="!:GrapeCity.DataVisualization.Chart.IChartSerializable" />, otherwise <see langword="null" />.</returns>
		public override IInterfaceQuery queryInterface(string itype)
		{
			bool flag = itype == "GrapeCity.DataVisualization.Chart.IStyleValue" || itype == "GrapeCity.DataVisualization.Chart.IChartSerializable";
			if (flag)
			{
				return this;
			}
			return null;
		}
	}
}
