/*
 * HSL color with alpha whose components can't be changed from outside. The constructor wraps the
 * hue with a remainder and bounds all components. _toCss prints them as CSS text, picking one of
 * two templates by alpha.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
internal class HslaColor : ColorBase,IHslColor, IAlphaColor{
    private double hue;private double saturation;private double lightness;
    public double Hue{get{return hue;}private set{hue=value;}}public double _saturation{get{return saturation;}private set{saturation=value;}}public double _lightness{get{return lightness;}private set{lightness=value;}}
    public HslaColor(double hueValue,double saturationValue,double lightnessValue,double alphaValue=1d) : base(alphaValue){
    // The remainder uses the same bound as the upper clamp limit below; C#'s % keeps the sign of
    // the dividend, so a negative hue stays negative at this step.
    hueValue%=ChartDataLoader.GetDoubleValue(19);
    Hue=(double)MathHelpers._clamp(hueValue,ChartDataLoader.GetDoubleValue(0),ChartDataLoader.GetDoubleValue(19));
    _saturation=(double)MathHelpers._clamp(saturationValue,ChartDataLoader.GetDoubleValue(0),ChartDataLoader.GetDoubleValue(1));
    _lightness=(double)MathHelpers._clamp(lightnessValue,ChartDataLoader.GetDoubleValue(0),ChartDataLoader.GetDoubleValue(1));}
/// <summary>
/// Alpha, saturation and lightness are scaled by the same factor and rounded. When the rounded
/// alpha is above the threshold, the first template gets no alpha argument. Otherwise the second
/// template gets an extra slot holding the rounded alpha scaled back down.
/// </summary>
public override string _toCss(){double a = MathHelper.round(_alpha*ChartDataLoader.GetDoubleValue(27));if(a>ChartDataLoader.GetDoubleValue(111)){
 object[] args=new object[ChartDataLoader.GetIntValue(14)];args[ChartDataLoader.GetIntValue(0)]=Hue;args[ChartDataLoader.GetIntValue(1)]=MathHelper.round(_saturation*ChartDataLoader.GetDoubleValue(27));args[ChartDataLoader.GetIntValue(3)]=MathHelper.round(_lightness*ChartDataLoader.GetDoubleValue(27));
 return EnumHelpers._format(TextResources.DecodeText("", 59827),args);}
 object[] argsWithAlpha=new object[ChartDataLoader.GetIntValue(21)];argsWithAlpha[ChartDataLoader.GetIntValue(0)]=Hue;argsWithAlpha[ChartDataLoader.GetIntValue(1)]=MathHelper.round(_saturation*ChartDataLoader.GetDoubleValue(27));argsWithAlpha[ChartDataLoader.GetIntValue(3)]=MathHelper.round(_lightness*ChartDataLoader.GetDoubleValue(27));argsWithAlpha[ChartDataLoader.GetIntValue(14)]=a/ChartDataLoader.GetDoubleValue(27);
 return EnumHelpers._format(TextResources.DecodeText("", 61758),argsWithAlpha);}}
}
