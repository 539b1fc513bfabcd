/*
 * Holds width and height for a matrix-based annotation. The setters ignore NaN and any value not
 * greater than ChartDataLoader.GetDoubleValue(0), and the constructor falls back to that same
 * loaded value when a size is missing.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal class ResizableElement: MatrixAnnotation
  {
    public override IAnnotation _clone()
    {
      // The copy receives only a clone of transformInfo. Its width and height are the
      // constructor's fallback values, not this element's.
      ResizableElement copy = new ResizableElement(default, default, default);
      if(transformInfo != null)
      {
        copy.transformInfo = transformInfo.clone();
      }
      return copy;
    }

    public double width
    {
      get
      {
        return widthValue;
      }
      set
      {
        if(!DoubleHelper.isNaN(value) && value > ChartDataLoader.GetDoubleValue(0))
        {
          widthValue = value;
        }
      }
    }

    public double height
    {
      get
      {
        return heightValue;
      }
      set
      {
        if(!DoubleHelper.isNaN(value) && value > ChartDataLoader.GetDoubleValue(0))
        {
          heightValue = value;
        }
      }
    }

    public ResizableElement(System.Nullable<double> width = default, System.Nullable<double> height = default, System.Nullable<double> rotation = default): base(rotation)
    {
      // A null width or height is replaced by the loaded value. These assignments go to the fields
      // directly and bypass the setters' check.
      widthValue = EnumHelpers._toNonNullNumber(width, ChartDataLoader.GetDoubleValue(0));
      heightValue = EnumHelpers._toNonNullNumber(height, ChartDataLoader.GetDoubleValue(0));
    }

    private double widthValue;
    private double heightValue;
  }
}
