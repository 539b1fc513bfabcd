/*
 * Lets older export filters that take a finished section document accept a report or page document
 * instead. Each overload renders the input with RdfRenderingExtension into an in-memory RDF
 * stream, loads that stream into a SectionDocument, attaches a font resolver when a non-default
 * font source is found, and passes the document and page range to the filter. The render settings
 * come from GetRdfRenderSettings, which reads them from the filter by reflection. The steps must
 * run in this order, and the SectionDocument is disposed only after the filter has finished
 * writing.
 */
using System;
using System.ComponentModel;
using System.Collections.Specialized;
using System.IO;
using GrapeCity.ActiveReports.Document;
using GrapeCity.ActiveReports.Extensibility.Rendering.Components;
using GrapeCity.ActiveReports.Rendering.IO;
using GrapeCity.ActiveReports.Drawing;
using GrapeCity.ActiveReports.Drawing.Core;
using GrapeCity.ActiveReports.Configuration;
using GrapeCity.ActiveReports.Export.Rdf.Internal;
using GrapeCity.ActiveReports.Export.Html;

namespace GrapeCity.ActiveReports.Export.Rdf
{
	/// <summary>
	/// Extension class for compatibility with AR 11.1 filter API.
	/// </summary>
	[Obsolete("This class is obsolete and can be removed in future.")]
	public static class DocumentExportExtension
	{
		/// <summary>
		/// Exports report to a stream.
		/// </summary>
		/// <param name="filter">Export filter.</param>
		/// <param name="report">Report.</param>
		/// <param name="stream">Stream to export to.</param>
		/// <param name="pageRange">Page range.</param>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Obsolete("This method is obsolete and can be removed in future.")]
		public static void Export(this IDocumentExport filter, IReport report, Stream stream, string pageRange = null)
		{
			// The using declaration keeps the document alive until the end of the method, after
			// filter.Export has consumed it.
			using var sdoc = new SectionDocument();
			// Render writes into this provider's primary stream, creating one when the provider
			// has none yet.
			var provider = new MemoryStreamProvider();
			// The filter's Pagination value and whether it is an Excel filter travel to the
			// renderer as string settings.
			new RdfRenderingExtension().Render(report, provider, GetRdfRenderSettings(filter));
			// The primary stream holds the RDF bytes that Render just saved; it is closed as soon
			// as Load has read them.
			using (var src = provider.GetPrimaryStream().OpenStream())
			{
				sdoc.Load(src);
			}

			// Only a custom fonts factory gets an adapter; when the service is absent or is the
			// stock FontsFactory, the document keeps its own font lookup. This is the same test
			// RdfRenderingExtension.Render applies, so rendering and export resolve fonts alike.
			if (report.GetService(typeof(IFontsFactory)) is IFontsFactory fontsFactory && !(fontsFactory is FontsFactory))
			{
				sdoc.FontResolver = new FontResolverAdapter(fontsFactory);
			}
			// A null page range is passed on as an empty string.
			filter.Export(sdoc, stream, pageRange ?? string.Empty);
		}

		/// <summary>
		/// Exports report to a file.
		/// </summary>
		/// <param name="filter">Export filter.</param>
		/// <param name="report">Report.</param>
		/// <param name="fileName">File to export to.</param>
		/// <param name="pageRange">Page range.</param>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Obsolete("This method is obsolete and can be removed in future.")]
		public static void Export(this IDocumentExport filter, IReport report, string fileName, string pageRange = null)
		{
			// Same pipeline as the stream overload; only the export target is a file name.
			using var sdoc = new SectionDocument();
			var provider = new MemoryStreamProvider();
			new RdfRenderingExtension().Render(report, provider, GetRdfRenderSettings(filter));
			using (var src = provider.GetPrimaryStream().OpenStream())
			{
				sdoc.Load(src);
			}

			if (report.GetService(typeof(IFontsFactory)) is IFontsFactory fontsFactory && !(fontsFactory is FontsFactory))
			{
				sdoc.FontResolver = new FontResolverAdapter(fontsFactory);
			}
			filter.Export(sdoc, fileName, pageRange ?? string.Empty);
		}

		/// <summary>
		/// Exports page report document to a stream.
		/// </summary>
		/// <param name="filter">Export filter.</param>
		/// <param name="document">Page report document.</param>
		/// <param name="stream">Stream to export to.</param>
		/// <param name="pageRange">Page range.</param>
		[Obsolete("This method is obsolete and can be removed in future.")]
		public static void Export(this IDocumentExport filter, PageDocument document, Stream stream, string pageRange = null)
		{
			using var sdoc = new SectionDocument();
			var provider = new MemoryStreamProvider();
			// A PageDocument drives the rendering itself, handing the RDF extension the same
			// provider and settings.
			document.Render(new RdfRenderingExtension(), provider, GetRdfRenderSettings(filter));
			using (var src = provider.GetPrimaryStream().OpenStream())
			{
				sdoc.Load(src);
			}

			// Font resolution is chosen in this order: the page report's own FontResolver, then a
			// factory built from a non-default configuration, then nothing, which leaves the
			// document's default.
			if (document.PageReport.FontResolver != null)
			{
				sdoc.FontResolver = document.PageReport.FontResolver;
			}
			else if (document.PageReport.ConfigurationProvider != null && !(document.PageReport.ConfigurationProvider is DefaultConfigurationProvider))
			{
				// This is reached only when no resolver is set and the configuration provider is a
				// custom one, so the stock DefaultConfigurationProvider never changes font lookup.
				var settings = new GrapeCity.ActiveReports.Configuration.ReportingConfiguration(document.PageReport.ConfigurationProvider);
				if (settings.FontFactory != null)
				{
					// If the configured factory yields null, no resolver is attached and the
					// document's default lookup stays in effect.
					var fontsFactory = GlobalFonts.CreateConfigFactory(settings.FontFactory);
					if (fontsFactory != null)
						sdoc.FontResolver = new FontResolverAdapter(fontsFactory);
				}
			}
			filter.Export(sdoc, stream, pageRange ?? string.Empty);
		}

