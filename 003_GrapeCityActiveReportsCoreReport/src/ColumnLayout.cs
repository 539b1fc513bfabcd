/*
 * Splits legend cells into side-by-side columns and tries to lower the tallest column by shifting
 * cells rightward. Push and onColumChange keep width as the sum of column widths, height as the
 * tallest column's height and index as that column's position. enlarge repeatedly calls
 * MoveOverflow and keeps a cloned snapshot of the last arrangement whose height dropped. It then
 * swaps that snapshot into Columns, so callers must read Columns again afterwards.
 */
using GrapeCity.DataVisualization.Options;
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
internal class ColumnLayout
{
    private Position titlePositionValue;
    private bool symbolContainedValue;
    private List<LegendColumn> columnsValue;
    private double widthValue;
    private double heightValue;
    /// <summary>
    /// Position of the tallest column; it stays null until some column is taller than zero, and
    /// enlarge does nothing while it is null.
    /// </summary>
    private double? indexValue;
    public ColumnLayout(bool symbolContained, Position titlePosition)
    {
        Columns = new List<LegendColumn>();
        this.titlePosition = titlePosition;
        this.symbolContained = symbolContained;
        height = 0.0;
        width = 0.0;
    }
    public Position titlePosition
    {
        get
        {
            return titlePositionValue;
        }
        private set
        {
            titlePositionValue = value;
        }
    }
    public bool symbolContained
    {
        get
        {
            return symbolContainedValue;
        }
        private set
        {
            symbolContainedValue = value;
        }
    }
    public List<LegendColumn> Columns
    {
        get
        {
            return columnsValue;
        }
        set
        {
            columnsValue = value;
        }
    }
    public double width
    {
        get
        {
            return widthValue;
        }
        set
        {
            widthValue = value;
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
            heightValue = value;
        }
    }
    public double? index
    {
        get
        {
            return indexValue;
        }
        set
        {
            indexValue = value;
        }
    }
    /// <summary>
    /// Widths 40 then 30 give width 40 then 70; heights 20 then 50 give height 50 and index 1. Only
    /// a strictly taller column moves index, so among equal heights the first wins.
    /// </summary>
    public void Push(LegendColumn column)
    {
        if (Columns.Count == 0)
        {
            width = column._width();
        }
        else
        {
            width += column._width();
        }
        if (column.height > height)
        {
            height = column.height;
            index = Columns.Count;
        }
        ArrayExtensions.Push(Columns, new LegendColumn[] { column });
    }
    /// <summary>
    /// index is reassigned only for a column taller than zero; otherwise it keeps its earlier
    /// value.
    /// </summary>
    public void onColumChange()
    {
        height = 0.0;
        width = 0.0;
        for (int i = 0; i < Columns.Count; i++)
        {
            LegendColumn column = ArrayExtensions.Get(Columns, i);
            if (column.height > height)
            {
                height = column.height;
                index = i;
            }
            width += column._width();
        }
    }
    /// <summary>
    /// Cloning keeps the saved arrangement apart from later moves; a clone that is not a
    /// LegendColumn is stored as null by the as cast.
    /// </summary>
    public List<LegendColumn> CopyColumns(List<LegendColumn> source)
    {
        List<LegendColumn> result = new List<LegendColumn>();
        using (List<LegendColumn>.Enumerator enumerator = source.GetEnumerator())
        {
            while (enumerator.MoveNext())
            {
                LegendColumn current = enumerator.Current;
                ArrayExtensions.Push(result, new LegendColumn[] { current._clone() as LegendColumn });
            }
        }
        return result;
    }
    public void enlarge()
    {
        if (!index.HasValue)
        {
            return;
        }
        double lastHeight = height;
        List<LegendColumn> columns = Columns;
        List<LegendColumn> snapshot = CopyColumns(columns);
        double initialCount = Columns.Count;
        bool grown = false;
        while (true)
        {
            // The previous move lowered the height, so that arrangement becomes the fallback.
            if (height < lastHeight)
            {
                snapshot = CopyColumns(columns);
            }
            for (int i = 0; i < columns.Count; i++)
            {
                // A single-cell column at the current maximum cannot shrink by moving cells, so
                // the last good snapshot is restored without recomputing totals.
                if (ArrayExtensions.Get(columns, i).items.Count == 1 && ArrayExtensions.Get(columns, i).height == height)
                {
                    Columns = snapshot;
                    return;
                }
            }
            lastHeight = height;
            MoveOverflow(index.Value, height);
            // Starting from 3 columns, grown is set when a fourth appears with lower height, and
            // the loop stops when a fifth appears.
            if (grown && Columns.Count > initialCount + 1.0)
            {
                break;
            }
            if (!grown && Columns.Count > initialCount && height < lastHeight)
            {
                grown = true;
            }
        }
        Columns = snapshot;
        onColumChange();
    }
    /// <summary>
    /// Creates the next column when it is missing. The recursion runs before the move, so a next
    /// column already at maxHeight first passes its own last cell on. For two full columns A and B,
    /// B's last cell goes to a new third column, then A's last cell goes to the front of B.
    /// </summary>
    private void MoveOverflow(double columnIndex, double maxHeight)
    {
        List<LegendColumn> columns = Columns;
        if (ArrayExtensions.Get(columns, columnIndex).height < maxHeight)
        {
            return;
        }
        if (columns.Count == columnIndex + 1.0)
        {
            ArrayExtensions.Push(columns, new LegendColumn[] { new LegendColumn(this) });
        }
        else if (ArrayExtensions.Get(columns, columnIndex + 1.0) == null)
        {
            ArrayExtensions.Set(columns, columnIndex + 1.0, new LegendColumn(this));
        }
        LegendColumn column = ArrayExtensions.Get(columns, columnIndex);
        MoveOverflow(columnIndex + 1.0, maxHeight);
        LegendColumn next = ArrayExtensions.Get(columns, columnIndex + 1.0);
        LayoutCell cell = column.Pop();
        next.insert(cell);
    }
}
}
