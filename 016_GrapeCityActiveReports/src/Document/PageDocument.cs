using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using GrapeCity.ActiveReports.Extensibility.Rendering;
using GrapeCity.ActiveReports.Extensibility.Rendering.Components;
using GrapeCity.ActiveReports.Extensibility.Rendering.IO;
using GrapeCity.ActiveReports.Layout;

namespace GrapeCity.ActiveReports.Document
{
    /// <summary>
    /// A run of a page report: the <see cref="IReport"/> that rendering extensions draw. It finds
    /// the data of each data set through <see cref="LocateDataSource"/>, lays the report out into
    /// pages, and hands its layout to the extensions as a service.
    /// </summary>
    public partial class PageDocument : IReport
    {
        private ReportLayout _layout;

        public PageDocument(PageReport report)
        {
            PageReport = report ?? throw new ArgumentNullException(nameof(report));
            report.Document = this;
        }

        public PageReport PageReport { get; }

        /// <summary>Parameter values by name; a parameter not given here takes its default values.</summary>
        public IDictionary<string, object> Parameters { get; } = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        /// <summary>Raised once per data set and run, to get the data set's data.</summary>
        public event LocateDataSourceEventHandler LocateDataSource;

        /// <summary>Renders the report with the given extension into the streams.</summary>
        public void Render(IRenderingExtension renderingExtension, StreamProvider streams, NameValueCollection settings)
        {
            Reset();
            renderingExtension.Render(this, streams, settings);
        }

        public object GetService(Type serviceType)
        {
            object service = null;
            FindLayoutService(serviceType, ref service);
            return service;
        }

        partial void FindLayoutService(Type serviceType, ref object service);

        /// <summary>The report laid out into pages; built on first use after each reset.</summary>
        internal ReportLayout Layout => _layout ?? (_layout = ReportLayout.Build(this));

        internal void Reset()
        {
            _layout = null;
        }

        internal object OnLocateDataSource(PageReportModel.DataSet dataSet)
        {
            var args = new LocateDataSourceEventArgs(dataSet);
            LocateDataSource?.Invoke(this, args);
            return args.Data;
        }
    }
}
