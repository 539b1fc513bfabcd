/*
 * Builds a vector path as a flat list of segment records: move, line, cubic Bézier and figure end.
 * A figure runs from a MoveTo up to the next FigureEnd, and the FigureEnd records whether that
 * figure is closed. The Add methods append segments, usually joining the open figure with a
 * connecting line or starting a new figure after a FigureEnd; arcs, ellipses and Catmull-Rom
 * curves are all turned into Bézier segments. Readers walk the list while keeping a current point:
 * GetBounds caches its rectangle in _bounds, which the Add methods, Transform and Reverse clear
 * when they change the list, and IsVisible tests points with an even-odd ray count. Flatten
 * replaces curves with lines, and Widen flattens first and then outlines each figure by offsetting
 * it forward and back.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using ActiveReports.Chart.Internal;
using System.Numerics;

namespace GrapeCity.ActiveReports.Chart.Drawing.Drawing2D
{
    /// <summary>Предоставляет набор примитивов линий и кривых, благодаря которым можно манипулировать замкнутой и незамкнутыми фигурами, а также их сегментами.</summary>
    public sealed class GraphicsPath : IDisposable
    {
        /// <summary>
        /// Tolerance used in two places: in GetBounds, a width or height under 0.01 yields
        /// RectangleF.Empty; in GetWidenLinesIntersectPoints, it decides when points or slopes
        /// match.
        /// </summary>
        private const float Epsilon = 0.01f;
        /// <summary>
        /// Segments in drawing order. For a BezierTo, Point holds the first control point,
        /// ControlPoint1 the second and ControlPoint2 the end point. Reverse and Flatten replace
        /// this list with a new instance rather than editing it.
        /// </summary>
        private List<PathSegment> _segments = new List<PathSegment>();
        /// <summary>
        /// Cached result of GetBounds; null means it must be recomputed. The Add methods, Transform
        /// and Reverse set it back to null.
        /// </summary>
        private RectangleF? _bounds;


        /// <summary>
        /// A fresh read-only wrapper over the current list on each access. Reverse and Flatten swap
        /// in a new list, so a wrapper kept across those calls still shows the old segments.
        /// </summary>
        internal IReadOnlyCollection<PathSegment> SegmentsView => _segments.AsReadOnly();

        /// <summary>Освобождает все ресурсы, используемые этим объектом <see cref="T:System.Drawing.Drawing2D.GraphicsPath"></see>.</summary>
        public void Dispose()
        {
        }


        /// <summary>Получает массив <see cref="T:System.Drawing.PointF"></see> структур, представляющих точки, образующие путь.</summary>
        /// <returns>Массив <see cref="T:System.Drawing.PointF"></see> структур.</returns>
        public PointF[] PathPoints => PointsInternal().ToArray();

        /// <summary>Получает массив значения байтов, представляющих тип каждой точка, которая соответствует элементу в <see cref="P:System.Drawing.Drawing2D.GraphicsPath.PathPoints"></see> массиве.</summary>
        /// <returns>Массив <see cref="T:System.Byte"></see> объекты, которые определяют тип и атрибуты каждой точки пути.</returns>
        public byte[] PathTypes => TypesInternal().ToArray();

        /// <summary>
        /// Starts with no segments, for which GetBounds returns RectangleF.Empty.
        /// </summary>
        public GraphicsPath()
        {
        }

        /// <summary>Создает копию этого <see cref="T:System.Drawing.Drawing2D.GraphicsPath"></see> объект.</summary>
        /// <returns>Этого <see cref="T:System.Drawing.Drawing2D.GraphicsPath"></see> объект, который является глубокой копией этого <see cref="T:System.Drawing.Drawing2D.GraphicsPath"></see> объект</returns>
        public GraphicsPath Clone()
        {
            // PathSegment is a struct, so the private constructor's AddRange copies each segment
            // by value and the clone's list is independent of this one. The cached bounds are
            // carried over as they are.
            return new GraphicsPath(_segments, _bounds);
        }

        /// <summary>
        /// Used by Clone and by the Widen helper. Bounds default to null, so a path built from raw
        /// segments computes them on first use.
        /// </summary>
        private GraphicsPath(IEnumerable<PathSegment> segments, RectangleF? bounds = null)
        {
            _segments.AddRange(segments);
            _bounds = bounds;
        }
        /// <summary>Закрывает текущий открытый фигуру. и начинает новую фигуру. Если текущая контрольная точка не является начальной точкой текущей фигуры, добавляется линия от текущей контрольной точки до соединения с началом текущей фигуры.</summary>
        public void CloseFigure()
        {
            // An empty path has no figure to close, so nothing is added.
            if (_segments.Count > 0)
            {
                // A trailing FigureEnd is replaced by a closed one instead of having a second
                // appended, so repeated calls leave a single closed FigureEnd. This also closes a
                // figure that was ended open, such as the full-sweep ellipse from AddArc.
                if (_segments[_segments.Count - 1].Type == SegmentType.FigureEnd)
                    _segments[_segments.Count - 1] = PathSegment.CreateFigureEnd(true);
                else
                    _segments.Add(PathSegment.CreateFigureEnd(true));
            }
        }

        /// <summary>Закругляет все фигуры пути.</summary>
        public void CloseAllFigures()
        {
            // This first pass marks every FigureEnd closed and leaves segments of the other types
            // untouched.
            for (var i = 0; i < _segments.Count; i++)
            {
                var seg = _segments[i];
                switch (seg.Type)
                {
                    case SegmentType.FigureEnd:
                        if (seg.IsClosed)
                            continue;
                        // The segment is a struct read by value, so the closed copy has to be
                        // stored back at index i.
                        _segments[i] = new PathSegment { IsClosed = true, Point = seg.Point, ControlPoint1 = seg.ControlPoint1, ControlPoint2 = seg.ControlPoint2, Type = seg.Type };
                        continue;
                }
            }

            // if last segment isn't FigureEnd we add it
            if (_segments.Count > 0 && _segments.Last().Type != SegmentType.FigureEnd)
                _segments.Add(PathSegment.CreateFigureEnd(true));
        }

        /// <summary>Применяет трансформацию к этому <see cref="T:System.Drawing.Drawing2D.GraphicsPath" />.</summary>
        /// <param name="matrix">Матрица трансформации для применения.</param>
        public void Transform(Matrix3x2 matrix)
        {
            // Rewrites every point in place. MoveTo and LineTo fall through to transform Point,
            // and BezierTo also transforms its two other points. FigureEnd carries no coordinates,
            // so it skips the write-back through continue, which here continues the for loop.
            for (var i = 0; i < _segments.Count; i++)
            {
                var segment = _segments[i];
                switch (segment.Type)
                {
                    case SegmentType.MoveTo:
                        break;
                    case SegmentType.LineTo:
                        break;
                    case SegmentType.BezierTo:
                        segment.ControlPoint1 = PointMath.Transform(segment.ControlPoint1, matrix);
                        segment.ControlPoint2 = PointMath.Transform(segment.ControlPoint2, matrix);
                        break;
                    case SegmentType.FigureEnd:
                        continue;
                }
                segment.Point = PointMath.Transform(segment.Point, matrix);
                // Segments are structs, so the modified copy must be written back into the list.
                _segments[i] = segment;
            }
            // Points have moved, so the cached bounds are stale.
            _bounds = null;

        }
        /// <summary>Добавляет прямоугольник к этому пути.</summary>
        /// <param name="rectangle">Функция <see cref="T:System.Drawing.RectangleF" /> для добавления в путь.</param>
        public void AddRectangle(RectangleF rectangle)
        {
            // Always starts a new figure with a MoveTo, even while another figure is open. The
            // closed FigureEnd implies the edge back to the top-left corner instead of storing it,
            // so PathTypes reports 0, 1, 1, 129 for the four corners.
            _segments.Add(PathSegment.CreateMoveTo(new PointF(rectangle.Left, rectangle.Top)));
            _segments.Add(PathSegment.CreateLineTo(new PointF(rectangle.Right, rectangle.Top)));
            _segments.Add(PathSegment.CreateLineTo(new PointF(rectangle.Right, rectangle.Bottom)));
            _segments.Add(PathSegment.CreateLineTo(new PointF(rectangle.Left, rectangle.Bottom)));
            _segments.Add(PathSegment.CreateFigureEnd(true));
            _bounds = null;
        }

        /// <summary>Добавляет кривую Catmull-Rom сглаживания C1 сплайнов, таким образом, и геометрию для пути. Кривая проходит через каждую из входных точек.</summary>
        /// <param name="points">Массив <see cref="T:System.Drawing.PointF" /> структур, представляющих точки, которые должны быть сплайн. Этот параметр не может быть <see langword="null" />, и он должен содержать по крайней мере четыре структуры.</param>
        /// <param name="tension">Значение, указывающее, насколько вытянуты сплайны в конечных точках.  0.0f представляет сплайн Catmull-Rom.  Значение по умолчанию равно 0.5f.</param>
        public void AddCurve(PointF[] points, float tension)
        {
            // Zero or one point cannot form a curve, so nothing is added.
            if (points.Length <= 1)
                return;

            // compute Catmulll-Rom spline values.

            // clamp tension
            if (tension > 1)
                tension = 1;

            if (tension < 0)
                tension = 0;

            // Each curve point gets a tangent offset scaled by tension / 3, and AddBeziers places
            // the control points at point + offset and next point - offset. For points (0,0),
            // (10,0), (20,10) with tension 0.5 the offsets are (1.67,0), (3.33,1.67), (1.67,1.67).
            // The first Bézier therefore runs from (0,0) through (1.67,0) and (6.67,-1.67) to
            // (10,0).
            var bezierPoints = CalculateBezierPointsFromCurvePoints(points, tension);
            // The private overload always begins a new figure with a MoveTo at points[0], without
            // closing or joining any figure already open.
            AddBeziers(bezierPoints, points);
            _bounds = null;
        }


        /// <summary>Получает ограничивающий прямоугольник этой <see cref="T:System.Drawing.Drawing2D.GraphicsPath" /> объект.</summary>
        /// <returns>Функция <see cref="T:System.Drawing.RectangleF" /> структура, которая представляет прямоугольник, ограничивающий этот <see cref="T:System.Drawing.Drawing2D.GraphicsPath" />. При проходке происходит (<see cref="F:System.Drawing.RectangleF.Empty" />) ограничивающими прямоугольник, если путь не который-либо.</returns>
        public RectangleF GetBounds()
        {
            // Paths with fewer than two segments are reported empty before the cache is read,
            // since a lone MoveTo spans no area.
            int count = _segments.Count;
            if (count < 2)
                return RectangleF.Empty;

            if (_bounds.HasValue)
                return _bounds.Value;

            // The extremes stay null until a LineTo or BezierTo with a known start point
            // contributes; MoveTo only sets the start.
            float? minX = null, maxX = null, minY = null, maxY = null;

            PointF? current = null;

            foreach (var seg in _segments)
            {
                switch (seg.Type)
                {
                    case SegmentType.MoveTo:
                        current = seg.Point;
                        break;
                    case SegmentType.LineTo:
                        if (!current.HasValue)
                            break;
                        // A line's extent is the box of its two end points.
                        var nP = seg.Point;
                        var nMinX = Math.Min(current.Value.X, nP.X);
                        var nMinY = Math.Min(current.Value.Y, nP.Y);
                        var nMaxX = Math.Max(current.Value.X, nP.X);
                        var nMaxY = Math.Max(current.Value.Y, nP.Y);
                        minX = minX.HasValue ? Math.Min(minX.Value, nMinX) : nMinX;
                        maxX = maxX.HasValue ? Math.Max(maxX.Value, nMaxX) : nMaxX;
                        minY = minY.HasValue ? Math.Min(minY.Value, nMinY) : nMinY;
                        maxY = maxY.HasValue ? Math.Max(maxY.Value, nMaxY) : nMaxY;
                        current = nP;
                        break;
                    case SegmentType.BezierTo:
                        if (!current.HasValue)
                            break;
                        // The curve runs from the current point through the control points in
                        // Point and ControlPoint1 to the end in ControlPoint2. Its box can reach
                        // past the end points, so CalcCurveBounds also finds the interior
                        // extremes.
                        var curve = CalcCurveBounds(current.Value, seg.Point, seg.ControlPoint1, seg.ControlPoint2);
                        minX = minX.HasValue ? Math.Min(minX.Value, curve.X) : curve.X;
                        maxX = maxX.HasValue ? Math.Max(maxX.Value, curve.Right) : curve.Right;
                        minY = minY.HasValue ? Math.Min(minY.Value, curve.Y) : curve.Y;
                        maxY = maxY.HasValue ? Math.Max(maxY.Value, curve.Bottom) : curve.Bottom;
                        // ControlPoint2 is the end point of a Bézier segment, so the next segment
                        // starts there.
                        current = seg.ControlPoint2;
                        break;
                    case SegmentType.FigureEnd:
                        // After a figure ends, segments before the next MoveTo have no start point
                        // and are skipped.
                        current = null;
                        break;
                }
            }
            // Two cases are stored as RectangleF.Empty: a box thinner than Epsilon in either
            // direction, such as the line from (0,5) to (10,5), and a path with no drawn segment.
            if (minX == null || maxX == null || minY == null || maxY == null || (Math.Abs(minX.Value - maxX.Value) < Epsilon) || (Math.Abs(minY.Value - maxY.Value) < Epsilon))
                _bounds = RectangleF.Empty;
            else
                _bounds = RectangleF.FromLTRB(minX.Value, minY.Value, maxX.Value, maxY.Value);

            // The result stays cached until a method clears _bounds.
            return _bounds.Value;
        }

        /// <summary>Добавляет эллипс к текущему пути.</summary>
        /// <param name="x">x-координата верхнего левого угла ограничивающего прямоугольника, определяющего эллипс.</param>
        /// <param name="y">y-координата верхнего левого угла ограничивающего прямоугольника, определяющего эллипс.</param>
        /// <param name="width">Ширина ограничивающего прямоугольника, определяющего эллипс.</param>
        /// <param name="height">Высота ограничивающего прямоугольника, определяющего эллипс.</param>
        public void AddEllipse(float x, float y, float width, float height)
        {
            // The ellipse ends with a closed FigureEnd, unlike the full-sweep case of AddArc,
            // which leaves it open.
            AddElipseWithArc(x, y, width, height, true);
            _bounds = null;
        }

        /// <summary>Добавляет линию к текущему пути.</summary>
        /// <param name="x1">x-координаты начальной точки линии.</param>
        /// <param name="y1">y-координаты начальной точки линии.</param>
        /// <param name="x2">x-координаты конечной точки линии.</param>
        /// <param name="y2">y-координаты конечной точки линии.</param>
        public void AddLine(float x1, float y1, float x2, float y2)
        {
            AddLine(new PointF(x1, y1), new PointF(x2, y2));
        }
        /// <summary>Добавляет линию к текущему пути.</summary>
        /// <param name="point1">Начальная точка линии.</param>
        /// <param name="point2">Конечная точка линии.</param>
        public void AddLine(PointF point1, PointF point2)
        {
            // When a figure is open and its last end point differs from point1, a LineTo(point1)
            // bridges the gap, so the new line joins the figure instead of starting another.
            if (_segments.Count != 0)
            {
                var type = _segments.Last().Type;
                if (type == SegmentType.FigureEnd)
                {
                    // After a FigureEnd the line starts a new figure.
                    _segments.Add(PathSegment.CreateMoveTo(point1));
                }
                else
                {
                    var nSeg = _segments.Last();
                    // The last end point is Point for MoveTo and LineTo and ControlPoint2 for
                    // BezierTo, and an exact match adds no bridge. Adding (0,0)-(10,0) and then
                    // (10,0)-(10,10) yields one MoveTo and two LineTos.
                    if ((nSeg.Type == SegmentType.LineTo || nSeg.Type == SegmentType.MoveTo) && nSeg.Point != point1 ||
                        (nSeg.Type == SegmentType.BezierTo && nSeg.ControlPoint2 != point1))
                    {
                        _segments.Add(PathSegment.CreateLineTo(point1));
                    }
                }
            }
            else _segments.Add(PathSegment.CreateMoveTo(point1));

            _segments.Add(PathSegment.CreateLineTo(point2));
            _bounds = null;

        }

        /// <summary>Добавляет последовательность связанных кривых Безье <see cref="T:System.Drawing.Drawing2D.GraphicsPath" />.</summary>
        /// <param name="points">Массив <see cref="T:System.Drawing.PointF" /> структур, представляющих точки остановки кривой Безье. Массив должен содержать точки 3 * n + 1, где n является целым числом, представляющим количество кривых Безье, чтобы быть нарисованы. </param>
        public void AddBeziers(PointF[] points)
        {
            // A null or empty array adds nothing.
            if (points == null || points.Length == 0)
                return;

            // One start point plus three points per curve: 4 points give one curve and 7 give two,
            // while 5 or 6 throw.
            if (points.Length % 3 != 1)
                throw new ArgumentException(ResourceStrings.GetString(6595));

            // The first point starts a new figure when none is open; otherwise a LineTo joins it
            // to the open figure.
            if (_segments.Count == 0 || _segments.Last().Type == SegmentType.FigureEnd)
            {
                _segments.Add(PathSegment.CreateMoveTo(points[0]));
            }
            else
            {
                _segments.Add(PathSegment.CreateLineTo(points[0]));
            }

            // Each triple becomes one BezierTo in control, control, end order, and the end of one
            // curve is the start of the next.
            for (var i = 1; i < points.Length; i += 3)
                _segments.Add(PathSegment.CreateBezierTo(points[i + 0], points[i + 1], points[i + 2]));
            _bounds = null;

        }

        /// <summary>Добавляет последовательность связанных линий <see cref="T:System.Drawing.Drawing2D.GraphicsPath" />.</summary>
        /// <param name="points">Массив <see cref="T:System.Drawing.PointF" /> структур, представляющих точки, чтобы было подключено. </param>
        public void AddLines(PointF[] points)
        {
            // An empty array adds nothing. The first point starts a new figure with a MoveTo when
            // the path is empty or ends with a FigureEnd; otherwise a LineTo joins it to the open
            // figure.
            if (points.Length == 0)
                return;

            _segments.Add(SegmentsView.Count != 0 && SegmentsView.Last().Type != SegmentType.FigureEnd ? PathSegment.CreateLineTo(points[0]) : PathSegment.CreateMoveTo(points[0]));
            for (var i = 1; i < points.Length; i++)
                _segments.Add(PathSegment.CreateLineTo(points[i]));
            _bounds = null;
        }

        /// <summary>Добавляет многоугольник к текущему пути.</summary>
        /// <param name="points">Массив <see cref="T:System.Drawing.PointF" /> структур, представляющих вершины многоугольника.</param>
        public void AddPolygon(PointF[] points)
        {
            // Fewer than three vertices cannot enclose an area, so they are ignored.
            if (points.Length <= 2)
                return;

            // A polygon is always its own figure: it starts with a MoveTo regardless of any open
            // figure and ends with a closed FigureEnd.
            _segments.Add(PathSegment.CreateMoveTo(points[0]));
            for (var i = 1; i < points.Length; i++)
                _segments.Add(PathSegment.CreateLineTo(points[i]));
            _segments.Add(PathSegment.CreateFigureEnd(true));
            _bounds = null;
        }

        /// <summary>Добавляет <see cref="T:System.Drawing.Drawing2D.GraphicsPath" /></summary>
        /// <param name="addingPath">Функция <see cref="T:System.Drawing.Drawing2D.GraphicsPath" /> для добавления.</param>
        /// <param name="connect">Логическое значение, указывающее, должно ли быть ли добавленное путь присоединен в конце параметра текущего пути.</param>
        public void AddPath(GraphicsPath addingPath, bool connect)
        {
            // Without connect, the other path's segments are appended as they are, including its
            // MoveTo and FigureEnd markers.
            if (!connect)
            {
                _segments.AddRange(addingPath._segments);
                _bounds = null;
                return;
            }
            var addingSegments = addingPath.SegmentsView;
            // An empty path adds nothing and leaves this path unchanged.
            if (addingSegments.Count == 0)
                return;

            // Dropping this path's trailing FigureEnd reopens its last figure so the added
            // segments extend it; that figure's closed flag is lost.
            if (_segments.Count > 0 && SegmentsView.Last().Type == SegmentType.FigureEnd)
                _segments.RemoveAt(_segments.Count - 1);//make it continue path FigureEnds is not MoveTos

            var first = addingSegments.First();
            // If this path is empty, or became empty when its FigureEnd was removed, the added
            // MoveTo is kept as the figure start.
            if (first.Type == SegmentType.MoveTo && _segments.Count == 0)
            {//if this path is empty copy From point
                _segments.Add(first);
            }
            else if (first.Type == SegmentType.MoveTo)
            {
                var last = _segments.Last();
                // A MoveTo at a different position from this path's last Point becomes a LineTo
                // joining the two. At the same position the MoveTo is dropped, since the figure
                // already stands there.
                if (Math.Abs(last.Point.X - first.Point.X) > float.Epsilon || Math.Abs(last.Point.Y - first.Point.Y) > float.Epsilon)
                {
                    first = PathSegment.CreateLineTo(first.Point);
                    _segments.Add(first);//convert MoveTo to LineTo
                }
            }
            else
            {
                // A first segment other than MoveTo is appended directly and continues the figure.
                _segments.Add(first);
            }
            // Every remaining segment follows unchanged, including later MoveTos and FigureEnds,
            // so only the first added figure is merged.
            _segments.AddRange(addingPath._segments.Skip(1));
            _bounds = null;
        }

        /// <summary>Добавляет эллиптическая дуга для текущего пути.</summary>
        /// <param name="x">x-координат верхнего левого угла прямоугольника, определяющих эллипс из дуга.</param>
        /// <param name="y">y-координат верхнего левого угла прямоугольника, определяющих эллипс из дуга.</param>
        /// <param name="width">Ширина прямоугольника, определяющего эллипс, из которого дуга.</param>
        /// <param name="height">Высота прямоугольника, определяющего эллипс, из которого дуга.</param>
        /// <param name="startAngle">Угол в градусах, чтобы начать дуга от горизонтальной оси.</param>
        /// <param name="sweepAngle">Угол в градусах развертывания между <paramref name="startAngle" /> и конец дуги.</param>
        public void AddArc(float x, float y, float width, float height, float startAngle, float sweepAngle)
        {
            // A sweep of a full turn or more, in either direction, is drawn as the whole ellipse
            // ending with an open FigureEnd; startAngle is not used.
            if (Math.Abs(sweepAngle) >= 360)
            {
                AddElipseWithArc(x, y, width, height, false);
                _bounds = null;
            }
            else
            {
                // Smaller sweeps become one to four Bézier pieces joined to the open figure.
                AddArcCore(x, y, width, height, startAngle, sweepAngle);
                _bounds = null;
            }

        }

        /// <summary>Инвертирует порядок точек пути.</summary>
        public void Reverse()
        {
            // An empty path is left as it is.
            if (_segments.Count == 0)
                return;

            var all = _segments;
            var isClosedFigure = false;
            // The trailing FigureEnd is set aside, and its closed flag is held for the figure that
            // comes first after reversal, since a FigureEnd has to follow the figure it ends.
            if (all.Last().Type == SegmentType.FigureEnd)
            {
                isClosedFigure = all.Last().IsClosed;
                _segments.RemoveAt(_segments.Count - 1);
            }

            // all and _segments are the same list here, so this reverses it in place before
            // _segments is pointed at a new list.
            all.Reverse();
            _segments = new List<PathSegment>();

            // The end point of the last original segment becomes the new starting MoveTo.
            var curr = all.First();
            _segments.Add(PathSegment.CreateMoveTo(curr.EndPoint));

            foreach (var segment in all.Skip(1))
            {
                // Each output segment is built from the previous item curr and ends where the
                // current item ends. A line stays a line, a Bézier gets its two control points in
                // swapped order, and a MoveTo becomes a MoveTo. For M(0,0) L(10,0) L(10,10) plus a
                // closed FigureEnd, the result is M(10,10) L(10,0) L(0,0) plus a closed FigureEnd.
                switch (segment.Type)
                {
                    case SegmentType.FigureEnd:
                        // This FigureEnd now ends the reversed form of the figure that followed it
                        // in the original, so it takes the pending closed flag, and its own flag
                        // waits for the next figure. curr is not advanced, so the next item begins
                        // a fresh figure with a MoveTo.
                        _segments.Add(PathSegment.CreateFigureEnd(isClosedFigure));
                        isClosedFigure = segment.IsClosed;
                        continue;
                    default:
                        _segments.Add(curr.Type == SegmentType.BezierTo
                            ? PathSegment.CreateBezierTo(curr.ControlPoint1, curr.Point, segment.EndPoint)
                            : curr.Type == SegmentType.LineTo ? PathSegment.CreateLineTo(segment.EndPoint) : PathSegment.CreateMoveTo(segment.EndPoint));
                        break;
                }
                curr = segment;
            }
            // Only a closed flag is written for the last figure; an open trailing FigureEnd is not
            // reproduced.
            if (isClosedFigure)
                _segments.Add(PathSegment.CreateFigureEnd(true));
            _bounds = null;
        }

        /// <summary>Возвращает <see cref="P:System.Drawing.Drawing2D.GraphicsPath.PathPoints" /> свойства массив <see cref="T:System.Drawing.PointF" /> , который является точкой после последней точки на пути.</summary>
        /// <returns><see cref="T:System.Drawing.PointF" />, который является точкой после последней точки на пути.</returns>
        public PointF GetLastPoint()
        {
            // PointsInternal yields a Bézier's end point last and nothing for a FigureEnd, so this
            // is the end of the last drawn segment. On a path with no points, Last throws
            // InvalidOperationException.
            return PointsInternal().Last();
        }

        /// <summary>Применяет квоту для кривой, так что это может быть добавлен в графической путь.</summary>
        /// <param name="splineApproximatePrecision">Значение, указывающее, каким образом точно квоте сплайны. Определяется расстояниями точек. 1 - самый точный метод. Увеличение это значение уменьшит количество сегментов сплайнов. Если задано значение 0010, любой приблизительный расстояние менее 0.1 будет удалена. Значение по умолчанию равно 0.25f.</param>
        public void Flatten(float splineApproximatePrecision)
        {
            // Rebuilds the list. MoveTo, LineTo and FigureEnd are copied. Each BezierTo becomes
            // the midpoints emitted by ApproximateCurve as LineTos, followed by a LineTo to the
            // curve's end.
            var oldSegments = _segments;
            _segments = new List<PathSegment>();
            PointF? currPoint = null;
            foreach (var segment in oldSegments)
            {
                switch (segment.Type)
                {
                    case SegmentType.MoveTo:
                        _segments.Add(segment);
                        currPoint = segment.Point;
                        break;
                    case SegmentType.LineTo:
                        _segments.Add(segment);
                        currPoint = segment.Point;
                        break;
                    case SegmentType.BezierTo:
                        // A curve with no current point, at the start or right after a FigureEnd,
                        // is dropped.
                        if (!currPoint.HasValue)
                            break;
                        // The float argument selects the recursive overload, where precision
                        // bounds the squared sum of the control points' distances from the chord.
                        // BlackMagic appends each emitted point as a LineTo.
                        ApproximateCurve(currPoint.Value, segment.Point, segment.ControlPoint1, segment.ControlPoint2, splineApproximatePrecision, BlackMagic);
                        // Subdivision emits only midpoints, so the curve's end point has to be
                        // added here.
                        _segments.Add(PathSegment.CreateLineTo(segment.ControlPoint2));
                        currPoint = segment.ControlPoint2;
                        break;
                    case SegmentType.FigureEnd:
                        currPoint = null;
                        _segments.Add(segment);
                        break;
                }
            }
        }

        /// <summary>Указывает, содержит ли указанная точка текущего пути.</summary>
        /// <param name="point">Указанное <see cref="T:System.Drawing.PointF" />.</param>
        /// <returns>True, если указанная точка содержится в текущем <see cref="T:System.Drawing.Drawing2D.GraphicsPath" />; в противном случае — false.</returns>
        public bool IsVisible(PointF point)
        {
            // Points outside the bounding box are rejected first. RectangleF.Contains excludes the
            // right and bottom edges, and an Empty box contains nothing.
            var bounds = GetBounds();
            if (!bounds.Contains(point.X, point.Y))
                return false;

            // The ray runs horizontally from the point to 10 units past the right of the bounds.
            // Each path edge it crosses is counted, and an odd count within a closed figure means
            // the point is inside (even-odd rule).
            var nPoint = new PointF(bounds.Right + 10, point.Y);
            // prevCurved is the running end of the last edge, and currentPoint is the figure start
            // used for the implied closing edge.
            PointF? prevCurved = null;

            PointF? currentPoint = null;
            int windingNumber = 0;
            foreach (var segment in _segments)
            {
                switch (segment.Type)
                {
                    // MoveTo sets both points without resetting the count, so a MoveTo inside a
                    // figure continues its tally.
                    case SegmentType.MoveTo:
                        prevCurved = segment.Point;
                        currentPoint = prevCurved;
                        break;
                    case SegmentType.LineTo:
                        if (prevCurved.HasValue)
                        {
                            if (IsIntersect(nPoint, point, prevCurved.Value, segment.Point))
                                windingNumber++;
                            prevCurved = segment.Point;
                        }
                        break;
                    case SegmentType.BezierTo:
                        if (prevCurved.HasValue)
                        {
                            // Curves are tested as eight chords ending at t = 1/8 through 1, and
                            // the lambda advances prevCurved after each chord.
                            ApproximateCurve(prevCurved.Value, segment.Point, segment.ControlPoint1, segment.ControlPoint2, approximatePoints: 9, addPointAction: p =>
                            {
                                if (IsIntersect(nPoint, point, prevCurved.Value, p))
                                    windingNumber++;
                                prevCurved = p;
                            });
                            prevCurved = segment.ControlPoint2;
                        }
                        break;
                    case SegmentType.FigureEnd:
                        // When a closed figure's last point is not its start, its implied closing
                        // edge is tested too.
                        if (segment.IsClosed && currentPoint.HasValue && prevCurved.HasValue && prevCurved.Value != currentPoint.Value)
                        {
                            if (IsIntersect(nPoint, point, prevCurved.Value, currentPoint.Value))
                                windingNumber++;
                        }
                        // Only closed figures can contain the point; an open figure, or segments
                        // after the last FigureEnd, never make this return true.
                        if (segment.IsClosed && windingNumber % 2 == 1)
                        {
                            return true;
                        }

                        // The count restarts for each figure, so figures are tested separately
                        // rather than together.
                        windingNumber = 0;
                        prevCurved = null;
                        break;
                }
            }

            return false;
        }

        /// <summary>Заставляет этот <see cref="T:System.Drawing.Drawing2D.GraphicsPath" />Добавление одного "уить".</summary>
        /// <param name="width">Толщина ручки вокруг дорожки.</param>
        public void Widen(float width)
        {
            // Curves are flattened first, with the width used as the flatness precision, so every
            // figure holds only MoveTo and LineTo segments; the per-figure helper throws on any
            // other type.
            Flatten(width);

            // Segments are grouped by figure, and each group is replaced by its outline. The
            // original FigureEnd's closed flag is not read, and every outline is closed by
            // CloseFigure.
            var oldSegments = _segments;
            _segments = new List<PathSegment>();
            List<PathSegment> figureSegments = new List<PathSegment>(oldSegments.Count);
            foreach (var segment in oldSegments)
            {
                switch (segment.Type)
                {
                    default:
                        figureSegments.Add(segment);
                        break;
                    case SegmentType.FigureEnd:
                        Widen(figureSegments, width);
                        figureSegments.Clear();
                        CloseFigure();
                        break;
                }
            }

            // Segments after the last FigureEnd are widened as one more figure.
            if (figureSegments.Count > 0)
                Widen(figureSegments, width);

            CloseFigure();
        }

        /// <summary>
        /// Outlines one polyline by walking it forward and then backward. GetWidenMiter shifts each
        /// non-degenerate edge sideways by width / 2, and because the direction flips on the way
        /// back, the return pass lies on the other side. Consecutive shifted edges are joined at
        /// their intersection. At the far end the two shifted edges are parallel and both their
        /// ends are kept, which gives a squared cap.
        /// </summary>
        private void Widen(IList<PathSegment> seg, float width)
        {
            // The reversed copy starts with a MoveTo at the last vertex. Skip(1) drops it, so the
            // backward pass continues from the forward pass's last segment.
            var reverse = new GraphicsPath(seg);
            reverse.Reverse();

            (PointF, PointF)? lastMiter = null;

            // Stays true when every edge has zero length; a square is then drawn around the point
            // instead.
            var hasAllPointsAreEquals = true;

            PathSegment? start = null;
            foreach (var current in seg.Concat(reverse.SegmentsView.Skip(1)))
            {
                switch (current.Type)
                {
                    case SegmentType.MoveTo:
                        start = current;
                        break;
                    case SegmentType.LineTo:
                        if (!start.HasValue)
                            throw new InvalidOperationException(ResourceStrings.GetString(6356));

                        var s = start.Value.Point;
                        var e = current.Point;
                        // A zero-length edge contributes nothing, and start moves on so the next
                        // edge begins here.
                        if (s != e)
                            hasAllPointsAreEquals = false;
                        else
                        {
                            start = current;
                            break;
                        }

                        // Half the width is offset to one side here; the return pass supplies the
                        // other side.
                        var curMiter = GetWidenMiter(s, e, width / 2);

                        // The first edge after a MoveTo opens the outline at its shifted start.
                        if (start.Value.Type == SegmentType.MoveTo)
                        {//first point always starts new figure
                            _segments.Add(PathSegment.CreateMoveTo(curMiter.Item1));
                        }
                        else if (lastMiter != null)
                        {
                            // Join between the previous shifted edge and this one: normally the
                            // intersection of the two lines, or both ends when the lines are
                            // parallel and apart.
                            var addingPoints = GetWidenLinesIntersectPoints(
                                lastMiter.Value.Item1, lastMiter.Value.Item2,
                                curMiter.Item1, curMiter.Item2);

                            AddLines(addingPoints);
                        }
                        lastMiter = curMiter;
                        start = current;
                        break;
                    default:
                        throw new ArgumentOutOfRangeException(ResourceStrings.GetString(6168));
                }
            }

            // The last shifted edge is ended at its own end point. The caller's CloseFigure then
            // closes back to the outline's start, which squares off the start cap.
            if (lastMiter != null)
                CloseFigure(lastMiter.Value.Item2);

            if (hasAllPointsAreEquals)
            {
                if (!start.HasValue)
                    return;

                var last = start.Value.Point;
                // For point (5,5) and width 2, the square is (4,4), (4,6), (6,6), (6,4). AddLines
                // starts it with a MoveTo only when no figure is open.
                var pathSquare = new[]
                {
                    new PointF(last.X - width / 2, last.Y - width / 2),
                    new PointF(last.X - width / 2, last.Y + width / 2),
                    new PointF(last.X + width / 2, last.Y + width / 2),
                    new PointF(last.X + width / 2, last.Y - width / 2)
                };

                AddLines(pathSquare);
            }
        }

        /// <summary>
        /// Adds a final LineTo unless the path is empty or already ends with a closed segment; of
        /// the segments here, only a FigureEnd carries IsClosed.
        /// </summary>
        private void CloseFigure(PointF point)
        {
            if (_segments.Count == 0)
                return;

            var last = _segments.Last();
            if (last.IsClosed)
                return;

            _segments.Add(PathSegment.CreateLineTo(point));
            _bounds = null;
        }

        /// <summary>
        /// Returns the edge s-e shifted by width to one side. Passing dx, dy to atan2 makes (cos,
        /// -sin) equal to (dy, -dx) / length, a unit normal. For s (0,0), e (10,0) and width 1 the
        /// shift is (0,-1); the reversed edge is shifted by (0,1).
        /// </summary>
        private static (PointF, PointF) GetWidenMiter(PointF s, PointF e, float width)
        {
            var alpha = Math.Atan2(e.X - s.X, e.Y - s.Y);
            var relative = new PointF((float)(width * Math.Cos(alpha)), (float)(-width * Math.Sin(alpha)));
            return (PointMath.Add(s, relative), PointMath.Add(e, relative));
        }
        /// <summary>
        /// Returns the join points for two consecutive shifted edges. End points shared within
        /// Epsilon are returned as they are; otherwise the lines are written as y = k * x + b and
        /// intersected. For y = x (lk 1, lb 0) and the line through (1,3) and (3,1) (rk -1, rb 4),
        /// x = -(0 - 4) / (1 - (-1)) = 2 and y = 2.
        /// </summary>
        private static PointF[] GetWidenLinesIntersectPoints(PointF s1, PointF e1, PointF s2, PointF e2)
        {
            if ((Math.Abs(s1.X - s2.X) < Epsilon && Math.Abs(s1.Y - s2.Y) < Epsilon) ||
                (Math.Abs(s1.X - e2.X) < Epsilon && Math.Abs(s1.Y - e2.Y) < Epsilon))
                return new[] { s1 };

            if ((Math.Abs(e1.X - s2.X) < Epsilon && Math.Abs(e1.Y - s2.Y) < Epsilon) ||
                (Math.Abs(e1.X - e2.X) < Epsilon && Math.Abs(e1.Y - e2.Y) < Epsilon))//last point from line equals a point of the second line
                return new[] { e1 };

            // Vertical edges have no slope, so they are flagged and handled by x alone.
            var vRequals = Math.Abs(s1.X - e1.X) < Epsilon;
            var rVEquals = Math.Abs(s2.X - e2.X) < Epsilon;

            // Both vertical on different x, as at the turnaround of a vertical edge: both ends are
            // returned, which draws a straight cap across.
            if (vRequals && rVEquals && Math.Abs(s1.X - s2.X) > Epsilon)//lines are parallel and it's impossible to guess which cord should be removed
                return new[] { e1, s2 };

            // Both vertical on the same x means both edges lie on one line, and the end of the
            // first serves as the join.
            if (vRequals && rVEquals)//lines doesn't intersects
                return new[] { e1 };

            var lk = 0.0f;
            var lb = 0.0f;
            var rk = 0.0f;
            var rb = 0.0f;

            if (!vRequals)
            {
                lk = (s1.Y - e1.Y) / (s1.X - e1.X);
                lb = s1.Y - lk * s1.X;
            }

            if (!rVEquals)
            {
                rk = (s2.Y - e2.Y) / (s2.X - e2.X);
                rb = s2.Y - rk * s2.X;
            }

            // With one edge vertical, the join is the other line's value at that x.
            if (vRequals)
                return new[] { new PointF(s1.X, rk * s1.X + rb) };

            if (rVEquals)
                return new[] { new PointF(s2.X, lk * s2.X + lb) };

            // Parallel lines with different intercepts, as at the turnaround of a sloped edge,
            // also return both ends.
            if (Math.Abs(lk - rk) < Epsilon && Math.Abs(lb - rb) > Epsilon)//lines are parallel and it's impossible to guess which cord should be removed
                return new[] { e1, s2 };

            if (Math.Abs(lk - rk) < Epsilon)//lines are parallel
                return new[] { e1 };

            // Intersection of y = lk x + lb with y = rk x + rb.
            var x = -(lb - rb) / (lk - rk);
            var y = lk * x + lb;

            return new[] { new PointF(x, y) };
        }

        /// <summary>
        /// bezierPoints holds one tangent offset per curve point, so the two lists have equal
        /// length. Span i uses points[i] + offset i and points[i+1] - offset i+1 as control points.
        /// When all offsets are zero, as for two points, the control points lie on the end points
        /// and each span is straight.
        /// </summary>
        private void AddBeziers(IReadOnlyList<PointF> bezierPoints, IReadOnlyList<PointF> points)
        {
            _segments.Add(PathSegment.CreateMoveTo(points[0]));

            for (var i = 0; i < points.Count - 1; i++)
            {
                var xc = (points[i].X + bezierPoints[i].X);
                var yc = (points[i].Y + bezierPoints[i].Y);
                var xd = (points[i + 1].X - bezierPoints[i + 1].X);
                var yd = (points[i + 1].Y - bezierPoints[i + 1].Y);

                _segments.Add(PathSegment.CreateBezierTo(new PointF(xc, yc), new PointF(xd, yd), points[i + 1]));
            }
        }

        private void AddElipseWithArc(float x, float y, float width, float height, bool close)
        {
            // Control distance along each axis is 0.5522848 times the half-axis. That is the value
            // Arc's alpha formula gives for a 90-degree sweep, so each quarter is one cubic.
            float xKappa = 0.5522848f * width / 2;
            float yKappa = 0.5522848f * height / 2;

            float right = x + width;
            float bottom = y + height;
            float cx = x + width / 2;
            float cy = y + height / 2;

            // Always a new figure, starting at the right middle point, passing through (cx,
            // bottom), (x, cy) and (cx, y) and returning to the start.
            _segments.Add(PathSegment.CreateMoveTo(new PointF(right, cy)));                                                          // start
            _segments.Add(PathSegment.CreateBezierTo(new PointF(right, cy + yKappa), new PointF(cx + xKappa, bottom), new PointF(cx, bottom)));     // bottom
            _segments.Add(PathSegment.CreateBezierTo(new PointF(cx - xKappa, bottom), new PointF(x, cy + yKappa), new PointF(x, cy)));   // left
            _segments.Add(PathSegment.CreateBezierTo(new PointF(x, cy - yKappa), new PointF(cx - xKappa, y), new PointF(cx, y)));         // top      
            _segments.Add(PathSegment.CreateBezierTo(new PointF(cx + xKappa, y), new PointF(right, cy - yKappa), new PointF(right, cy))); // right

            // close comes from the caller: true from AddEllipse, false from a full-sweep AddArc.
            _segments.Add(PathSegment.CreateFigureEnd(close));
        }


        /// <summary>
        /// Splits the sweep into pieces of at most 90 degrees in its own direction. It stops after
        /// the piece that reaches endAngle, or when less than 0.0001 degree remains. For start 0
        /// and sweep 200 the pieces are 0-90, 90-180 and 180-200. A sweep under 360 needs at most
        /// four pieces, and a zero sweep adds nothing.
        /// </summary>
        private void AddArcCore(float x, float y, float width, float height, float startAngle, float sweepAngle)
        {
            float endAngle = startAngle + sweepAngle;
            float increment = endAngle < startAngle ? -90 : 90;
            float drawn = 0;
            bool enough = false;

            // the arc is drawn in parts of at most one quadrant each
            for (int i = 0; i < 4; i++)
            {
                float current = startAngle + drawn;
                if (enough)
                    return;

                float additional = endAngle - current;
                if (Math.Abs(additional) > 90)
                {
                    additional = increment;
                }
                else
                {
                    if (additional >= -0.0001f && additional <= 0.0001f)
                        return;
                    enough = true;
                }

                // Only the first piece connects to the path; each later piece starts where the
                // previous one ended.
                Arc(i == 0, x, y, width, height, current, current + additional);
                drawn += additional;
            }
        }

        private void Arc(bool appendToPath, float x, float y, float width, float height, float startAngle, float endAngle)
        {
            // We use bezier curves to draw arcs.
            // Bezier curves are created by using 2 endpoints and 2 control points. The following formulas are used:
            // Px = Pow(t,3)*P1x + 3*Pow(t,2)*(1-t)*C1x + 3*t*Pow((1-t),2)*C2x + Pow((1-t),3)*P2x;
            // Py = Pow(t,3)*P1y + 3*Pow(t,2)*(1-t)*C1y + 3*t*Pow((1-t),2)*C2y + Pow((1-t),3)*P2y;
            // where t is a vector of parameters (values of t)
            // P1x,P1y,P2x,P2y are endpoints of the bezier curve being drawn.
            // C1x,C1y,C2x,C2y are control points of the bezier curve bieng drawn.

            // x-axis is controled by width,
            // y-axis is controled by height and move is translate control
            float rx = width / 2;
            float ry = height / 2;
            float move_x = x + rx;
            float move_y = y + ry;

            // Angles arrive in degrees and are converted to radians.
            double start = startAngle * Math.PI / 180;
            double end = endAngle * Math.PI / 180;

            // adjust angles for ellipses
            start = Math.Atan2(rx * Math.Sin(start), ry * Math.Cos(start));
            // The given angles locate points as seen from the centre. atan2(rx sin, ry cos) turns
            // each into the ellipse's parametric angle, whose point is (rx cos, ry sin); on a
            // circle the two angles are equal.
            end = Math.Atan2(rx * Math.Sin(end), ry * Math.Cos(end));

            // atan2 returns values in (-pi, pi], so a piece crossing the 180-degree direction
            // shows a jump larger than pi, and shifting one angle by 2 pi restores the short
            // sweep. For 170 to 260 degrees on a circle, start 2.967 and end -1.745 become start
            // -3.316, giving a sweep of 1.571 (90 degrees).
            if (Math.Abs(end - start) > Math.PI)
            {
                if (end > start)
                    end -= 2 * Math.PI;
                else
                    start -= 2 * Math.PI;
            }

            double sweep = end - start;
            // alpha equals 4/3 * tan(sweep / 4) and scales the tangent at each end; for a
            // 90-degree sweep it is 0.5523.
            double alpha = 4.0 / 3.0 * (1 - Math.Cos(sweep / 2)) / Math.Sin(sweep / 2);
            double sin_bg = Math.Sin(start), sin_ed = Math.Sin(end);
            double cos_bg = Math.Cos(start), cos_ed = Math.Cos(end);

            // start location
            double xs = move_x + rx * cos_bg,
                ys = move_y + ry * sin_bg;

            if (appendToPath)
            {
                // An arc continues an open figure with a line to its start point. It starts a new
                // figure only when the path is empty or the last segment is a figure end.
                _segments.Add(_segments.Count > 0 && _segments.Last().Type != SegmentType.FigureEnd ? PathSegment.CreateLineTo(new PointF((float)xs, (float)ys)) : PathSegment.CreateMoveTo(new PointF((float)xs, (float)ys)));
            }

            // The start point moves forward and the end point moves back along the tangent (-sin,
            // cos), by alpha and scaled by rx and ry, with the end point last as CreateBezierTo
            // expects.
            _segments.Add(PathSegment.CreateBezierTo(
                new PointF((float)(move_x + rx * (cos_bg - alpha * sin_bg)), (float)(move_y + ry * (sin_bg + alpha * cos_bg))),
                new PointF((float)(move_x + rx * (cos_ed + alpha * sin_ed)), (float)(move_y + ry * (sin_ed - alpha * cos_ed))),
                new PointF((float)(move_x + rx * cos_ed), (float)(move_y + ry * sin_ed))));
        }

        /// <summary>
        /// Bounds of a cubic from p1 to p4 with control points p2 and p3. The end points' box is
        /// widened by the curve's values wherever its x or y derivative is zero inside (0,1). Per
        /// axis the derivative is b t² + a t + c. For p1 (0,0), p2 (0,10), p3 (10,10), p4 (10,0),
        /// the y pass has b = 0, so t = -c / a = 0.5 and maxY becomes 7.5.
        /// </summary>
        private static RectangleF CalcCurveBounds(PointF p1, PointF p2, PointF p3, PointF p4)
        {
            float minX = Math.Min(p1.X, p4.X);
            float minY = Math.Min(p1.Y, p4.Y);
            float maxX = Math.Max(p1.X, p4.X);
            float maxY = Math.Max(p1.Y, p4.Y);
            for (int i = 0; i < 2; i++)
            {
                float a, b, c;
                if (i == 0)
                {
                    a = 6 * p1.X - 12 * p2.X + 6 * p3.X;
                    b = -3 * p1.X + 9 * p2.X - 9 * p3.X + 3 * p4.X;
                    c = 3 * p2.X - 3 * p1.X;
                }
                else
                {
                    a = 6 * p1.Y - 12 * p2.Y + 6 * p3.Y;
                    b = -3 * p1.Y + 9 * p2.Y - 9 * p3.Y + 3 * p4.Y;
                    c = 3 * p2.Y - 3 * p1.Y;
                }

                // With b near zero the derivative is linear and has at most one root.
                if (Math.Abs(b) < float.Epsilon)
                {
                    if (Math.Abs(a) >= float.Epsilon)
                    {
                        float t = -c / a;
                        if (0 < t && t < 1)
                            CheckXYMinMax(p1, p2, p3, p4, ref minX, ref minY, ref maxX, ref maxY, t);
                    }
                    continue;
                }

                // Discriminant of the derivative. A negative value means no real root, unless it
                // lies within float.Epsilon of zero, in which case it is treated as a double root.
                float delta = a * a - 4 * c * b;
                if (delta < 0)
                {
                    if (Math.Abs(delta) <= float.Epsilon)
                    {
                        float t = -a / (2 * b);
                        if (0 < t && t < 1)
                            CheckXYMinMax(p1, p2, p3, p4, ref minX, ref minY, ref maxX, ref maxY, t);
                    }
                    continue;
                }

                // Only roots strictly inside (0,1) can add to the box, since the end points are
                // already in it.
                var sqrt = (float)Math.Sqrt(delta);
                var t1 = (-a + sqrt) / (2 * b);
                if (0 < t1 && t1 < 1)
                    CheckXYMinMax(p1, p2, p3, p4, ref minX, ref minY, ref maxX, ref maxY, t1);

                var t2 = (-a - sqrt) / (2 * b);
                if (0 < t2 && t2 < 1)
                    CheckXYMinMax(p1, p2, p3, p4, ref minX, ref minY, ref maxX, ref maxY, t2);
            }


            return RectangleF.FromLTRB(minX, minY, maxX, maxY);
        }

        /// <summary>
        /// Evaluates the cubic's x (held in y and prevX) and then its y at t, and widens the box
        /// with both. Each is a point on the curve, so both stay within the curve's extent.
        /// </summary>
        private static void CheckXYMinMax(PointF p1, PointF p2, PointF p3, PointF p4, ref float minX, ref float minY, ref float maxX, ref float maxY, float t)
        {
            var mT = 1 - t;
            var y = mT * mT * mT * p1.X + 3 * mT * mT * t * p2.X + 3 * mT * t * t * p3.X + t * t * t * p4.X;
            var prevX = y;
            var minXTemp = minX;
            if (prevX < minXTemp)
                minX = prevX;

            if (prevX > maxX)
                maxX = prevX;

            var y1 = mT * mT * mT * p1.Y + 3 * mT * mT * t * p2.Y + 3 * mT * t * t * p3.Y + t * t * t * p4.Y;
            if (y1 < minY)
                minY = y1;
            if (y1 > maxY)
                maxY = y1;
        }

        /// <summary>
        /// Yields one point per MoveTo or LineTo and three per BezierTo, in the stored control,
        /// control, end order; FigureEnd yields none. This order and count match TypesInternal.
        /// </summary>
        private IEnumerable<PointF> PointsInternal()
        {
            PointF p = default(PointF);
            foreach (var segment in _segments)
            {
                switch (segment.Type)
                {
                    case SegmentType.LineTo:
                    case SegmentType.MoveTo:
                        p = segment.Point;
                        yield return p;
                        break;
                    case SegmentType.BezierTo:
                        p = segment.Point;
                        yield return p;
                        p = segment.ControlPoint1;
                        yield return p;
                        p = segment.ControlPoint2;
                        yield return p;
                        break;
                }
            }
        }
        /// <summary>
        /// Yields one type byte per point of PointsInternal: 0 for MoveTo, 1 for LineTo and 3 for
        /// each Bézier point. 128 is added to the last point before a closed FigureEnd, so a
        /// rectangle gives 0, 1, 1, 129.
        /// </summary>
        private IEnumerable<byte> TypesInternal()
        {
            for (var index = 0; index < _segments.Count; index++)
            {
                // The flag is true only on a closed FigureEnd, which yields no byte. For other
                // segments it comes from the next segment, and the last segment, which has no
                // next, gets none.
                var isClosingPoin = _segments[index].IsClosed;
                var nextTypeIsClosing = isClosingPoin;
                if (!isClosingPoin && index < _segments.Count - 1)
                {
                    var nextSegment = _segments[index + 1];
                    nextTypeIsClosing = nextSegment.Type == SegmentType.FigureEnd && nextSegment.IsClosed;
                }

                switch (_segments[index].Type)
                {
                    case SegmentType.MoveTo:
                        yield return (byte)PathPointType.Start;
                        break;
                    case SegmentType.LineTo:
                        yield return (byte)(PathPointType.Line + (nextTypeIsClosing ? 128 : 0));
                        break;
                    case SegmentType.BezierTo:
                        yield return (byte)(PathPointType.Bezier3);
                        yield return (byte)(PathPointType.Bezier3);
                        yield return (byte)(PathPointType.Bezier3 + (nextTypeIsClosing ? 128 : 0));
                        break;
                }
            }
        }

        /// <summary>
        /// Tests whether segment s1-e1 meets segment s2-e2, using slope-intercept lines and a 0.01
        /// tolerance. IsVisible passes the ray as the first segment and a path edge as the second.
        /// A meeting point at the start of the second segment is not counted, so a vertex shared by
        /// two consecutive edges counts only once.
        /// </summary>
        private static bool IsIntersect(PointF s1, PointF e1, PointF s2, PointF e2)
        {
            const float epsylon = 0.01f;

            //Convert vectors to double to mildly improve numeric performance
            double x1 = s1.X;
            double x2 = e1.X;
            double x3 = s2.X;
            double x4 = e2.X;
            double y1 = s1.Y;
            double y2 = e1.Y;
            double y3 = s2.Y;
            double y4 = e2.Y;

            //Checks if lines are on top of one another.
            if (x1 == x2 && x3 == x4 && x1 == x3)
            {
                // Two segments on one vertical or one horizontal line count as meeting here,
                // without a range check.
                return true;
            }
            if (y1 == y2 && y3 == y4 && y1 == y3)
            {
                return true;
            }

            //Checks if lines are parallel, if lines have the same slope.
            if (x1 == x2 && x3 == x4)
            {
                return false;
            }
            if (y1 == y2 && y3 == y4)
            {
                return false;
            }

            double px, py;//Intersection point

            //If one line is vertical to X, then in our formula we can't take K
            if (Math.Abs(x1 - x2) < epsylon)
            {
                //Y = k*x+b
                var k2 = (y4 - y3) / (x4 - x3);
                // With the first segment vertical, its x is fixed and the second line's value
                // there gives the candidate point.
                var b2 = -k2 * x3 + y3;

                //Intersection point
                px = x1;
                py = b2 + k2 * x1;
            }
            else
            if (Math.Abs(x3 - x4) < epsylon)
            {
                //Y = k*x+b
                var k1 = (y2 - y1) / (x2 - x1);
                var b1 = -k1 * x1 + y1;
                //Intersection point
                px = x3;
                py = b1 + k1 * x3;
            }
            else//both lines aren't vertical
            {
                //Y = k*x+b
                var k1 = (y2 - y1) / (x2 - x1);
                var k2 = (y4 - y3) / (x4 - x3);
                var b1 = -k1 * x1 + y1;
                var b2 = -k2 * x3 + y3;

                //Intersection point
                px = (b1 - b2) / (k2 - k1);
                var y = b2 + k2 * px;
                py = y;

                //If lines are parallel abort from function.
                if (Math.Abs(-k1 * px + py - b1) > epsylon || Math.Abs(-k2 * px + py - b2) > epsylon)
                    return false;
            }

            //An intersection at the start point of the second segment is not counted
            if (Math.Abs(px - s2.X) < epsylon && Math.Abs(py - s2.Y) < epsylon) return false;


            //Check is intersection point belongs to both lines
            var minX1 = Math.Min(s1.X, e1.X);
            var maxX1 = Math.Max(s1.X, e1.X);
            var minY1 = Math.Min(s1.Y, e1.Y);
            var maxY1 = Math.Max(s1.Y, e1.Y);
            var minX2 = Math.Min(s2.X, e2.X);
            var maxX2 = Math.Max(s2.X, e2.X);
            var minY2 = Math.Min(s2.Y, e2.Y);
            var maxY2 = Math.Max(s2.Y, e2.Y);

            // The point must lie within both segments' boxes, each widened by epsylon.
            if (!((px >= minX1 - epsylon) && (px <= maxX1 + epsylon) &&
                (px >= minX2 - epsylon) && (px <= maxX2 + epsylon)))
                return false;
            if (!((py >= minY1 - epsylon) && (py <= maxY1 + epsylon) &&
                (py >= minY2 - epsylon) && (py <= maxY2 + epsylon)))
                return false;

            return true;
        }

        /// <summary>
        /// Samples the cubic at t = i / (approximatePoints - 1) for i from 1, so the start point is
        /// skipped and the last sample is the end point. A value of 9 gives eight points at t =
        /// 0.125 through 1; values below 2 give none.
        /// </summary>
        private static void ApproximateCurve(PointF p1, PointF p2, PointF p3, PointF p4, int approximatePoints, Action<PointF> addPointAction)
        {
            for (var i = 1; i < approximatePoints; i++)
            {
                var t = (float)i / (approximatePoints - 1);
                var mt = 1 - t;

                var mt2 = mt * mt;
                var mt3 = mt2 * mt;

                var t2 = t * t;
                var t3 = t2 * t;

                // Bernstein form: mt³ p1 + 3 mt² t p2 + 3 mt t² p3 + t³ p4.
                var p = new PointF(p1.X * mt3, p1.Y * mt3);
                p = new PointF(p.X + 3 * mt2 * t * p2.X, p.Y + 3 * mt2 * t * p2.Y);
                p = new PointF(p.X + 3 * mt * t2 * p3.X, p.Y + 3 * mt * t2 * p3.Y);
                p = new PointF(p.X + t3 * p4.X, p.Y + t3 * p4.Y);

                addPointAction(p);
            }
        }


        /// <summary>
        /// Recursive de Casteljau subdivision at t = 0.5. x1 to x6 are the successive midpoints:
        /// (x6, y6) is the curve point at 0.5, and the halves take their control points from x1, x4
        /// and from x5, x3. The left half is emitted first, so points come out in curve order.
        /// </summary>
        private static void ApproximateCurve(PointF p1, PointF p2, PointF p3, PointF p4, float precision, Action<PointF> addPointAction)
        {
            var x1 = (p1.X + p2.X) / 2;
            var y1 = (p1.Y + p2.Y) / 2;

            var x2 = (p2.X + p3.X) / 2;
            var y2 = (p2.Y + p3.Y) / 2;

            var x3 = (p3.X + p4.X) / 2;
            var y3 = (p3.Y + p4.Y) / 2;

            var x4 = (x1 + x2) / 2;
            var y4 = (y1 + y2) / 2;

            var x5 = (x2 + x3) / 2;
            var y5 = (y2 + y3) / 2;

            var x6 = (x4 + x5) / 2;
            var y6 = (y4 + y5) / 2;

            var dx = p4.X - p1.X;
            var dy = p4.Y - p1.Y;
            // s and t are each a control point's distance from the chord p1-p4 times the chord
            // length, so the test compares the squared sum of those distances with precision. With
            // precision 0.25, a piece is flat once the distances add up to 0.5 or less. When p1
            // equals p4, both sides are zero and the piece counts as flat at once.
            double s = Math.Abs((p2.X - p4.X) * dy - (p2.Y - p4.Y) * dx);
            double t = Math.Abs((p3.X - p4.X) * dy - (p3.Y - p4.Y) * dx);

            if ((s + t) * (s + t) <= precision * (dx * dx + dy * dy))
            {
                // A flat piece emits only its midpoint. Its end is the next piece's start, and the
                // caller adds the curve's final end point.
                addPointAction(new PointF(x6, y6));
                return;
            }

            ApproximateCurve(p1, new PointF(x1, y1), new PointF(x4, y4), new PointF(x6, y6), precision, addPointAction);
            ApproximateCurve(new PointF(x6, y6), new PointF(x5, y5), new PointF(x3, y3), p4, precision, addPointAction);
        }

        /// <summary>
        /// Callback for Flatten that turns each approximated point into a LineTo.
        /// </summary>
        private void BlackMagic(PointF p)
        {
            _segments.Add(PathSegment.CreateLineTo(p));
        }

        /// <summary>
        /// Computes one tangent offset per point: tension / 3 times the vector from the previous
        /// point to the next. Indices are clamped, so each end point uses itself and its one
        /// neighbour. Two or fewer points get all-zero offsets.
        /// </summary>
        private static PointF[] CalculateBezierPointsFromCurvePoints(IReadOnlyList<PointF> points, float tension)
        {
            // find the bezier control points from the curve points.
            // each set of bezier points is connected by reflecting those points through the curve point.

            var coordinateTension = tension / 3;

            var numberOfPoints = points.Count;
            PointF[] newPoints = new PointF[numberOfPoints];

            if (numberOfPoints <= 2)
                return newPoints;

            var lastIndex = numberOfPoints - 1;
            for (var i = 0; i < numberOfPoints; i++)
            {
                var nextIndex = i + 1;
                if (nextIndex > lastIndex) nextIndex = lastIndex;
                var prevIndex = i - 1;
                if (prevIndex < 0) prevIndex = 0;
                // newPoints starts zeroed, so += here simply sets the offset.
                newPoints[i].X += coordinateTension * (points[nextIndex].X - points[prevIndex].X);
                newPoints[i].Y += coordinateTension * (points[nextIndex].Y - points[prevIndex].Y);
            }

            return newPoints;
        }

        /// <summary>
        /// One path record whose meaningful fields depend on Type: MoveTo and LineTo use Point,
        /// BezierTo uses all three points, and FigureEnd uses only IsClosed.
        /// </summary>
        internal struct PathSegment
        {
            public PointF Point;
            public PointF ControlPoint1;
            public PointF ControlPoint2;
            public bool IsClosed;
            public SegmentType Type;

            public static PathSegment CreateMoveTo(PointF point)
            {
                var segment = default(PathSegment);
                segment.Type = SegmentType.MoveTo;
                segment.Point = point;
                return segment;
            }

            public static PathSegment CreateLineTo(PointF point)
            {
                var segment = default(PathSegment);
                segment.Type = SegmentType.LineTo;
                segment.Point = point;
                return segment;
            }

            /// <summary>
            /// Stores the first control point in Point, the second in ControlPoint1 and the end in
            /// ControlPoint2; the readers of BezierTo segments in this class rely on that order.
            /// </summary>
            public static PathSegment CreateBezierTo(PointF controlPoint1, PointF controlPoint2, PointF endPoint)
            {
                var segment = default(PathSegment);
                segment.Type = SegmentType.BezierTo;
                segment.Point = controlPoint1;
                segment.ControlPoint1 = controlPoint2;
                segment.ControlPoint2 = endPoint;
                return segment;
            }

            public static PathSegment CreateFigureEnd(bool isClosed)
            {
                var segment = default(PathSegment);
                segment.Type = SegmentType.FigureEnd;
                segment.IsClosed = isClosed;
                return segment;
            }

            /// <summary>
            /// Formats through a resource string chosen by Type.
            /// </summary>
            public override string ToString()
            {
                switch (Type)
                {
                    case SegmentType.MoveTo:
                        return string.Format(ResourceStrings.GetString(7757), Point);
                    case SegmentType.LineTo:
                        return string.Format(ResourceStrings.GetString(7592), Point);
                    case SegmentType.BezierTo:
                        return string.Format(ResourceStrings.GetString(7557), Point, ControlPoint1, ControlPoint2);
                    case SegmentType.FigureEnd:
                        return string.Format(ResourceStrings.GetString(7632), IsClosed);
                    default:
                        return base.ToString();
                }
            }

            /// <summary>
            /// Where the segment leaves the pen: ControlPoint2 for a BezierTo and Point otherwise,
            /// which for a FigureEnd is the default (0,0).
            /// </summary>
            internal PointF EndPoint => Type != SegmentType.BezierTo ? Point : ControlPoint2;
        }

        /// <summary>
        /// Point type codes written to PathTypes, with the same values as System.Drawing's path
        /// point types. Bezier and Bezier3 share the value 3, and TypesInternal adds the closing
        /// flag as the literal 128, the value of CloseSubpath.
        /// </summary>
        private enum PathPointType
        {
            Start = 0,
            Line = 1,
            Bezier = 3,
            PathTypeMask = 7,
            DashMode = 16,
            PathMarker = 32,
            CloseSubpath = 128,
            Bezier3 = 3,
        }

        /// <summary>
        /// Kinds of PathSegment. FigureEnd carries no point and only ends a figure.
        /// </summary>
        internal enum SegmentType
        {
            MoveTo = 0,
            LineTo = 1,
            BezierTo = 2,
            FigureEnd = 3,
        }
    }
}
