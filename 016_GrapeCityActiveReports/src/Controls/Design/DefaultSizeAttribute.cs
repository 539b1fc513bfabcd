using System;
using System.Drawing;
using System.Drawing.Design;

namespace GrapeCity.ActiveReports.Controls.Design
{
	/// <summary>
	/// Specifies the default width and height of a component in design mode.
	/// </summary>
	[AttributeUsage(AttributeTargets.All)]
	public class DefaultSizeAttribute : Attribute
	{
		private SizeF m_size;

		/// <summary>
		/// Constructor.
		/// </summary>
		public DefaultSizeAttribute(float width, float height)
		{
			// Width and height are stored as given, with no range check, and the Size setter can
			// replace both later.
			m_size.Width = width;
			m_size.Height = height;
		}
		/// <summary>
		/// Gets or sets the size of a component in design mode
		/// </summary>
		public SizeF Size
		{
			get { return m_size; }
			set { m_size = value; }
		}
	}
}
