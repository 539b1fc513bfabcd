using System;
using GrapeCity.ActiveReports.Internal;

namespace GrapeCity.ActiveReports.Printing
{
	/// <summary>
	/// The printer a document is printed on: the machine's default printer, with the Windows printer when there is one.
	/// </summary>
	public class Printer
	{
		public Printer(IWinPrinter winPrinter)
		{
			WinPrinter = winPrinter;
		}

		/// <summary>
		/// Gets the Windows printer, or null.
		/// </summary>
		public IWinPrinter WinPrinter { get; }

		/// <summary>
		/// Gets the page settings of the default printer, or null when the machine has no printing.
		/// </summary>
		public System.Drawing.Printing.PageSettings DefaultPageSettings
		{
			get
			{
				try
				{
					return new System.Drawing.Printing.PrinterSettings().DefaultPageSettings;
				}
				catch (Exception)
				{
					return null;
				}
			}
		}
	}
}
