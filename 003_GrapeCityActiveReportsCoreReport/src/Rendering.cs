/*
 * Builds and compares the geometric regions used by chart legends. A builder checks nullable
 * inputs and returns a rectangle, ellipse, path, polygon, intersection or union region, or null
 * when an input is missing or fails its range or count test. Each region class sets its RegionType
 * in its constructor and keeps readonly fields. Its equalsWith first tests for null, then for the
 * same reference, then for the other side's interface type, and then compares fields or member
 * lists. Composite regions compare their lists through a shared list comparer. RegionSize is a
 * mutable width and height pair that validates in its setters, and ShapeStyle with
 * ShapeStyleCloner holds and copies drawing and text style settings.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal class RegionBuilder : IRegionBuilder
  {
    /// <summary>
    /// Returns null as soon as any of the four inputs is missing. Only when all four are present do
    /// the width and then the height go through the same range test against a minimum read from
    /// ChartDataLoader, and the rectangle is built from the unwrapped values only if both pass.
    /// </summary>
    public
    IRegion buildRectangleRegion (
      System.Nullable<double> left,
      System.Nullable<double> top,
      System.Nullable<double> width,
      System.Nullable<double> height)
    {
      // size and minimum are reused, first for the width test and then for the height test, so
      // minimum is read again before each comparison.
      System.Nullable<double> size = default (System.Nullable<double> );
      double minimum = default (double);
      if (!left.HasValue)
        return null;
      if (!top.HasValue)
        return null;
      if (!width.HasValue)
        return null;
      if (!height.HasValue)
        return null;
      size = width;
      minimum = ChartDataLoader.GetDoubleValue (0);
      // The negated comparison becomes 1 or 0 and must equal an integer from ChartDataLoader,
      // joined with HasValue through a non-short-circuit &. If minimum were 2, a width of 5 gives
      // 0 and a width of 1 gives 1, and that flag must match the loaded integer for the method to
      // continue.
      if (!((!(size.GetValueOrDefault () >= minimum) ? 1 : 0) == ChartDataLoader.GetIntValue (0)
      & size.HasValue))
        return null;
      size = height;
      minimum = ChartDataLoader.GetDoubleValue (0);
      // The height uses the same test as the width, with the outcome inverted: passing builds the
      // rectangle, and failing falls through to null.
      if ((!(size.GetValueOrDefault () >= minimum) ? 1 : 0) == ChartDataLoader.GetIntValue (0)
      & size.HasValue)
      {
        return new RectangleRegion (left.Value, top.Value, width.Value, height.Value);
      }
      return null;
    }

    /// <summary>
    /// Wraps a non-null path without copying it, so the PathRegion keeps the caller's reference.
    /// </summary>
    public
    IRegion buildPathRegion (
      IPath path)
    {
      if (path != null)
        return new PathRegion (path);
      return null;
    }

    /// <summary>
    /// Unlike the rectangle builder, the radii are only checked for presence, so any value,
    /// including a negative one or NaN, reaches EllipseRegion.
    /// </summary>
    public
    IRegion buildEllipseRegion (
      System.Nullable<double> centerX,
      System.Nullable<double> centerY,
      System.Nullable<double> radiusX,
      System.Nullable<double> radiusY)
    {
      if (!centerX.HasValue)
        return null;
      if (!centerY.HasValue)
        return null;
      if (!radiusX.HasValue)
        return null;
      if (radiusY.HasValue)
        return new EllipseRegion (centerX.Value, centerY.Value, radiusX.Value, radiusY.Value);
      return null;
    }

    public
    IRegion buildPolygonRegion (
      System.Collections.Generic.List<IPoint> points)
    {
      // The list must be non-null and longer than a count read from ChartDataLoader. The list
      // itself, not a copy, goes to PolygonRegion, so later edits by the caller show up in the
      // region.
      if (points != null
      && points.Count > ChartDataLoader.GetIntValue (0))
        return new PolygonRegion (points);
      return null;
    }

    public
    IRegion buildIntersectionRegion (
      System.Collections.Generic.List<IRegion> regions)
    {
      // The composite builders use a different loader count than the polygon builder to set the
      // fewest member regions allowed. Null entries inside the list are not checked.
      if (regions != null
      && regions.Count > ChartDataLoader.GetIntValue (1))
        return new IntersectionRegion (regions);
      return null;
    }

    public
    IRegion buildUnionRegion (
      System.Collections.Generic.List<IRegion> regions)
    {
      // Same guard as the intersection builder; only the resulting RegionType and the equality
      // rules differ.
      if (regions != null
      && regions.Count > ChartDataLoader.GetIntValue (1))
        return new UnionRegion (regions);
      return null;
    }

    /// <summary>
    /// Shared instance. The builder holds no fields, so one instance can serve every caller.
    /// </summary>
    public static readonly RegionBuilder defaultRegionBuilder = new RegionBuilder ();
  }

  internal class RegionEqualityComparer : EquatableComparer<IRegion>
  {
    /// <summary>
    /// Static initialisers run in textual order, so this must stay above
    /// _regionArrayEqualityComparer, which is built from it.
    /// </summary>
    public static readonly RegionEqualityComparer _regionEqualityComparer = new RegionEqualityComparer ();
    /// <summary>
    /// Used by IntersectionRegion and UnionRegion to compare their member lists.
    /// </summary>
    public static readonly ListEqualityComparer<IRegion> _regionArrayEqualityComparer = new ListEqualityComparer<IRegion> (
      _regionEqualityComparer);
  }

  /// <summary>
  /// All fields are readonly and set once in the constructor, so equality by value stays stable for
  /// the object's life.
  /// </summary>
  internal class EllipseRegion : IEllipseRegion, IRegion, IValueEquatable<IRegion>
  {
    private readonly GrapeCity.DataVisualization.Chart.RegionType regionType;
    private readonly double centerX;
    private readonly double centerY;
    private readonly double radiusX;
    private readonly double radiusY;
    public
    EllipseRegion (
      double centerX,
      double centerY,
      double radiusX,
      double radiusY)
      : base ()
    {
      // The region kind comes from a loader code rather than a parameter, so every EllipseRegion
      // reports the same RegionType.
      regionType = (GrapeCity.DataVisualization.Chart.RegionType)ChartDataLoader.GetIntValue (3);
      this.centerX = centerX;
      this.centerY = centerY;
      this.radiusX = radiusX;
      this.radiusY = radiusY;
    }

    public
    GrapeCity.DataVisualization.Chart.RegionType RegionType {
      get {
        return regionType;
      }
    }

    public
    double CenterX {
      get {
        return centerX;
      }
    }

    public
    double CenterY {
      get {
        return centerY;
      }
    }

    public
    double RadiusX {
      get {
        return radiusX;
      }
    }

    public
    double RadiusY {
      get {
        return radiusY;
      }
    }

    /// <summary>
    /// Compares the kind and then the four numbers in order, stopping at the first difference.
    /// Doubles are compared with ==, so centers of 0.1+0.2 and 0.3 count as different, and a NaN
    /// field makes an ellipse unequal to a copy of itself; only the reference check still matches
    /// it.
    /// </summary>
    public
    bool equalsWith (
      IRegion other)
    {
      if (other == null)
        return ChartDataLoader.GetIntValue (0) != 0;
      if (this == other) {
        return ChartDataLoader.GetIntValue (1) != 0;
      }
      // Any IEllipseRegion qualifies, not only this class, so ellipses from other implementations
      // are compared by value.
      if (other is IEllipseRegion) {
        IEllipseRegion ellipse = other as IEllipseRegion;
        if (RegionType != ellipse.RegionType)
          return ChartDataLoader.GetIntValue (0) != 0;
        if (CenterX != ellipse.CenterX)
          return ChartDataLoader.GetIntValue (0) != 0;
        if (CenterY != ellipse.CenterY)
          return ChartDataLoader.GetIntValue (0) != 0;
        if (RadiusX != ellipse.RadiusX)
          return ChartDataLoader.GetIntValue (0) != 0;
        return RadiusY == ellipse.RadiusY;
      }
      return ChartDataLoader.GetIntValue (0) != 0;
    }
  }

  /// <summary>
  /// Holds the member regions by reference; the kind is set in the constructor.
  /// </summary>
  internal class IntersectionRegion : ICompositeRegion, IRegion, IValueEquatable<IRegion>
  {
    private readonly GrapeCity.DataVisualization.Chart.RegionType regionType;
    private readonly System.Collections.Generic.List<IRegion> regionList;
    public
    IntersectionRegion (
      System.Collections.Generic.List<IRegion> regions)
      : base ()
    {
      regionType = (GrapeCity.DataVisualization.Chart.RegionType)ChartDataLoader.GetIntValue (21);
      regionList = regions;
    }

    public
    GrapeCity.DataVisualization.Chart.RegionType RegionType {
      get {
        return regionType;
      }
    }

    public
    System.Collections.Generic.List<IRegion> regions {
      get {
        return regionList;
      }
    }

    public
    bool equalsWith (
      IRegion other)
    {
      if (other == null)
        return ChartDataLoader.GetIntValue (0) != 0;
      if (this == other) {
        return ChartDataLoader.GetIntValue (1) != 0;
      }
      // Any ICompositeRegion passes this test and RegionType is not compared, so a match depends
      // on the member lists alone.
      if (other is ICompositeRegion) {
        ICompositeRegion composite = other as ICompositeRegion;
        return RegionEqualityComparer._regionArrayEqualityComparer._equalsWith (regions, composite.regions);
      }
      return ChartDataLoader.GetIntValue (0) != 0;
    }
  }

  /// <summary>
  /// Wraps a path and hands equality to the path's own equalsWith.
  /// </summary>
  internal class PathRegion : IPathRegion, IRegion, IValueEquatable<IRegion>
  {
    private readonly GrapeCity.DataVisualization.Chart.RegionType regionType;
    private readonly IPath regionPath;
    public
    PathRegion (
      IPath path)
      : base ()
    {
      regionType = (GrapeCity.DataVisualization.Chart.RegionType)ChartDataLoader.GetIntValue (1);
      regionPath = path;
    }

    public
    GrapeCity.DataVisualization.Chart.RegionType RegionType {
      get {
        return regionType;
      }
    }

    public
    IPath Path {
      get {
        return regionPath;
      }
    }

    public
    bool equalsWith (
      IRegion other)
    {
      if (other == null)
        return ChartDataLoader.GetIntValue (0) != 0;
      if (this == other) {
        return ChartDataLoader.GetIntValue (1) != 0;
      }
      if (other is IPathRegion) {
        IPathRegion pathRegion = other as IPathRegion;
        // RegionBuilder only creates PathRegion for non-null paths, which keeps Path non-null when
        // it is dereferenced here.
        return Path.equalsWith (pathRegion.Path);
      }
      return ChartDataLoader.GetIntValue (0) != 0;
    }
  }

  /// <summary>
  /// Stores the point list by reference; the builder ensures it is non-null and long enough.
  /// </summary>
  internal class PolygonRegion : IPolygonRegion, IRegion, IValueEquatable<IRegion>
  {
    private readonly GrapeCity.DataVisualization.Chart.RegionType regionType;
    private readonly System.Collections.Generic.List<IPoint> pointList;
    public
    PolygonRegion (
      System.Collections.Generic.List<IPoint> points)
      : base ()
    {
      regionType = (GrapeCity.DataVisualization.Chart.RegionType)ChartDataLoader.GetIntValue (14);
      pointList = points;
    }

    public
    GrapeCity.DataVisualization.Chart.RegionType RegionType {
      get {
        return regionType;
      }
    }

    public
    System.Collections.Generic.List<IPoint> points {
      get {
        return pointList;
      }
    }

    public
    bool equalsWith (
      IRegion other)
    {
      if (other == null)
        return ChartDataLoader.GetIntValue (0) != 0;
      if (this == other) {
        return ChartDataLoader.GetIntValue (1) != 0;
      }
      if (other is IPolygonRegion) {
        IPolygonRegion polygon = other as IPolygonRegion;
        // Vertex lists are matched by the PointComparers list comparer. The other region's kind is
        // not compared.
        return PointComparers._pointArrayEqualityComparer._equalsWith (points, polygon.points);
      }
      return ChartDataLoader.GetIntValue (0) != 0;
    }
  }

  internal class RectangleRegion : IRectRegion, IRegion, IValueEquatable<IRegion>
  {
    private readonly GrapeCity.DataVisualization.Chart.RegionType regionType;
    private readonly double leftValue;
    private readonly double topValue;
    private readonly double widthValue;
    private readonly double heightValue;
    public
    RectangleRegion (
      double left,
      double top,
      double width,
      double height)
      : base ()
    {
      regionType = (GrapeCity.DataVisualization.Chart.RegionType)ChartDataLoader.GetIntValue (0);
      leftValue = left;
      topValue = top;
      widthValue = width;
      heightValue = height;
    }

    public
    GrapeCity.DataVisualization.Chart.RegionType RegionType {
      get {
        return regionType;
      }
    }

    public
    double Left {
      get {
        return leftValue;
      }
    }

    public
    double Top {
      get {
        return topValue;
      }
    }

    public
    double width {
      get {
        return widthValue;
      }
    }

    public
    double height {
      get {
        return heightValue;
      }
    }

    /// <summary>
    /// Unlike EllipseRegion, RegionType is not compared. Top is checked before Left, and the last
    /// step returns the height comparison directly. For example, rectangles (0,0,10,5) and
    /// (0,0,10,6) pass the first three checks and differ only in height, so the result is 5 == 6.
    /// </summary>
    public
    bool equalsWith (
      IRegion other)
    {
      if (other == null)
        return ChartDataLoader.GetIntValue (0) != 0;
      if (this == other) {
        return ChartDataLoader.GetIntValue (1) != 0;
      }
      if (other is IRectRegion) {
        IRectRegion rectangle = other as IRectRegion;
        if (Top != rectangle.Top)
          return ChartDataLoader.GetIntValue (0) != 0;
        if (Left != rectangle.Left)
          return ChartDataLoader.GetIntValue (0) != 0;
        if (width != rectangle.width)
          return ChartDataLoader.GetIntValue (0) != 0;
        return height == rectangle.height;
      }
      return ChartDataLoader.GetIntValue (0) != 0;
    }
  }

  /// <summary>
  /// Same layout as IntersectionRegion, but equality needs the other side to be an IUnionRegion.
  /// </summary>
  internal class UnionRegion : IUnionRegion, IRegion, IValueEquatable<IRegion>
  {
    private readonly GrapeCity.DataVisualization.Chart.RegionType regionType;
    private readonly System.Collections.Generic.List<IRegion> regionList;
    public
    UnionRegion (
      System.Collections.Generic.List<IRegion> regions)
      : base ()
    {
      regionType = (GrapeCity.DataVisualization.Chart.RegionType)ChartDataLoader.GetIntValue (27);
      regionList = regions;
    }

    public
    GrapeCity.DataVisualization.Chart.RegionType RegionType {
      get {
        return regionType;
      }
    }

    public
    System.Collections.Generic.List<IRegion> regions {
      get {
        return regionList;
      }
    }

    public
    bool equalsWith (
      IRegion other)
    {
      if (other == null)
        return ChartDataLoader.GetIntValue (0) != 0;
      if (this == other) {
        return ChartDataLoader.GetIntValue (1) != 0;
      }
      if (other is IUnionRegion) {
        IUnionRegion union = other as IUnionRegion;
        // Only member lists are compared, through the shared comparer; RegionType is not checked.
        return RegionEqualityComparer._regionArrayEqualityComparer._equalsWith (regions, union.regions);
      }
      return ChartDataLoader.GetIntValue (0) != 0;
    }
  }

  /// <summary>
  /// The constructor goes through the validating setters, so a size is checked the same way whether
  /// it is built or changed later.
  /// </summary>
  internal class RegionSize : ISize, ICloneable<ISize>, IValueEquatable<ISize>
  {
    private double widthValue;
    private double heightValue;
    public
    RegionSize (
      double width,
      double height)
      : base ()
    {
      this.width = width;
      this.height = height;
    }

    public
    double width {
      get {
        return widthValue;
      }
      set {
        // A value is rejected if it is NaN or if its DoubleHelper type check differs from a
        // resource text. Rejection throws ChartTypeException with a loader error code and the
        // rejected value in the argument array. Infinity is not NaN, so it is judged by the type
        // check alone.
        if (DoubleHelper.TypeOf (value) != TextResources.DecodeText ("", 62021)
        || DoubleHelper.isNaN (value)) {
          int code = ChartDataLoader.GetIntValue (20);
          object[] args = new object[ChartDataLoader.GetIntValue (1)];
          args[ChartDataLoader.GetIntValue (0)] = value;
          throw new ChartTypeException ((GrapeCity.DataVisualization.Chart.ErrorCode)code, args);
        }
        if (widthValue != value) {
          widthValue = value;
        }
      }
    }

    public
    double height {
      get {
        return heightValue;
      }
      set {
        // Same validation as width, compared against its own resource text.
        if (DoubleHelper.TypeOf (value) != TextResources.DecodeText ("", 60952)
        || DoubleHelper.isNaN (value)) {
          int code = ChartDataLoader.GetIntValue (20);
          object[] args = new object[ChartDataLoader.GetIntValue (1)];
          args[ChartDataLoader.GetIntValue (0)] = value;
          throw new ChartTypeException ((GrapeCity.DataVisualization.Chart.ErrorCode)code, args);
        }
        if (heightValue != value) {
          heightValue = value;
        }
      }
    }

    /// <summary>
    /// Builds through the constructor, so the copy is validated again. Cloning a 3 by 4 size gives
    /// a separate 3 by 4 object whose later changes do not affect the source.
    /// </summary>
    public
    ISize clone ()
    {
      return new RegionSize (width, height);
    }

    /// <summary>
    /// There is no same-reference shortcut. Width is compared first, and height only when the
    /// widths match.
    /// </summary>
    public
    bool equalsWith (
      ISize other)
    {
      if (other == null)
        return ChartDataLoader.GetIntValue (0) != 0;
      if (width == other.width)
        return height == other.height;
      return ChartDataLoader.GetIntValue (0) != 0;
    }
  }

  /// <summary>
  /// Every property is nullable or a reference type and stores its value without validation, so a
  /// null assigned to any property is kept as given.
  /// </summary>
  internal class ShapeStyle : IStyle2
  {
    private System.Nullable<double> fillOpacityValue;
    private IColor fillValue;
    private System.Nullable<double> strokeOpacityValue;
    private IColor strokeValue;
    private System.Nullable<double> strokeWidthValue;
    private string strokeDasharrayValue;
    private System.Nullable<bool> scalingStrokeValue;
    private string fontSizeValue;
    private string fontFamilyValue;
    private string fontWeightValue;
    private System.Nullable<GrapeCity.DataVisualization.Chart.FontStyle> fontStyleValue;
    private System.Nullable<double> textOpacityValue;
    private string textFillValue;
    private System.Nullable<bool> textOverlineValue;
    private System.Nullable<bool> textLineThroughValue;
    private System.Nullable<bool> textUnderlineValue;
    private System.Nullable<GrapeCity.DataVisualization.Chart.TextWritingMode> textWritingModeValue;
    public
    System.Nullable<double> fillOpacity {
      get {
        return fillOpacityValue;
      }
      set {
        fillOpacityValue = value;
      }
    }

    public
    IColor Fill {
      get {
        return fillValue;
      }
      set {
        fillValue = value;
      }
    }

    public
    System.Nullable<double> strokeOpacity {
      get {
        return strokeOpacityValue;
      }
      set {
        strokeOpacityValue = value;
      }
    }

    public
    IColor stroke {
      get {
        return strokeValue;
      }
      set {
        strokeValue = value;
      }
    }

    public
    System.Nullable<double> strokeWidth {
      get {
        return strokeWidthValue;
      }
      set {
        strokeWidthValue = value;
      }
    }

    public
    string strokeDasharray {
      get {
        return strokeDasharrayValue;
      }
      set {
        strokeDasharrayValue = value;
      }
    }

    public
    System.Nullable<bool> scalingStroke {
      get {
        return scalingStrokeValue;
      }
      set {
        scalingStrokeValue = value;
      }
    }

    public
    string fontSize {
      get {
        return fontSizeValue;
      }
      set {
        fontSizeValue = value;
      }
    }

    public
    string fontFamily {
      get {
        return fontFamilyValue;
      }
      set {
        fontFamilyValue = value;
      }
    }

    public
    string fontWeight {
      get {
        return fontWeightValue;
      }
      set {
        fontWeightValue = value;
      }
    }

    public
    System.Nullable<GrapeCity.DataVisualization.Chart.FontStyle> fontStyle {
      get {
        return fontStyleValue;
      }
      set {
        fontStyleValue = value;
      }
    }

    public
    System.Nullable<double> textOpacity {
      get {
        return textOpacityValue;
      }
      set {
        textOpacityValue = value;
      }
    }

    public
    string textFill {
      get {
        return textFillValue;
      }
      set {
        textFillValue = value;
      }
    }

    public
    System.Nullable<bool> textOverline {
      get {
        return textOverlineValue;
      }
      set {
        textOverlineValue = value;
      }
    }

    public
    System.Nullable<bool> textLineThrough {
      get {
        return textLineThroughValue;
      }
      set {
        textLineThroughValue = value;
      }
    }

    public
    System.Nullable<bool> textUnderline {
      get {
        return textUnderlineValue;
      }
      set {
        textUnderlineValue = value;
      }
    }

    public
    System.Nullable<GrapeCity.DataVisualization.Chart.TextWritingMode> textWritingMode {
      get {
        return textWritingModeValue;
      }
      set {
        textWritingModeValue = value;
      }
    }
  }

  /// <summary>
  /// Stateless factory, so the static instance can be shared.
  /// </summary>
  internal class ShapeStyleCloner : ICloneFactory<IStyle2>
  {
    public static readonly ShapeStyleCloner _styleCloneMaker = new ShapeStyleCloner ();
    public
    IStyle2 _cloneOf (
      IStyle2 style)
    {
      // Copies the seventeen properties ShapeStyle declares one to one. IColor values are copied
      // as references, so the clone shares color objects with the source. A null style throws
      // NullReferenceException on the first property read.
      return new ShapeStyle () {
        fillOpacity = style.fillOpacity,
        Fill = style.Fill,
        strokeOpacity = style.strokeOpacity,
        stroke = style.stroke,
        strokeWidth = style.strokeWidth,
        strokeDasharray = style.strokeDasharray,
        scalingStroke = style.scalingStroke,
        fontFamily = style.fontFamily,
        fontSize = style.fontSize,
        fontWeight = style.fontWeight,
        fontStyle = style.fontStyle,
        textOpacity = style.textOpacity,
        textFill = style.textFill,
        textOverline = style.textOverline,
        textLineThrough = style.textLineThrough,
        textUnderline = style.textUnderline,
        textWritingMode = style.textWritingMode};
    }
  }
}
