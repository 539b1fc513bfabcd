// Stand-in for EPPlus 8's worksheet, its columns, printer settings and view (not served), over
// EPPlus 4.5.3.3.
extern alias EPPlus4;
using System.Collections.Generic;
using System.Linq;
using E = EPPlus4::OfficeOpenXml;

namespace OfficeOpenXml
{
    public sealed class ExcelWorksheet
    {
        internal ExcelWorksheet(E.ExcelWorksheet worksheet)
        {
            Inner = worksheet;
        }

        internal E.ExcelWorksheet Inner { get; }

        public string Name
        {
            get => Inner.Name;
            set => Inner.Name = value;
        }

        /// <summary>The columns from the first to the last one used.</summary>
        public IEnumerable<ExcelRangeColumn> Columns =>
            Enumerable.Range(1, Inner.Dimension?.End.Column ?? 0).Select(i => new ExcelRangeColumn(Inner.Column(i))).ToList();

        public ExcelRangeColumn Column(int column) => new ExcelRangeColumn(Inner.Column(column));

        /// <summary>The cells that hold a value.</summary>
        public IEnumerable<ExcelRangeBase> Cells => Inner.Cells.Select(c => new ExcelRangeBase(c)).ToList();

        public ExcelAddressBase Dimension => Inner.Dimension == null ? null : new ExcelAddressBase(Inner.Dimension);

        /// <summary>
        /// This stub's printer settings keep only centring, fit, orientation and margins; EPPlus's
        /// also hold paper size and print titles, among others.
        /// </summary>
        public ExcelPrinterSettings PrinterSettings => new ExcelPrinterSettings(Inner.PrinterSettings);

        /// <summary>
        /// This stub's view carries only PageBreakView; EPPlus's view also has frozen panes, zoom
        /// and grid lines, among others.
        /// </summary>
        public ExcelWorksheetView View => new ExcelWorksheetView(Inner.View);
    }

    public sealed class ExcelRangeColumn
    {
        private readonly E.ExcelColumn _column;

        internal ExcelRangeColumn(E.ExcelColumn column)
        {
            _column = column;
        }

        public double Width
        {
            get => _column.Width;
            set => _column.Width = value;
        }
    }

    public enum eOrientation
    {
        Portrait,
        Landscape
    }

    public sealed class ExcelPrinterSettings
    {
        private readonly E.ExcelPrinterSettings _settings;

        internal ExcelPrinterSettings(E.ExcelPrinterSettings settings)
        {
            _settings = settings;
        }

        public bool HorizontalCentered { get => _settings.HorizontalCentered; set => _settings.HorizontalCentered = value; }

        public bool FitToPage { get => _settings.FitToPage; set => _settings.FitToPage = value; }

        public int FitToWidth { get => _settings.FitToWidth; set => _settings.FitToWidth = value; }

        public int FitToHeight { get => _settings.FitToHeight; set => _settings.FitToHeight = value; }

        public eOrientation Orientation
        {
            get => _settings.Orientation == E.eOrientation.Landscape ? eOrientation.Landscape : eOrientation.Portrait;
            set => _settings.Orientation = value == eOrientation.Landscape ? E.eOrientation.Landscape : E.eOrientation.Portrait;
        }

        /// <summary>
        /// EPPlus keeps margins as decimal; this stub takes and gives double, converting each way.
        /// </summary>
        public double TopMargin { get => (double)_settings.TopMargin; set => _settings.TopMargin = (decimal)value; }

        public double BottomMargin { get => (double)_settings.BottomMargin; set => _settings.BottomMargin = (decimal)value; }

        public double LeftMargin { get => (double)_settings.LeftMargin; set => _settings.LeftMargin = (decimal)value; }

        public double RightMargin { get => (double)_settings.RightMargin; set => _settings.RightMargin = (decimal)value; }
    }

    public sealed class ExcelWorksheetView
    {
        private readonly E.ExcelWorksheetView _view;

        internal ExcelWorksheetView(E.ExcelWorksheetView view)
        {
            _view = view;
        }

        public bool PageBreakView { get => _view.PageBreakView; set => _view.PageBreakView = value; }
    }
}
