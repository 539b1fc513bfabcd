using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Toolkit;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	/// <summary>
	/// Represents a text together with its style.
	/// </summary>
	internal class StyledLabel : ITextShape, global::TooltipContent
	{
		/// <summary>
		/// Backing field for <see cref="style" /> property.
		/// </summary>
		private IStyle2 _style;

		/// <summary>
		/// Backing field for <see cref="Text" /> property.
		/// </summary>
		private string _text;

		/// <summary>
		/// Getting style. 
		/// </summary>
		public IStyle2 style
		{
			get
			{
				return this._style;
			}
			private set
			{
				this._style = value;
			}
		}

		/// <summary>
		/// Getting text.
		/// </summary>
		public string Text
		{
			get
			{
				return this._text;
			}
			private set
			{
				this._text = value;
			}
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="StyledLabel" /> class.
		/// </summary>
		/// <param name="text">Specifies the text.</param>
		/// <param name="style">Specifies the style.</param>
		public StyledLabel(string text, IStyle2 style)
		{
			this.Text = text;
			this.style = style;
		}
	}
}