		/// <summary>
		/// Exports page report document to a file.
		/// </summary>
		/// <param name="filter">Export filter.</param>
		/// <param name="document">Page report document.</param>
		/// <param name="fileName">File to export to.</param>
		/// <param name="pageRange">Page range.</param>
		[Obsolete("This method is obsolete and can be removed in future.")]
		public static void Export(this IDocumentExport filter, PageDocument document, string fileName, string pageRange = null)
		{
			using var sdoc = new SectionDocument();
			var provider = new MemoryStreamProvider();
			// The file target uses the same render, load and font-resolver steps as the stream
			// overload.
			document.Render(new RdfRenderingExtension(), provider, GetRdfRenderSettings(filter));
			using (var src = provider.GetPrimaryStream().OpenStream())
			{
				sdoc.Load(src);
			}

			if (document.PageReport.FontResolver != null)
			{
				sdoc.FontResolver = document.PageReport.FontResolver;
			}
			else if (document.PageReport.ConfigurationProvider != null && !(document.PageReport.ConfigurationProvider is DefaultConfigurationProvider))
			{
				var settings = new GrapeCity.ActiveReports.Configuration.ReportingConfiguration(document.PageReport.ConfigurationProvider);
				if (settings.FontFactory != null)
				{
					var fontsFactory = GlobalFonts.CreateConfigFactory(settings.FontFactory);
					if (fontsFactory != null)
						sdoc.FontResolver = new FontResolverAdapter(fontsFactory);
				}
			}
			filter.Export(sdoc, fileName, pageRange ?? string.Empty);
		}

		/// <summary>
		/// Exports page report document to a HTML stream.
		/// </summary>
		/// <param name="filter">Export filter.</param>
		/// <param name="document">Page report document.</param>
		/// <param name="stream">Stream to export to.</param>
		/// <param name="pageRange">Page range.</param>
		[Obsolete("This method is obsolete and can be removed in future.")]
		public static void Export(this IDocumentExport filter, PageDocument document, IOutputHtml stream, string pageRange = null)
		{
			using var sdoc = new SectionDocument();
			var provider = new MemoryStreamProvider();
			// The HTML-output overload differs from the others only in the IOutputHtml target
			// given to the filter.
			document.Render(new RdfRenderingExtension(), provider, GetRdfRenderSettings(filter));
			using (var src = provider.GetPrimaryStream().OpenStream())
			{
				sdoc.Load(src);
			}

			if (document.PageReport.FontResolver != null)
			{
				sdoc.FontResolver = document.PageReport.FontResolver;
			}
			else if (document.PageReport.ConfigurationProvider != null && !(document.PageReport.ConfigurationProvider is DefaultConfigurationProvider))
			{
				var settings = new GrapeCity.ActiveReports.Configuration.ReportingConfiguration(document.PageReport.ConfigurationProvider);
				if (settings.FontFactory != null)
				{
					var fontsFactory = GlobalFonts.CreateConfigFactory(settings.FontFactory);
					if (fontsFactory != null)
						sdoc.FontResolver = new FontResolverAdapter(fontsFactory);
				}
			}
			// As in the other overloads, a null page range becomes an empty string.
			filter.Export(sdoc, stream, pageRange ?? string.Empty);
		}

		/// <summary>
		/// Both values are bool.ToString results ("True"/"False"), which
		/// Settings.DeserializeSettings compares case-insensitively with "true". ExcelBorders is
		/// "True" only when the filter's runtime type name is exactly XlsExport. A filter with no
		/// Pagination property yields "False".
		/// </summary>
		private static NameValueCollection GetRdfRenderSettings(IDocumentExport filter)
		{
			return new NameValueCollection
			{
				["Pagination"] = GetPropertyValue<IDocumentExport, bool>(filter, "Pagination").ToString(),
				["ExcelBorders"] = (filter.GetType().Name == "XlsExport").ToString()
			};
		}

		/// <summary>
		/// Looks up a public property by name on the runtime type of component. It returns
		/// default(TProperty) when component is null or the property does not exist; otherwise the
		/// value is cast straight to TProperty.
		/// </summary>
		private static TProperty GetPropertyValue<TSource, TProperty>(object component, string name)
		{
			if (component == null)
			{
				return default(TProperty);
			}

			var property = component.GetType().GetProperty(name);
			if (property != null)
			{
				return (TProperty)property.GetValue(component);
			}

			return default(TProperty);
		}
	}
}
