using System;
using System.IO;
using System.Xml.Linq;
using GrapeCity.ActiveReports.Configuration;
using GrapeCity.ActiveReports.Core.Rendering;
using GrapeCity.ActiveReports.Document;
using GrapeCity.ActiveReports.PageReportModel;

namespace GrapeCity.ActiveReports
{
    /// <summary>
    /// A page report: the definition read from an .rdlx template, and the document that runs it.
    /// </summary>
    public class PageReport : IDisposable
    {
        private PageDocument _document;

        public PageReport()
        {
            Report = new Report();
        }

        public PageReport(FileInfo file)
        {
            Load(file);
        }

        /// <summary>The report definition.</summary>
        public Report Report { get; set; }

        /// <summary>
        /// The configuration sections the report reads (its data providers, its fonts factory); null for the
        /// application's configuration file.
        /// </summary>
        public IConfigurationProvider ConfigurationProvider { get; set; }

        /// <summary>The resolver of the fonts the report's documents use; null for the installed fonts.</summary>
        public IFontResolver FontResolver { get; set; }

        /// <summary>The template's folder; external images are found relative to it.</summary>
        internal string BaseDirectory { get; private set; }

        /// <summary>The report's name.</summary>
        public string ReportName => Report?.Name;

        /// <summary>The template's folder.</summary>
        public string ReportFolder => BaseDirectory;

        /// <summary>Finds the files the report names (a data source's file) beside the template.</summary>
        public ResourceLocator ResourceLocator =>
            new DefaultResourceLocator(BaseDirectory == null ? null : new Uri(BaseDirectory + Path.DirectorySeparatorChar));

        /// <summary>The report's themes: none, since the library reads no themes (a stand-in).</summary>
        internal ThemeService ThemeService { get; } = new ThemeService();

        /// <summary>The document that runs this report; the last one created for it.</summary>
        public PageDocument Document
        {
            get => _document ?? new PageDocument(this);
            internal set => _document = value;
        }

        /// <summary>Reads the template into <see cref="Report"/>.</summary>
        public void Load(FileInfo file)
        {
            Report = ReportReader.Read(XDocument.Load(file.FullName));
            if (string.IsNullOrEmpty(Report.Name))
                Report.Name = Path.GetFileNameWithoutExtension(file.Name);
            BaseDirectory = file.DirectoryName;
        }

        /// <summary>
        /// Runs the report anew: the next render reads the data and the parameters' values again.
        /// </summary>
        public void Run()
        {
            Document.Reset();
        }

        /// <summary>
        /// Frees the laid-out pages; the document, with its handlers, stays for a later run.
        /// </summary>
        public void Dispose()
        {
            _document?.Reset();
        }
    }
}
