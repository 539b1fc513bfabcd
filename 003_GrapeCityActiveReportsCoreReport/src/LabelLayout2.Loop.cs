namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal partial class LabelLayout2
    {
        // Steps of one layout run; a run also ends as soon as no label moves.
        private const int MaxSteps = 100;

        // Distance a label is pushed away from each label or data point it overlaps in one step.
        private const double PushDistance = 10;

        // One run of the label layout: each label that overlaps another label or a data point is pushed away from
        // it, step by step, until every label has settled; labels fixed in place do not move, and a moved label
        // stays inside the plot area. Labels that moved then show their connecting lines, and the next layout pass
        // checks the labels against the axis labels.
        public void Loop()
        {
            for (int step = 0; step < MaxSteps && !IsCompleted(); step++)
            {
                bool moved = false;
                foreach (var item in labels)
                {
                    var shape = item.shape();
                    if (!item.visible || shape == null || IsFixedPosition(item))
                    {
                        continue;
                    }
                    double x = 0, y = 0;
                    foreach (var other in labels)
                    {
                        if (other != item && other.visible && other.shape() != null && GeometryUtils._whetherIntersect(shape, other.shape()))
                        {
                            Push(shape.center, other.shape().center, ref x, ref y);
                        }
                    }
                    foreach (var pointShape in pointShapes)
                    {
                        if (item.lineStart() != null && GeometryUtils._whetherIntersect(shape, pointShape))
                        {
                            Push(shape.center, item.lineStart(), ref x, ref y);
                        }
                    }
                    item.velocity = new Vector2D2(x, y).scalar(factor);
                    if (IsStable(item))
                    {
                        continue;
                    }
                    var box = item.GetBoundingBox();
                    double dx = item.velocity.X, dy = item.velocity.Y;
                    if (plotAreaRect != null && box != null)
                    {
                        dx = MathHelper.min(MathHelper.max(dx, plotAreaRect.Left - box.Left), plotAreaRect.right - box.right);
                        dy = MathHelper.min(MathHelper.max(dy, plotAreaRect.Top - box.Top), plotAreaRect.bottom - box.bottom);
                    }
                    if (dx != 0 || dy != 0)
                    {
                        item.translate(dx, dy);
                        moved = true;
                    }
                }
                if (!moved)
                {
                    break;
                }
            }
            elapsed = startTime.HasValue ? ScriptDate.CurrentTime() - startTime.Value : 0;
            UpdateConnectingLines(labels);
            RequestAxisLabelCheck();
        }

        // Adds a push of PushDistance away from the given point; a label centered on it is pushed up.
        private static void Push(IPoint center, IPoint from, ref double x, ref double y)
        {
            double dx = center.X - from.X, dy = center.Y - from.Y;
            double length = MathHelper.sqrt(dx * dx + dy * dy);
            if (length == 0)
            {
                y -= PushDistance;
                return;
            }
            x += dx / length * PushDistance;
            y += dy / length * PushDistance;
        }
    }
}
