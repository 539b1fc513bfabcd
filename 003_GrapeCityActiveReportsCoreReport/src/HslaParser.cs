/*
 * Parses CSS HSL text into an HslaColor. It accepts two prefixed forms that end with a closing
 * marker, splits the inner text on a separator, reads hue as a plain number and reads saturation
 * and lightness through ParsePercentage; any other text yields null.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
internal class HslaParser{public static IHslColor _buildHslaNativeColorFromCss(string css){
 // The first form needs its prefix at index 0 and the first match of the closing marker at the
 // last character; it expects a different part count from the second form.
 if(StringExtensions.indexOf(css,TextResources.DecodeText("", 60407))==0&&StringExtensions.indexOf(css,TextResources.DecodeText("", 61342))==css.Length-ChartDataLoader.GetIntValue(1)){
  List<string> parts=StringExtensions.split(StringExtensions.substring(css,ChartDataLoader.GetDoubleValue(31),(double)(css.Length-ChartDataLoader.GetIntValue(1))),TextResources.DecodeText("", 59074));
  if(parts.Count!=ChartDataLoader.GetIntValue(21)){return null;}
  // The part at slot GetIntValue(14) becomes alpha, read as a plain number rather than as a
  // percentage.
  return new HslaColor(DoubleHelper.parseFloat(ArrayExtensions.Get<string>(parts,ChartDataLoader.GetIntValue(0))),ParsePercentage(ArrayExtensions.Get<string>(parts,ChartDataLoader.GetIntValue(1))),ParsePercentage(ArrayExtensions.Get<string>(parts,ChartDataLoader.GetIntValue(3))),DoubleHelper.parseFloat(ArrayExtensions.Get<string>(parts,ChartDataLoader.GetIntValue(14))));}
 // Second form: the same closing-marker rule, with a different prefix and start offset.
 if(StringExtensions.indexOf(css,TextResources.DecodeText("", 63243))!=0||StringExtensions.indexOf(css,TextResources.DecodeText("", 61342))!=css.Length-ChartDataLoader.GetIntValue(1)){return null;}
 List<string> values=StringExtensions.split(StringExtensions.substring(css,ChartDataLoader.GetDoubleValue(40),(double)(css.Length-ChartDataLoader.GetIntValue(1))),TextResources.DecodeText("", 59074));
 if(values.Count!=ChartDataLoader.GetIntValue(14)){return null;}
 double hue=DoubleHelper.parseFloat(ArrayExtensions.Get<string>(values,ChartDataLoader.GetIntValue(0)));
 double saturation=ParsePercentage(ArrayExtensions.Get<string>(values,ChartDataLoader.GetIntValue(1)));
 double lightness=ParsePercentage(ArrayExtensions.Get<string>(values,ChartDataLoader.GetIntValue(3)));
 // Any component that parses to NaN rejects the whole text instead of building a color.
 if(DoubleHelper.isNaN(hue)||DoubleHelper.isNaN(saturation)||DoubleHelper.isNaN(lightness)){return null;}
 // This form carries no alpha, so a fixed constant is passed.
 return new HslaColor(hue,saturation,lightness,ChartDataLoader.GetDoubleValue(1));}
/// <summary>
/// Strips a trailing marker and divides by the same factor HslaColor uses when printing; text
/// without that final marker returns the constant GetDoubleValue(2).
/// </summary>
private static double ParsePercentage(string text){if(StringExtensions.lastIndexOf(text,TextResources.DecodeText("", 61809))==text.Length-ChartDataLoader.GetIntValue(1)){return DoubleHelper.parseFloat(StringExtensions.slice(text,ChartDataLoader.GetDoubleValue(0),(double)(text.Length-ChartDataLoader.GetIntValue(1))))/ChartDataLoader.GetDoubleValue(27);}
return ChartDataLoader.GetDoubleValue(2);}}}
