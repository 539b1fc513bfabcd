/*
 * Tries the NativeColorFactory parser first and falls back to HslaParser, returning null when
 * neither of them yields a color.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
internal class ColorParser{public static IAlphaColor _buildNativeColorFromCss(string css){
 IRgbColor rgb=NativeColorFactory._buildRgbaNativeColorFromCss(css);
 int d; if(rgb!=null){d=0;}else{d=1;}
if(d==0){return rgb;}
 IHslColor hsl=HslaParser._buildHslaNativeColorFromCss(css);
 int e; if(hsl!=null){e=0;}else{e=1;}
if(e==0){return hsl;}
 return null;}}}
