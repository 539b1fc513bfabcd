/*
 * A rectangle fixed at zero origin and zero size: the constructor zeroes all four fields and every
 * setter throws a ChartFormatException, so no member can change its state. Edges, location, center
 * and size are computed from the getters on each read, and the lowercase left and top delegate to
 * the throwing Left and Top. Rectangle exposes one shared instance of it as
 * Rectangle.ReadOnlyRect.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  using GrapeCity.DataVisualization.Chart;

  /// <summary>
  /// Read-only rectangle implementation.
  /// </summary>
  internal class ReadOnlyRect : IRectangle, ICloneable<IRectangle>, IValueEquatable<IRectangle>
  {
    private double _left;
    private double _top;
    private double _width;
    private double _height;

    /// <summary>
    /// C# already defaults double fields to 0, so these assignments restate the values every
    /// instance has.
    /// </summary>
    public ReadOnlyRect()
    {
      _left = 0;
      _top = 0;
      _width = 0;
      _height = 0;
    }

    #region Properties (9) 

    public double Left
    {
      get { return _left; }
      // Each setter throws before touching its field, with a message argument that differs per
      // property.
      set { throw new ChartFormatException((ErrorCode)ChartDataLoader.GetIntValue(134), new object[] { TextResources.DecodeText("", 59170) }); }
    }

    public double Top
    {
      get { return _top; }
      set { throw new ChartFormatException((ErrorCode)ChartDataLoader.GetIntValue(134), new object[] { TextResources.DecodeText("", 58681) }); }
    }

    public double width
    {
      get { return _width; }
      set { throw new ChartFormatException((ErrorCode)ChartDataLoader.GetIntValue(134), new object[] { TextResources.DecodeText("", 62115) }); }
    }

    public double height
    {
      get { return _height; }
      set { throw new ChartFormatException((ErrorCode)ChartDataLoader.GetIntValue(134), new object[] { TextResources.DecodeText("", 59315) }); }
    }

    public double right { get { return Left + width; } }
    public double bottom { get { return Top + height; } }

    public IPoint location { get { return new Point2D(Left, Top); } }

    public IPoint center { get { return new Point2D(Left + width / 2, Top + height / 2); } }

    public ISize Size { get { return new RegionSize(width, height); } }

    /// <summary>
    /// Delegates to Left, so writing through left throws as well.
    /// </summary>
    public double left { get => Left; set => Left = value; }

    public double top { get => Top; set => Top = value; }

    public ISize size => Size;

    #endregion Properties 

    #region Methods (6) 

    public bool contains(IPoint point)
    {
      // Left and top edges are inclusive and right and bottom are exclusive, so with zero size no
      // X satisfies 0 <= X < 0 and every point is outside.
      return point.X >= Left && point.X < right && point.Y >= Top && point.Y < bottom;
    }

    public bool intersectsWith(IRectangle rectangle)
    {
      // Strict comparisons mean that merely touching edges do not intersect. For this zero
      // rectangle the test holds only when the other rectangle strictly spans 0 on both axes, for
      // example Rectangle(-1, -1, 2, 2).
      return Left < rectangle.right && right > rectangle.Left && Top < rectangle.bottom && bottom > rectangle.Top;
    }

    public void inflate(double width, double height)
    {
      // The first assignment throws, so inflate and offset never change anything.
      Left -= width;
      Top -= height;
      this.width += 2 * width;
      this.height += 2 * height;
    }

    public void offset(double x, double y)
    {
      Left += x;
      Top += y;
    }

    public IRectangle clone()
    {
      // Returns a fresh zero instance, which equalsWith reports equal to this one.
      return new ReadOnlyRect();
    }

    public bool equalsWith(IRectangle rectangle)
    {
      return rectangle != null && Left == rectangle.Left && Top == rectangle.Top && width == rectangle.width && height == rectangle.height;
    }

    #endregion Methods 
  }
}
