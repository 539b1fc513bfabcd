/*
 * Loads a companion assembly once and creates its PDF export type through reflection, returning
 * null whenever the assembly, the type or the instance is unavailable.
 */
using System;
using System.Reflection;
using GrapeCity.ActiveReports.Export.Pdf.Section.Internal;

namespace GrapeCity.ActiveReports.Export.Pdf.Internal
{
	internal abstract class PdfExportServiceLocator
	{
		protected static readonly Assembly WinPdfAssembly;

		static PdfExportServiceLocator()
		{
			// A failed load leaves WinPdfAssembly null, which GetGdiExportService treats as no
			// service.
			try
			{
				WinPdfAssembly = Assembly.Load("VELROVEX.ActiveReports.Export.Pdf.Win, Version=19.0.1.0, Culture=neutral, PublicKeyToken=cc4967777c49a3ff");
			}
			catch
			{
				// ignored
			}
		}
		
        internal static IGdiPdfExportService GetGdiExportService()
        {
	        try
	        {
		        if (null == WinPdfAssembly)
			        return null;

		        // The lookup ignores case and returns null instead of throwing.
		        Type service = WinPdfAssembly.GetType("GrapeCity.ActiveReports.Export.Pdf.Win.PdfExport", false, true);
		        if (null == service)
			        return null;

		        // A failed cast or constructor exception is caught below and turned into null.
		        return (IGdiPdfExportService) Activator.CreateInstance(service);
	        }
	        catch
	        {
		        return null;
	        }
        }
	}
}
