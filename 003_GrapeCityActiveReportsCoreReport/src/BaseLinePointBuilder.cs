/*
 * Keeps two piecewise-linear base lines as lists of points ordered by X, lets callers splice new
 * runs of points into them, and reads back the part that lies between two X bounds. The lines
 * start out identical. _mergeBaseLinePoints edits only _dataPointsBase, and
 * _getDataPointsOnBaseLine reads it. _mergeDataValuesToBaseLine edits only _locationsBase, and
 * _getLocationsOnBaseLine reads it, passing each point through the owner's _getDataPointAxisValue.
 * The walks compare X values of neighbouring entries and interpolate between them, so they depend
 * on both lists staying sorted by X. Each merge builds a new list and swaps it in, so a query made
 * after a merge sees the merged line.
 */
using System;
using System.Collections.Generic;
using GrapeCity.DataVisualization.Chart;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// Builds and merges the points of a chart base line.
    /// </summary>
    internal class BaseLinePointBuilder : IBaseLineSource
    {
        /// <summary>
        /// Owner that turns a base-line (x, y) pair into an axis position; it is used only by
        /// _getLocationsOnBaseLine.
        /// </summary>
        private readonly ICartesianBaseLineOwner site;
        /// <summary>
        /// Base line read by _getDataPointsOnBaseLine; _mergeBaseLinePoints replaces it with a new
        /// list on each non-empty merge.
        /// </summary>
        private List<IPoint> _dataPointsBase;
        /// <summary>
        /// Base line read by _getLocationsOnBaseLine; _mergeDataValuesToBaseLine replaces it with a
        /// new list on each non-empty merge.
        /// </summary>
        private List<IPoint> _locationsBase;

        // Constructor.
        public BaseLinePointBuilder( ICartesianBaseLineOwner ca, double parameter )
        {
            site = ca;

            // Both lines start as the same horizontal two-point segment at Y = parameter, with X
            // ends taken from ChartDataLoader.GetDoubleValue. They are built as separate lists, so
            // a merge into one line leaves the other unchanged.
            _locationsBase = new List<IPoint>()
            { new Point2D(ChartDataLoader.GetDoubleValue(33), parameter), new Point2D(ChartDataLoader.GetDoubleValue(39), parameter) };
            _dataPointsBase = new List<IPoint>()
            { new Point2D(ChartDataLoader.GetDoubleValue(33), parameter), new Point2D(ChartDataLoader.GetDoubleValue(39), parameter) };
        }

        /// <summary>
        /// Returns the part of _dataPointsBase with X from start to end, adding interpolated points
        /// where a bound falls between two base points. Example: base (0,0),(10,10) with start 2
        /// and end 5 skips (0,0); at (10,10), which lies past end, it adds (2,2) and then (5,5).
        /// </summary>
        public List<IPoint> _getDataPointsOnBaseLine(double start, double end)
        {
            List<IPoint> dataPointsTrans = new List<IPoint>();
            // Set once the end bound has been emitted; later points are then ignored.
            bool baselineTrans = false;
            for (int i = 0; i < _dataPointsBase.Count; i++)
            {
                IPoint db = _dataPointsBase[i];
                // Points left of start are skipped, but they stay reachable as the previous
                // neighbour for interpolation.
                if (!baselineTrans && !(db.X < start))
                {
                    // When several points share X == start, only the last of them is kept, because
                    // a point is added only if the next point does not share its X.
                    if (db.X == start)
                    {
                        IPoint db2 = null;
                        if (i < _dataPointsBase.Count - 1) { db2 = _dataPointsBase[i + 1]; }
                        if (db2 == null || db2.X > start)
                        {
                            dataPointsTrans.Add(db.clone());
                        }
                    }
                    else if (start < db.X && db.X < end)
                    {
                        // The first point inside the range gets a leading point at X = start,
                        // interpolated on the segment from the previous point. The divisor cannot
                        // be zero, because the previous X is below start and db.X is not.
                        if (dataPointsTrans.Count <= 0)
                        {
                            IPoint db2 = null;
                            if (i > 0) { db2 = _dataPointsBase[i - 1]; }
                            if (db2 != null && db2.X < start)
                            {
                                dataPointsTrans.Add(new Point2D(start,
                                    ((db.Y - db2.Y) / (db.X - db2.X)) * (start - db2.X) + db2.Y));
                            }
                            else if (_dataPointsBase.Count <= 0)
                            {
                                throw new ChartFormatException(ErrorCode.CheckBaseline);
                            }
                        }
                        // Interior points are copied with clone, so later edits to the result do
                        // not reach the base line.
                        dataPointsTrans.Add(db.clone());
                    }
                    else if (db.X == end)
                    {
                        // A point exactly at end may still need the start point interpolated
                        // first, because the range can hold no other base point.
                        if (dataPointsTrans.Count <= 0)
                        {
                            IPoint db2 = null;
                            if (i > 0) { db2 = _dataPointsBase[i - 1]; }
                            if (db2 != null && db2.X < start)
                            {
                                dataPointsTrans.Add(new Point2D(start,
                                    ((db.Y - db2.Y) / (db.X - db2.X)) * (start - db2.X) + db2.Y));
                            }
                            else if (_dataPointsBase.Count <= 0)
                            {
                                throw new ChartFormatException(ErrorCode.CheckBaseline);
                            }
                        }

                        IPoint db2_1 = null;
                        if (i > 0) db2_1 = _dataPointsBase[i - 1];
                        // When several points share X == end, only the first is kept, because the
                        // previous point's X must be below end; emitting it closes the range.
                        if (db2_1 == null || db2_1.X < end)
                        {
                            dataPointsTrans.Add(db.clone());
                            baselineTrans = true;
                        }
                    }
                    else if (end < db.X)
                    {
                        // The first point past end can need both bounds: a start point when
                        // nothing has been emitted yet, and an end point interpolated on the
                        // segment that crosses end.
                        if (dataPointsTrans.Count <= 0)
                        {
                            IPoint db2 = null;
                            if (i > 0) { db2 = _dataPointsBase[i - 1]; }
                            if (db2 != null && db2.X < start)
                            {
                                dataPointsTrans.Add(new Point2D(start,
                                    ((db.Y - db2.Y) / (db.X - db2.X)) * (start - db2.X) + db2.Y));
                            }
                            else if (_dataPointsBase.Count <= 0)
                            {
                                throw new ChartFormatException(ErrorCode.CheckBaseline);
                            }
                        }

                        IPoint db2_1 = null;
                        if (i > 0) { db2_1 = _dataPointsBase[i - 1]; }
                        if (db2_1 != null && db2_1.X < end)
                        {
                            dataPointsTrans.Add(new Point2D(end,
                                ((db.Y - db2_1.Y) / (db.X - db2_1.X)) * (end - db2_1.X) + db2_1.Y));
                            baselineTrans = true;
                        }
                        else if (_dataPointsBase.Count <= 0)
                        {
                            throw new ChartFormatException(ErrorCode.CheckBaseline);
                        }
                    }
                }
            }
            return dataPointsTrans;
        }

        /// <summary>
        /// Same walk as _getDataPointsOnBaseLine, but over _locationsBase. Each kept or
        /// interpolated point becomes an IPosition from the owner, and points the owner maps to
        /// null are dropped.
        /// </summary>
        public List<IPosition> _getLocationsOnBaseLine(double start, double end)
        {
            List<IPoint> dataPointsBase = _locationsBase;
            List<IPosition> locationsTrans = new List<IPosition>();
            bool baselineTrans = false;
            for (int i = 0; i < dataPointsBase.Count; i++)
            {
                IPoint db = dataPointsBase[i];
                if (!baselineTrans && !(db.X < start))
                {
                    if (db.X == start)
                    {
                        IPoint db2 = null;
                        if (i < dataPointsBase.Count - 1) { db2 = dataPointsBase[i + 1]; }
                        if (db2 == null || db2.X > start)
                        {
                            IPosition loc = _getDataPointAxisValue(db.X, db.Y, site);
                            if (loc != null)
                            {
                                locationsTrans.Add(loc);
                            }
                        }
                    }
                    else if (start < db.X && db.X < end)
                    {
                        // The emptiness test counts converted positions, not base points, so after
                        // a null conversion a later point can still add the interpolated start
                        // point.
                        if (locationsTrans.Count <= 0)
                        {
                            IPoint db2 = null;
                            if (i > 0)
                            {
                                db2 = dataPointsBase[i - 1];
                            }
                            if (db2 != null && db2.X < start)
                            {
                                double x3 = start;
                                double y3 = ((db.Y - db2.Y) / (db.X - db2.X)) * (start - db2.X) + db2.Y;
                                IPosition loc = _getDataPointAxisValue(x3, y3, site);
                                if (loc != null)
                                {
                                    locationsTrans.Add(loc);
                                }
                            }
                            else if (dataPointsBase.Count <= 0)
                            {
                                throw new ChartFormatException(ErrorCode.CheckBaseline);
                            }
                        }
                        // The interior point itself is converted and added after any leading
                        // interpolated point.
                        IPosition loc_1 = _getDataPointAxisValue(db.X, db.Y, site);
                        if (loc_1 != null)
                        {
                            locationsTrans.Add(loc_1);
                        }
                    }
                    else if (db.X == end)
                    {
                        if (locationsTrans.Count <= 0)
                        {
                            IPoint db2 = null;
                            if (i > 0)
                            {
                                db2 = dataPointsBase[i - 1];
                            }
                            if (db2 != null && db2.X < start)
                            {
                                double x4 = start;
                                double y4 = ((db.Y - db2.Y) / (db.X - db2.X)) * (start - db2.X) + db2.Y;
                                IPosition loc_2 = _getDataPointAxisValue(x4, y4, site);
                                if (loc_2 != null)
                                {
                                    locationsTrans.Add(loc_2);
                                }
                            }
                            else if (dataPointsBase.Count <= 0)
                            {
                                throw new ChartFormatException(ErrorCode.CheckBaseline);
                            }
                        }

                        IPoint db2_1 = null;
                        if (i > 0) { db2_1 = dataPointsBase[i - 1]; }
                        // Only the first of several points at X == end is used. The flag is set
                        // even when the owner returns null, so the walk still stops here.
                        if (db2_1 == null || db2_1.X < end)
                        {
                            IPosition loc_3 = _getDataPointAxisValue(db.X, db.Y, site);
                            if (loc_3 != null)
                            {
                                locationsTrans.Add(loc_3);
                            }
                            baselineTrans = true;
                        }
                    }
                    else if (end < db.X)
                    {
                        if (locationsTrans.Count <= 0)
                        {
                            IPoint db2 = null;
                            if (i > 0)
                            {
                                db2 = dataPointsBase[i - 1];
                            }
                            if (db2 != null && db2.X < start)
                            {
                                double x3 = start;
                                double y3 = ((db.Y - db2.Y) / (db.X - db2.X)) * (start - db2.X) + db2.Y;
                                IPosition loc = _getDataPointAxisValue(x3, y3, site);
                                if (loc != null)
                                {
                                    locationsTrans.Add(loc);
                                }
                            }
                            else if (dataPointsBase.Count <= 0)
                            {
                                throw new ChartFormatException(ErrorCode.CheckBaseline);
                            }
                        }

                        IPoint db2_1 = null;
                        if (i > 0)
                        {
                            db2_1 = dataPointsBase[i - 1];
                        }
                        // Interpolates on the segment that crosses end and stops the walk, whether
                        // or not the owner returns a position.
                        if (db2_1 != null && db2_1.X < end)
                        {
                            double x5 = end;
                            double y5 = ((db.Y - db2_1.Y) / (db.X - db2_1.X)) * (end - db2_1.X) + db2_1.Y;
                            IPosition loc_1 = _getDataPointAxisValue(x5, y5, site);
                            if (loc_1 != null)
                            {
                                locationsTrans.Add(loc_1);
                            }
                            baselineTrans = true;
                        }
                        else if (dataPointsBase.Count <= 0)
                        {
                            throw new ChartFormatException(ErrorCode.CheckBaseline);
                        }
                    }
                }
            }
            return locationsTrans;
        }

        /// <summary>
        /// Replaces the stretch of _dataPointsBase between the first and last X of dataPoints with
        /// dataPoints themselves, adding interpolated base points at both joins so the line steps
        /// up and down vertically. Example: base (0,0),(10,0) with (2,5),(4,6) gives
        /// (0,0),(2,0),(2,5),(4,6),(4,0),(10,0).
        /// </summary>
        public void _mergeBaseLinePoints(List<IPoint> dataPoints)
        {
            // An empty input leaves the base line untouched.
            if (dataPoints.Count <= 0) { return; }
            List<IPoint> dataPointsB2 = new List<IPoint>();
            // Only the first and last input points define the span, so dataPoints is expected to
            // be ordered by X.
            IPoint pt1 = dataPoints[0];
            IPoint pt2 = dataPoints[dataPoints.Count - 1];
            List<IPoint> dataPointsBase = _dataPointsBase;
            int j = 0;
            // dataPointInsert1 records that the input run has been spliced in; dataPointInsert2
            // records that the right-hand join has been handled.
            bool dataPointInsert1 = false, dataPointInsert2 = false;
            while (j < dataPointsBase.Count)
            {
                IPoint db = dataPointsBase[j];
                if (db.X < pt1.X)
                {
                    dataPointsB2.Add(db.clone());
                }
                else if (db.X == pt1.X)
                {
                    // A base point exactly at the left join is kept only if its Y differs from the
                    // first input point, which avoids a duplicate point and keeps a vertical step.
                    if (!dataPointInsert1)
                    {
                        if (db.Y != pt1.Y)
                        {
                            dataPointsB2.Add(db.clone());
                        }
                        dataPointsB2.AddRange(dataPoints);
                        dataPointInsert1 = true;
                    }
                }
                else if (!dataPointInsert1 && pt1.X < db.X)
                {
                    IPoint db2 = null;
                    if (j > 0)
                    {
                        db2 = dataPointsBase[j - 1];
                    }
                    // If a base point lies left of the join, the line is cut at pt1.X by
                    // interpolation. If nothing does, the input run starts the line.
                    if (db2 != null && db2.X < pt1.X)
                    {
                        dataPointsB2.Add(new Point2D(pt1.X,
                            ((db.Y - db2.Y) / (db.X - db2.X)) * (pt1.X - db2.X) + db2.Y));
                    }
                    // Input points are added as given, while base points are copied with clone.
                    dataPointsB2.AddRange(dataPoints);
                    dataPointInsert1 = true;
                }
                // A base point at pt2.X closes the join only if a next point with a different X
                // exists. When several points share pt2.X, the last of them is the one tested.
                if (dataPointInsert1 && db.X == pt2.X)
                {
                    if (!dataPointInsert2)
                    {
                        IPoint db2 = null;
                        if (j < dataPointsBase.Count - 1)
                        {
                            db2 = dataPointsBase[j + 1];
                        }
                        if (db2 != null && db2.X != pt2.X)
                        {
                            if (db.Y != pt2.Y)
                            {
                                dataPointsB2.Add(db.clone());
                            }
                            dataPointInsert2 = true;
                        }
                    }
                }
                else if (dataPointInsert1 && pt2.X < db.X)
                {
                    if (!dataPointInsert2)
                    {
                        IPoint db2 = null;
                        if (j > 0) { db2 = dataPointsBase[j - 1]; }
                        if (db2 != null && db2.X < pt2.X)
                        {
                            dataPointsB2.Add(new Point2D(pt2.X,
                                ((db.Y - db2.Y) / (db.X - db2.X)) * (pt2.X - db2.X) + db2.Y));
                        }
                        dataPointInsert2 = true;
                    }
                    dataPointsB2.Add(db.clone());
                }
                j++;
            }
            // If no base point reaches pt1.X, the input run is never inserted and the line is just
            // a copy of the old one.
            _dataPointsBase = dataPointsB2;
        }

        /// <summary>
        /// Merge base data points.
        /// </summary>
        /// <param name="xValues">Points X value List.</param>
        /// <param name="yValues">Points Y value List.</param>
        public void _mergeDataValuesToBaseLine(List<double> xValues, List<double> yValues)
        {
            // Only as many X/Y pairs as the shorter list holds are used.
            int count = (int)Math.Min(xValues.Count, yValues.Count);
            if (count <= 0) { return; }
            List<IPoint> dataPointsBase2 = new List<IPoint>();
            // The span runs from the first to the last used pair, so xValues is expected to be
            // ascending.
            double x1 = xValues[0];
            double x2 = xValues[count - 1];
            double y1 = yValues[0];
            double y2 = yValues[count - 1];
            // Mirrors _mergeBaseLinePoints but works on _locationsBase, and takes the new points
            // from two parallel value lists.
            List<IPoint> dataPointsBase = _locationsBase;
            int j = 0;
            bool dataPointInsert1 = false, dataPointInsert2 = false;
            while (j < dataPointsBase.Count)
            {
                IPoint db = dataPointsBase[j];
                if (db.X < x1)
                {
                    dataPointsBase2.Add(db.clone());
                }
                else if (db.X == x1)
                {
                    if (!dataPointInsert1)
                    {
                        if (db.Y != y1)
                        {
                            dataPointsBase2.Add(db.clone());
                        }
                        // The value pairs are appended as new Point2D objects in list order.
                        _mergeDataPointByList(dataPointsBase2, xValues, yValues);
                        dataPointInsert1 = true;
                    }
                }
                else if (!dataPointInsert1 && x1 < db.X)
                {
                    IPoint db2 = null;
                    if (j > 0)
                    {
                        db2 = dataPointsBase[j - 1];
                    }
                    if (db2 != null && db2.X < x1)
                    {
                        dataPointsBase2.Add(new Point2D(x1,
                            ((db.Y - db2.Y) / (db.X - db2.X)) * (x1 - db2.X) + db2.Y));
                    }
                    _mergeDataPointByList(dataPointsBase2, xValues, yValues);
                    dataPointInsert1 = true;
                }

                // The right join follows the same rules as in _mergeBaseLinePoints, with x2 and y2
                // in place of the last input point.
                if (dataPointInsert1 && db.X == x2)
                {
                    if (!dataPointInsert2)
                    {
                        IPoint db2 = null;
                        if (j < dataPointsBase.Count - 1)
                        {
                            db2 = dataPointsBase[j + 1];
                        }
                        if (db2 != null && db2.X != x2)
                        {
                            if (db.Y != y2)
                            {
                                dataPointsBase2.Add(db.clone());
                            }
                            dataPointInsert2 = true;
                        }
                    }
                }
                else if (dataPointInsert1 && x2 < db.X)
                {
                    if (!dataPointInsert2)
                    {
                        IPoint db2 = null;
                        if (j > 0)
                        {
                            db2 = dataPointsBase[j - 1];
                        }
                        if (db2 != null && db2.X < x2)
                        {
                            dataPointsBase2.Add(new Point2D(x2,
                                ((db.Y - db2.Y) / (db.X - db2.X)) * (x2 - db2.X) + db2.Y));
                        }
                        dataPointInsert2 = true;
                    }
                    dataPointsBase2.Add(db.clone());
                }
                j++;
            }
            _locationsBase = dataPointsBase2;
        }

        /// <summary>
        /// Appends one Point2D per index up to the shorter of the two lists, in list order.
        /// </summary>
        private void _mergeDataPointByList(List<IPoint> dataPoints, List<double> xValues, List<double> yValues)
        {
            double count = Math.Min(xValues.Count, yValues.Count);
            for (int i = 0; i < count; i++)
            {
                dataPoints.Add(new Point2D(xValues[i], yValues[i]));
            }
        }

        /// <summary>
        /// Wraps the owner's result in a NullablePoint; a null from the owner is returned as null,
        /// and callers skip it.
        /// </summary>
        private IPosition _getDataPointAxisValue(double x, double y, ICartesianBaseLineOwner owner)
        {
            IPoint point = owner._getDataPointAxisValue(x, y);
            if (point != null)
            {
                return new NullablePoint(point.X, point.Y);
            }
            return null;
        }
    }
}
