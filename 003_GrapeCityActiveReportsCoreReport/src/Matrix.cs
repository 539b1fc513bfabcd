/*
 * Mutable 2D affine transform stored as six numbers in values. translate, rotate, scale, skew and
 * shear each build an operation and pass it to Multiply, which composes it onto the entries in
 * place. Because Multiply post-multiplies, the most recently added operation is the first one
 * applied by transformPoint.
 */
using System.Collections.Generic;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
internal class Matrix:IMatrix,ICloneable<IMatrix>{
/// <summary>
/// A null source gives the default entries, and a list of the accepted length is stored through
/// ArrayExtensions.slice. Any other length throws ChartTypeException carrying the source list.
/// </summary>
private List<double> _values;public Matrix(System.Collections.Generic.List<double> source=null){if((source==null?0:1)==0){
values = new System.Collections.Generic.List<double>(){ChartDataLoader.GetDoubleValue(1),ChartDataLoader.GetDoubleValue(0),ChartDataLoader.GetDoubleValue(0),ChartDataLoader.GetDoubleValue(1),ChartDataLoader.GetDoubleValue(0),ChartDataLoader.GetDoubleValue(0)};return;}
if(source.Count==ChartDataLoader.GetIntValue(20)){values=ArrayExtensions.slice<double>(source);
return;}
else{int e=ChartDataLoader.GetIntValue(27);object[] f=new object[ChartDataLoader.GetIntValue(1)];f[ChartDataLoader.GetIntValue(0)]=source;throw new ChartTypeException((GrapeCity.DataVisualization.Chart.ErrorCode)e,f);}}
    /// <summary>
    /// Computes M times N, where N = [a c e; b d f]. All old entries are read first because each
    /// new entry mixes several of them. Example: with m0=2, m3=3 and the rest zero, calling with
    /// a=d=1, b=c=0, e=5, f=7 keeps m0 and m3 and sets the offsets to 10 and 21.
    /// </summary>
    private void Multiply(double a,double b,double c,double d,double e,double f){
 double m0=ArrayExtensions.Get<double>(values,ChartDataLoader.GetIntValue(0));
 double m1=ArrayExtensions.Get<double>(values,ChartDataLoader.GetIntValue(1));
 double m2=ArrayExtensions.Get<double>(values,ChartDataLoader.GetIntValue(3));
 double m3=ArrayExtensions.Get<double>(values,ChartDataLoader.GetIntValue(14));
 double m4=ArrayExtensions.Get<double>(values,ChartDataLoader.GetIntValue(21));
 double m5=ArrayExtensions.Get<double>(values,ChartDataLoader.GetIntValue(27));
 ArrayExtensions.Set<double>(values,ChartDataLoader.GetIntValue(0),m0*a+m2*b);
 ArrayExtensions.Set<double>(values,ChartDataLoader.GetIntValue(1),m1*a+m3*b);
 ArrayExtensions.Set<double>(values,ChartDataLoader.GetIntValue(3),m0*c+m2*d);
 ArrayExtensions.Set<double>(values,ChartDataLoader.GetIntValue(14),m1*c+m3*d);
 ArrayExtensions.Set<double>(values,ChartDataLoader.GetIntValue(21),m0*e+m2*f+m4);
 ArrayExtensions.Set<double>(values,ChartDataLoader.GetIntValue(27),m1*e+m3*f+m5);}
public IMatrix clone(){return new Matrix(values);}
public List<double> values{get{return _values;}private set{_values=value;}}
/// <summary>
/// Writes in place the same constant lookups the default constructor uses, in Multiply's m0..m5
/// order, keeping the same list.
/// </summary>
public void reset(){
 ArrayExtensions.Set<double>(values,ChartDataLoader.GetIntValue(0),ChartDataLoader.GetDoubleValue(1));
 ArrayExtensions.Set<double>(values,ChartDataLoader.GetIntValue(1),ChartDataLoader.GetDoubleValue(0));
 ArrayExtensions.Set<double>(values,ChartDataLoader.GetIntValue(3),ChartDataLoader.GetDoubleValue(0));
 ArrayExtensions.Set<double>(values,ChartDataLoader.GetIntValue(14),ChartDataLoader.GetDoubleValue(1));
 ArrayExtensions.Set<double>(values,ChartDataLoader.GetIntValue(21),ChartDataLoader.GetDoubleValue(0));
 ArrayExtensions.Set<double>(values,ChartDataLoader.GetIntValue(27),ChartDataLoader.GetDoubleValue(0));}
/// <summary>
/// Uses the determinant m0*m3 - m1*m2 (m0=2, m3=4, m1=m2=0 gives 8). If it equals the
/// GetDoubleValue(0) constant, null is returned. Otherwise each adjugate term is scaled by
/// GetDoubleValue(1) over the determinant and goes into a new Matrix, leaving this one unchanged.
/// </summary>
public IMatrix invert(){
 double m0=ArrayExtensions.Get<double>(values,ChartDataLoader.GetIntValue(0));
 double m1=ArrayExtensions.Get<double>(values,ChartDataLoader.GetIntValue(1));
 double m2=ArrayExtensions.Get<double>(values,ChartDataLoader.GetIntValue(3));
 double m3=ArrayExtensions.Get<double>(values,ChartDataLoader.GetIntValue(14));
 double m4=ArrayExtensions.Get<double>(values,ChartDataLoader.GetIntValue(21));
 double m5=ArrayExtensions.Get<double>(values,ChartDataLoader.GetIntValue(27));
 double det=m0*m3-m1*m2;
 if(det==ChartDataLoader.GetDoubleValue(0)){return null;}
 det=ChartDataLoader.GetDoubleValue(1)/det;
 List<double> result=new List<double>();
 ArrayExtensions.Push<double>(result,new double[]{m3*det});
 ArrayExtensions.Push<double>(result,new double[]{-m1*det});
 ArrayExtensions.Push<double>(result,new double[]{-m2*det});
 ArrayExtensions.Push<double>(result,new double[]{m0*det});
 ArrayExtensions.Push<double>(result,new double[]{(m2*m5-m3*m4)*det});
 ArrayExtensions.Push<double>(result,new double[]{(m1*m4-m0*m5)*det});
 return new Matrix(result);}
/// <summary>
/// A null argument is ignored; otherwise the other matrix is composed on through Multiply, so it
/// acts on points before this matrix's earlier operations.
/// </summary>
public void transform(IMatrix other){int c;if(other!=null){c=0;}else{c=1;}if(c==0){
 List<double> b=other.values;
 Multiply(ArrayExtensions.Get<double>(b,ChartDataLoader.GetIntValue(0)),ArrayExtensions.Get<double>(b,ChartDataLoader.GetIntValue(1)),ArrayExtensions.Get<double>(b,ChartDataLoader.GetIntValue(3)),ArrayExtensions.Get<double>(b,ChartDataLoader.GetIntValue(14)),ArrayExtensions.Get<double>(b,ChartDataLoader.GetIntValue(21)),ArrayExtensions.Get<double>(b,ChartDataLoader.GetIntValue(27)));}}
/// <summary>
/// A missing y falls back to the GetDoubleValue(0) constant; a NaN offset throws
/// ChartFormatException carrying x and the original y.
/// </summary>
public void translate(double x, double? y=default(double?)){ double dy=EnumHelpers._toNonNullNumber(y,ChartDataLoader.GetDoubleValue(0));
 if(DoubleHelper.isNaN(x)||DoubleHelper.isNaN(dy)){int f=ChartDataLoader.GetIntValue(27);object[] g=new object[ChartDataLoader.GetIntValue(3)];g[ChartDataLoader.GetIntValue(0)]=x;g[ChartDataLoader.GetIntValue(1)]=y;throw new ChartFormatException((GrapeCity.DataVisualization.Chart.ErrorCode)f,g);}
 Multiply(ChartDataLoader.GetDoubleValue(1),ChartDataLoader.GetDoubleValue(0),ChartDataLoader.GetDoubleValue(0),ChartDataLoader.GetDoubleValue(1),x,dy);}
/// <summary>
/// A NaN angle throws. A null center uses the GetDoubleValue(0) constant for both coordinates, and
/// the center enters only the offset terms.
/// </summary>
public void rotate(double angle, IPoint center=null){
 if(DoubleHelper.isNaN(angle)){int k=ChartDataLoader.GetIntValue(27);object[] l=new object[ChartDataLoader.GetIntValue(1)];l[ChartDataLoader.GetIntValue(0)]=angle;throw new ChartFormatException((GrapeCity.DataVisualization.Chart.ErrorCode)k,l);}
 double cx=center==null?ChartDataLoader.GetDoubleValue(0):center.X;
 double cy=center==null?ChartDataLoader.GetDoubleValue(0):center.Y;
 double cos=MathHelper.cos(angle);
 double sin=MathHelper.sin(angle);
 Multiply(cos,sin,-sin,cos,(ChartDataLoader.GetDoubleValue(1)-cos)*cx+cy*sin,(ChartDataLoader.GetDoubleValue(1)-cos)*cy-cx*sin);}
/// <summary>
/// A missing y reuses x, so scale(x) scales both axes alike; NaN throws as in translate.
/// </summary>
public void scale(double x, double? y=default(double?)){ double sy=EnumHelpers._toNonNullNumber(y,x);
 if(DoubleHelper.isNaN(x)||DoubleHelper.isNaN(sy)){int f=ChartDataLoader.GetIntValue(27);object[] g=new object[ChartDataLoader.GetIntValue(3)];g[ChartDataLoader.GetIntValue(0)]=x;g[ChartDataLoader.GetIntValue(1)]=y;throw new ChartFormatException((GrapeCity.DataVisualization.Chart.ErrorCode)f,g);}
 Multiply(x,ChartDataLoader.GetDoubleValue(0),ChartDataLoader.GetDoubleValue(0),sy,ChartDataLoader.GetDoubleValue(0),ChartDataLoader.GetDoubleValue(0));}
/// <summary>
/// Unlike translate, rotate and scale, a NaN angle returns silently and leaves the matrix
/// unchanged; the angles go in as tangents in the off-diagonal slots.
/// </summary>
public void Skew(double angleX, double angleY){if(DoubleHelper.isNaN(angleX)||DoubleHelper.isNaN(angleY)){return;}
 Multiply(ChartDataLoader.GetDoubleValue(1),MathHelper.tan(angleY),MathHelper.tan(angleX),ChartDataLoader.GetDoubleValue(1),ChartDataLoader.GetDoubleValue(0),ChartDataLoader.GetDoubleValue(0));}
public void skewX(double angle){Skew(angle,ChartDataLoader.GetDoubleValue(0));}
public void skewY(double angle){Skew(ChartDataLoader.GetDoubleValue(0),angle);}
/// <summary>
/// NaN returns silently, as in Skew; x goes into Multiply's c slot and y into its b slot.
/// </summary>
public void shear(double x, double y){if(DoubleHelper.isNaN(x)||DoubleHelper.isNaN(y)){return;}
 Multiply(ChartDataLoader.GetDoubleValue(1),y,x,ChartDataLoader.GetDoubleValue(1),ChartDataLoader.GetDoubleValue(0),ChartDataLoader.GetDoubleValue(0));}
/// <summary>
/// Overwrites and returns the caller's point when one is given, otherwise a new Point2D. X = m0*x +
/// m2*y + m4 and Y = m1*x + m3*y + m5; for example m0=2, m3=3, m4=5, m5=7 with the rest zero maps
/// (1,1) to (7,10).
/// </summary>
public IPoint transformPoint(double x,double y, IPoint result=null){ if(result==null){
  result=new Point2D(ChartDataLoader.GetDoubleValue(0),ChartDataLoader.GetDoubleValue(0));}
 result.X=ArrayExtensions.Get<double>(values,ChartDataLoader.GetIntValue(0))*x+ArrayExtensions.Get<double>(values,ChartDataLoader.GetIntValue(3))*y+ArrayExtensions.Get<double>(values,ChartDataLoader.GetIntValue(21));result.Y=ArrayExtensions.Get<double>(values,ChartDataLoader.GetIntValue(1))*x+ArrayExtensions.Get<double>(values,ChartDataLoader.GetIntValue(14))*y+ArrayExtensions.Get<double>(values,ChartDataLoader.GetIntValue(27));return result;}}}
