/*
 * Builds a style sheet from a Normal rule and a Heading1 rule and checks that Heading1 resolves
 * relative and inherited values and writes itself back as CSS. It then points a control's rule at
 * that sheet by class name and adds a property of its own.
 */
using System.Drawing;
using Xunit;

namespace Tests.Part016
{
	public class StyleSheetTests
	{
		[Fact]
		public void RulesReadFromLayoutInheritAndWriteBack()
		{
			var sheet = new DDCssLib.StyleSheet(true);
			sheet.Clear();
			sheet.Add("Normal", DDCssLib.StyleSheet.NormalStyle, null);
			var heading = sheet.Add("Heading1", "font-size: 1.5em; font-weight: bold; color: #FF0000; text-decoration: underline line-through", null);
			// 1.5em gives 15, so the Normal rule's size is 10; the written-back text states it as
			// 15pt.
			Assert.Equal(15f, heading.FontSize);
			Assert.Equal("Arial", heading.FontFamily);
			Assert.Equal(DDCssLib.ddFontWeightTypes.Bold, heading.FontWeight);
			Assert.Equal(Color.FromArgb(255, 0, 0).ToArgb(), heading.ForeColor.ToArgb());
			Assert.True(heading.Font.Bold && heading.Font.Underline && heading.Font.Strikeout);
			Assert.Equal("Heading1", heading.ClassName);
			Assert.Equal("color: #FF0000; font-size: 15pt; font-weight: bold; text-decoration: underline line-through", heading.CSSText);

			var control = new GrapeCity.ActiveReports.Internal.CssStyleRule();
			control.SetStyleSheet(sheet);
			control.ClassName = "Heading1";
			control.CSSText = "font-style: italic";
			Assert.Equal(15f, control.FontSize);
			Assert.Equal(DDCssLib.ddFontStyleTypes.Italic, control.FontStyle);
			Assert.Equal("Heading1", control.ClassName);
		}
	}
}
