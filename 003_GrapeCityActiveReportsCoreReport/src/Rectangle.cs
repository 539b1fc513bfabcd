/*
 * A mutable rectangle stored as left, top, width and height doubles, where every setter rejects
 * NaN and values that ScriptOperators._isNumber refuses by throwing a ChartTypeException. Right,
 * bottom, location, center and size are derived on each read. Inflate and offset change the
 * instance in place through those setters, and clone copies the four values into a new Rectangle.
 * A static field holds a shared zero rectangle whose setters all throw.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  using GrapeCity.DataVisualization.Chart;

  internal class Rectangle : IRectangle, ICloneable<IRectangle>, IValueEquatable<IRectangle>
  {
    #region Constructors (1) 

    /// <summary>
    /// Arguments pass through the validating setters in order, so an invalid height throws after
    /// left, top and width are already set. Negative sizes are not rejected.
    /// </summary>
    public Rectangle(double left, double top, double width, double height)
    {
      this.Left = left;
      this.Top = top;
      this.width = width;
      this.height = height;
    }

    #endregion Constructors 

    #region Properties (9) 

    public double Left
    {
      get
      {
        return _left;
      }
      set
      {
        if (!ScriptOperators._isNumber(value) || double.IsNaN(value))
        {
          throw new ChartTypeException(
              (ErrorCode)ChartDataLoader.GetIntValue(20), new object[] { value });
        }
        // Skips only assignments of an equal value, so the result is the same either way.
        if (_left != value)
        {
          _left = value;
        }
      }
    }

    public double Top
    {
      get
      {
        return _top;
      }
      set
      {
        if (!ScriptOperators._isNumber(value) || double.IsNaN(value))
        {
          throw new ChartTypeException(
              (ErrorCode)ChartDataLoader.GetIntValue(20), new object[] { value });
        }
        if (_top != value)
        {
          _top = value;
        }
      }
    }

    public double width
    {
      get
      {
        return _width;
      }
      set
      {
        if (!ScriptOperators._isNumber(value) || double.IsNaN(value))
        {
          throw new ChartTypeException(
              (ErrorCode)ChartDataLoader.GetIntValue(20), new object[] { value });
        }
        if (_width != value)
        {
          _width = value;
        }
      }
    }

    public double height
    {
      get
      {
        return _height;
      }
      set
      {
        if (!ScriptOperators._isNumber(value) || double.IsNaN(value))
        {
          throw new ChartTypeException(
              (ErrorCode)ChartDataLoader.GetIntValue(20), new object[] { value });
        }
        if (_height != value)
        {
          _height = value;
        }
      }
    }

    public double right
    {
      get
      {
        return (Left + width);
      }
    }

    public double bottom
    {
      get
      {
        return (Top + height);
      }
    }

    public IPoint location
    {
      get
      {
        return new Point2D(Left, Top);
      }
    }

    public IPoint center
    {
      get
      {
        // For example, Rectangle(10, 20, 4, 6) has its center at (12, 23).
        return new Point2D(Left + (width / 2), Top + (height / 2));
      }
    }

    public ISize Size
    {
      get
      {
        return new RegionSize(width, height);
      }
    }

    public double left { get => Left; set => Left = value; }

    public double top { get => Top; set => Top = value; }

    public ISize size => Size;

    #endregion Properties 

    #region Methods (6) 

    // Public Methods (6) 

    public bool contains(IPoint point)
    {
      // Half-open bounds: Rectangle(0, 0, 10, 10) contains (0, 0) but not (10, 5).
      return ((point.X >= Left) && (point.X < right)) && ((point.Y >= Top) && (point.Y < bottom));
    }

      public bool intersectsWith(IRectangle rectangle)
      {
          // Strict comparisons, so Rectangle(0, 0, 10, 10) and Rectangle(10, 0, 5, 5) share an
          // edge but do not intersect.
          return (Left < rectangle.right)
              && (right > rectangle.Left) && (Top < rectangle.bottom) && (bottom > rectangle.Top);
      }

    public void inflate(double width, double height)
    {
      // Grows by the given amounts on every side. For example, (10, 10, 4, 4).inflate(1, 2)
      // becomes (9, 8, 6, 8). Negative amounts shrink it, and the width can go below zero.
      Left -= width;
      Top -= height;

      this.width += width * 2;
      this.height += height * 2;
    }

    public void offset(double x, double y)
    {
      Left += x;
      Top += y;
    }

    public IRectangle clone()
    {
      // Copies the current values, so later changes to either rectangle do not affect the other.
      return new Rectangle(Left, Top, width, height);
    }

      public bool equalsWith(IRectangle rectangle)
      {
          // Uses exact double equality. RectangleComparer compares through a pixel-rounding number
          // comparer instead.
          return ((rectangle != null) && (Left == rectangle.Left)) && ((Top == rectangle.Top)
              && ((width == rectangle.width) && (height == rectangle.height)));
      }


    #endregion Methods 

    #region Fields (5) 

    private double _height;
    private double _left;
    private double _top;
    private double _width;

    /// <summary>
    /// A single shared instance that is created once per type. Any attempt to modify it throws.
    /// </summary>
    public static readonly IRectangle ReadOnlyRect = new ReadOnlyRect();

    #endregion Fields 
  }
}
