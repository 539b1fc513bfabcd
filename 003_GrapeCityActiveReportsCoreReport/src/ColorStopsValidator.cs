/*
 * Checks a color option and reduces it to a single color. A null option gives null and a plain
 * color value is returned unchanged. A linear gradient is reported through ReportErrors when
 * strict mode is on, then becomes a ChartColorStyle holding its first stop's color. Any other
 * option kind is reported and gives null.
 */
using System;
using System.Text.Json;
using GrapeCity.DataVisualization.Chart;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	class ColorStopsValidator:ValidatorBase<IColorOption>{
		public ColorStopsValidator(bool strict=true):base(strict){}
		public override IColorOption validate(IColorOption option,string path,object context){
			JsonElement? element=default(JsonElement?);
			if(option==null)return null;
			else if(option is IColorValue){
				return option;
			}
			else if(option is LinearGradientOption){
				var strictMode=GetStrictMode(context);
				if(strictMode!=null) {
					if(strictMode.Value)this.ReportErrors<string>(OptionHelper.SerializeOption<IColorOption>(option),path,context,ErrorCode.MISSING_PROPERTY,Array.Empty<object>());
				}
				LinearGradientOption gradient=option as LinearGradientOption;
				// A gradient with no stops falls through to the final null.
				if(gradient.colorStops.Count>0){
					return new ChartColorStyle(
						element
						,strictMode
					){color=ArrayExtensions.Get(gradient.colorStops,0).color};
				}
			}
			else this.ReportErrors<string>(OptionHelper.SerializeOption<IColorOption>(option),path,context,ErrorCode.MISSING_PROPERTY,Array.Empty<object>());
			return null;
		}
	}
}
