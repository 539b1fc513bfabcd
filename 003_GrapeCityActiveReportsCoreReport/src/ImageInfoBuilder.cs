/*
 * Returns null for a null or empty source, otherwise wraps it in an ImageSource and starts loading
 * it through the waitable when one is given.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
internal class ImageInfoBuilder:IImageInfoBuilder{
public IImageInfo buildImageInfo(string source,IWaitable waitable){int d;if(EnumHelpers._isNullOrEmptyString(source)){d=0;}else{d=1;}if(d==0){return null;}
 ImageSource image=new ImageSource(source);int e;if(waitable!=null){e=0;}else{e=1;}if(e==0){waitable.load(image);}
 return image;}
public static readonly IImageInfoBuilder _imageInfoBuilder=new ImageInfoBuilder();}}
