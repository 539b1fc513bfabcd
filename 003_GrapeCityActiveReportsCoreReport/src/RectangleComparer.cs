namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  /// <summary>
  /// Rectangle comparer implementation which uses <seealso cref="IValueEquality{T}"/> to compare the coordinates of rectangles.
  /// </summary>
  internal class RectangleComparer : IValueEquality<IRectangle>
  {
    /// <summary>
    /// Rectangle comparer implementation which rounds numbers to nearest pixel for comparison.
    /// </summary>
    public static readonly IValueEquality<IRectangle> _rectanglePixelRoundEqualityComparer = new RectangleComparer();
    private readonly IValueEquality<double?> _numberComparer;

    /// <summary>
    /// Creates an instance of RectangleComparer.
    /// </summary>
    public RectangleComparer(double? d = null)
    {
      _numberComparer = d != null
        ? new PixelRoundComparer(d)
        : PixelRoundComparer._numberPixelRoundEqualityComparer as
            IValueEquality<double?>;
    }

    #region Methods (1)

    // Public Methods (1) 

    public bool _equalsWith(IRectangle a, IRectangle b)
    {
      if (a == null || b == null)
      {
        return a == null && b == null;
      }
      else
      {
        return _numberComparer._equalsWith(a.Left, b.Left) &&
              _numberComparer._equalsWith(a.Top, b.Top) &&
              _numberComparer._equalsWith(a.width, b.width) &&
              _numberComparer._equalsWith(a.height, b.height);
      }
    }

    #endregion Methods 
  }
}
