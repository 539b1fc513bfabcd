using System.ComponentModel;
using System.Drawing.Text;
using System.Linq;

namespace GrapeCity.ActiveReports.Document.Drawing.Internal
{
	/// <summary>
	/// Converter of a font name property: any name may be typed, and the families installed on the system are
	/// offered.
	/// </summary>
	public sealed class FontNameConverter : StringConverter
	{
		public override bool GetStandardValuesSupported(ITypeDescriptorContext context) => true;

		public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
		{
			using (var fonts = new InstalledFontCollection())
				return new StandardValuesCollection(fonts.Families.Select(f => f.Name).ToArray());
		}
	}
}
