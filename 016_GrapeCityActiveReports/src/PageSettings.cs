namespace GrapeCity.ActiveReports
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Globalization;
	using System.Xml;

	using GrapeCity.ActiveReports.Document.Section;
	using GrapeCity.ActiveReports.Internal;
	using SystemDrawing = System.Drawing;

	/// <summary>
	/// Represents page settings for the identified System.Drawing.Printing.PrintDocument.
	/// </summary>
	#region Help
	/// <include file="PageSettings.main.xml" path="doc/class[@name='PageSettings']/*" />
	#endregion
	public class PageSettings : IDisposable
	{
		/// <summary>
		/// Letter dimensions in inches, used as the starting size and as the fallback when the
		/// printer gives none.
		/// </summary>
		private const float PaperLetterWidthIn = 8.5f;
		private const float PaperLetterHeightIn = 11.0f;

		#region fields
		private Margins m_margins;
		private float m_gutter = 0;
		private short m_gutterDirection = 0;
		private bool m_bMirrorMargins = false;
		private bool m_bDefaultPaperSize = true;
		private bool m_bDefaultPaperSource = true;
		private Printing.PaperSourceKind m_paperSource = Printing.PaperSourceKind.AutomaticFeed;
		private string m_paperSourceName = null;
		private Printing.PaperKind m_paperSize = Printing.PaperKind.Letter;
		private string _paperName = string.Empty;
		private float m_paperWidth = PaperLetterWidthIn;
		private float m_paperHeight = PaperLetterHeightIn;
		private PageOrientation m_orientation = PageOrientation.Default;
		private Printing.Duplex m_duplex = Printing.Duplex.Default;
		private PrinterCollate m_collate = PrinterCollate.Default;

		private static readonly object _mutex = new object();
		private static IList<PaperSizeInfo> _knownPaperSizes;

		/// <summary>
		/// One row of the known paper table; Name is always null as built here.
		/// </summary>
		private struct PaperSizeInfo
		{
			public readonly Printing.PaperKind PaperKind;
			public readonly string Name;
			public readonly SystemDrawing.Size PaperSize;
			public readonly bool IsMetric;

			public PaperSizeInfo(Printing.PaperKind paperKind, SystemDrawing.Size paperSize, bool metric)
			{
				PaperKind = paperKind;
				PaperSize = paperSize;
				IsMetric = metric;
				Name = null; 
			}
		}

		#endregion

		/// <summary>
		/// Specifies whether the printer collates the pages of multiple copies.
		/// </summary>
		public enum PrinterCollate
		{
			Default = 0,
			Collate = 1,
			DontCollate = 2,
		}

		/// <summary>
		/// Initializes a new instance of the PageSettings class with default property values.
		/// </summary>
		#region Help
		/// <include file="PageSettings.main.xml" path="doc/constructor[@name='PageSettings.ctor()']/*" />
		#endregion	
		public PageSettings()
		{
			Reset();
		}

		/// <summary>
		/// Restores every setting to its default without raising Changed, then creates fresh
		/// margins from the resource defaults.
		/// </summary>
		internal void Reset()
		{
			m_gutterDirection = 0;

			// Defaults come from resource strings parsed with the invariant culture, so a decimal
			// point parses the same under any locale.
			m_gutter = float.Parse(Resources.PageSettings_DefaultGutter, CultureInfo.InvariantCulture);
			m_bMirrorMargins = bool.Parse(Resources.PageSettings_DefaultMirrorMargins);

			m_bDefaultPaperSize = true;
			m_bDefaultPaperSource = true;

			m_orientation = PageOrientation.Default;
			m_collate = PrinterCollate.Default;

			m_paperSource = Printing.PaperSourceKind.AutomaticFeed;
			m_paperSourceName = null;

			m_paperSize = Printing.PaperKind.Letter;
			_paperName = string.Empty;
			
			m_paperWidth = PaperLetterWidthIn;
			m_paperHeight = PaperLetterHeightIn;

			m_collate = PrinterCollate.Default;
			m_duplex = Printing.Duplex.Default;

			// Reset can run again on a live instance, so the handler is detached from the old
			// margins before they are replaced.
			if (m_margins != null)
			{
				m_margins.Changed -= MarginsChanged;
			}

			m_margins = new Margins(
				float.Parse(Resources.PageSettings_DefaultLeftMargin, CultureInfo.InvariantCulture),
				float.Parse(Resources.PageSettings_DefaultTopMargin, CultureInfo.InvariantCulture),
				float.Parse(Resources.PageSettings_DefaultRightMargin, CultureInfo.InvariantCulture),
				float.Parse(Resources.PageSettings_DefaultBottomMargin, CultureInfo.InvariantCulture));

			// Edits made inside the margins object surface as Changed on this page setup through
			// this subscription.
			m_margins.Changed += MarginsChanged;	
		}

		#region Properties
		/// <summary>
		/// Gets or sets the Margins for the identified System.Drawing.Printing.PrintDocument.
		/// </summary>
		/// <returns>
		/// The Margins that represent the page margins. The default is 1.00 inch margins on all four sides.
		/// </returns>
		#region Help
		/// <include file="PageSettings.main.xml" path="doc/property[@name='PageSettings.Margins']/*" />
		#endregion
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[DefaultValue(null)]
		public Margins Margins
		{			
			get
			{
				return m_margins;
			}
			set
			{
				// Null is refused because the rest of the class reads and subscribes to the
				// margins without null checks.
				if (value == null)
				{
					throw new ArgumentNullException("value");
				}

				// A different instance with the same four values is ignored, so the old instance
				// and its subscription stay in place.
				if (m_margins != value )
				{
					if (m_margins.Left != value.Left
						|| m_margins.Top != value.Top
						|| m_margins.Right != value.Right
						|| m_margins.Bottom != value.Bottom)
					{
						// Unsubscribe from the old margins before replacing them, otherwise edits
						// to the discarded object would still raise Changed here.
						m_margins.Changed -= MarginsChanged;
						m_margins = value;
						m_margins.Changed += MarginsChanged;
						RaiseChanged();
					}
				}
			}
		}  

		private void MarginsChanged(object sender, System.EventArgs e)
		{
			RaiseChanged();
		}
		
		/// <summary>
		/// 	<para>Gets or sets the gutter. Gutter is the amount of space added to the left margin or the top margin for printing
		///  purposes</para>
		/// </summary>
		#region Help
		/// <include file="PageSettings.main.xml" path="doc/property[@name='PageSettings.Gutter']/*" />
		#endregion
		[Description("Sets/returns gutter margin")]
		[DefaultValue(0.0f)]
		public float Gutter
		{
			get
			{
				return m_gutter;
			}
			set
			{
				// A negative gutter is refused; zero means no gutter and is the value left out
				// when saving.
				if (value < 0)
				{
					throw new System.ArgumentException(Resources.PageSettingsException1);
				}
				UpdateValue(ref m_gutter, value);
			}
		}

		
		/// <summary>
		/// Raises Changed only when the value really changes, so setting a property to its current
		/// value stays silent.
		/// </summary>
		private void UpdateValue<T>(ref T t, T newValue) where T : struct, IComparable
		{
			if (t.CompareTo(newValue) != 0)
			{
				t = newValue;
				RaiseChanged();
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether the page has two margins (left and right) that should be treated as mirrors.
		/// </summary>
		/// <returns>
		/// true if the page has two margins (left and right) that should be treated as mirrors; otherwise, false. The default is false.
		/// </returns>
		#region Help
		/// <include file="PageSettings.main.xml" path="doc/property[@name='PageSettings.MirrorMargins']/*" />
		#endregion
		[DefaultValue(false)]
		public bool MirrorMargins
		{
			get
			{
				return m_bMirrorMargins;
			}
			set
			{

				UpdateValue(ref m_bMirrorMargins, value);
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether to use the printer's default paper source.
		/// </summary>
		/// <returns>
		/// true to use the printer's default paper source; otherwise, false. The default is true.
		/// </returns>
		#region Help
		/// <include file="PageSettings.main.xml" path="doc/property[@name='PageSettings.DefaultPaperSource']/*" />
		#endregion
		[DefaultValue(true)]
		public bool DefaultPaperSource
		{
			get
			{
				return m_bDefaultPaperSource;
			}
			set
			{
				UpdateValue(ref m_bDefaultPaperSource, value);	
			}
		}
		
		/// <summary>
		/// Gets or sets the paper source for printing.
		/// </summary>
		/// <returns>
		/// One of the paper source kinds. The default is AutomaticFeed.
		/// </returns>
		#region Help
		/// <include file="PageSettings.main.xml" path="doc/property[@name='PageSettings.PaperSource']/*" />
		#endregion 
		[DefaultValue(Printing.PaperSourceKind.AutomaticFeed)]
		public Printing.PaperSourceKind PaperSource
		{
			get
			{
				return m_paperSource;
			}
			set
			{
				UpdateValue(ref m_paperSource, value);	
			}
		}

		/// <summary>
		/// Gets or sets the name of the custom paper source to print from.
		/// </summary>
		/// <returns>
		/// The name of the custom paper source or an empty string if no additional information is available.
		/// </returns>
		#region Help
		/// <include file="PageSettings.main.xml" path="doc/property[@name='PageSettings.PaperSourceName']/*" />
		#endregion 
		[DefaultValue(null)]
		public string PaperSourceName
		{
			get
			{
				return m_paperSourceName;
			}
			set
			{
				// Ordinal string comparison, so a change in case alone still counts as a change
				// and raises Changed.
				if (m_paperSourceName != value )
				{
					m_paperSourceName = value;
					RaiseChanged();
				}
			}
		}
		
		
		/// <summary>
		/// Gets or sets a value indicating whether to use the printer's default paper size.
		/// </summary>
		/// <returns>
		/// true if to use the printer's default paper size; otherwise, false. The default is true.
		/// </returns>
		#region Help
		/// <include file="PageSettings.main.xml" path="doc/property[@name='PageSettings.DefaultPaperSize']/*" />
		#endregion
		[DefaultValue(true)]
		public bool DefaultPaperSize
		{
			get
			{
				return m_bDefaultPaperSize;
			}
			set
			{
				UpdateValue(ref m_bDefaultPaperSize, value);
			}	
		}

		/// <summary>
		/// Provides list of paper sizes known to us.
		/// </summary>
		private static IList<PaperSizeInfo> KnownPaperSizes
		{
			get
			{
				// Double-checked lazy creation: the table is built once under the lock and shared
				// by all instances.
				if (_knownPaperSizes == null)
				{
					lock (_mutex)
					{
						// Another thread may have built the table while this one waited for the
						// lock.
						if (_knownPaperSizes != null) return _knownPaperSizes;
						// Sizes are in millimetres when the last argument is true and in
						// thousandths of an inch when it is false.
						_knownPaperSizes = new List<PaperSizeInfo>
						{
							new PaperSizeInfo(Printing.PaperKind.A2, new SystemDrawing.Size(420, 594), true),
							new PaperSizeInfo(Printing.PaperKind.A3, new SystemDrawing.Size(297, 420), true),
							new PaperSizeInfo(Printing.PaperKind.A3Extra, new SystemDrawing.Size(322, 445), true),
							new PaperSizeInfo(Printing.PaperKind.A3ExtraTransverse, new SystemDrawing.Size(322, 445), true),
							new PaperSizeInfo(Printing.PaperKind.A3Rotated, new SystemDrawing.Size(420, 297), true),
							new PaperSizeInfo(Printing.PaperKind.A3Transverse, new SystemDrawing.Size(297, 420), true),
							new PaperSizeInfo(Printing.PaperKind.A4, new SystemDrawing.Size(210, 297), true),
							new PaperSizeInfo(Printing.PaperKind.A4Extra, new SystemDrawing.Size(236, 322), true),
							new PaperSizeInfo(Printing.PaperKind.A4Plus, new SystemDrawing.Size(210, 330), true),
							new PaperSizeInfo(Printing.PaperKind.A4Rotated, new SystemDrawing.Size(297, 210), true),
							new PaperSizeInfo(Printing.PaperKind.A4Small, new SystemDrawing.Size(210, 297), true),
							new PaperSizeInfo(Printing.PaperKind.A4Transverse, new SystemDrawing.Size(210, 297), true),
							new PaperSizeInfo(Printing.PaperKind.A5, new SystemDrawing.Size(148, 210), true),
							new PaperSizeInfo(Printing.PaperKind.A5Extra, new SystemDrawing.Size(174, 235), true),
							new PaperSizeInfo(Printing.PaperKind.A5Rotated, new SystemDrawing.Size(210, 148), true),
							new PaperSizeInfo(Printing.PaperKind.A5Transverse, new SystemDrawing.Size(148, 210), true),
							new PaperSizeInfo(Printing.PaperKind.A6, new SystemDrawing.Size(105, 148), true),
							new PaperSizeInfo(Printing.PaperKind.A6Rotated, new SystemDrawing.Size(148, 105), true),
							new PaperSizeInfo(Printing.PaperKind.APlus, new SystemDrawing.Size(227, 356), true),
							new PaperSizeInfo(Printing.PaperKind.B4, new SystemDrawing.Size(250, 353), true),
							new PaperSizeInfo(Printing.PaperKind.B4Envelope, new SystemDrawing.Size(250, 353), true),
							new PaperSizeInfo(Printing.PaperKind.B4JisRotated, new SystemDrawing.Size(364, 257), true),
							new PaperSizeInfo(Printing.PaperKind.B5, new SystemDrawing.Size(176, 250), true),
							new PaperSizeInfo(Printing.PaperKind.B5Envelope, new SystemDrawing.Size(176, 250), true),
							new PaperSizeInfo(Printing.PaperKind.B5Extra, new SystemDrawing.Size(201, 276), true),
							new PaperSizeInfo(Printing.PaperKind.B5JisRotated, new SystemDrawing.Size(257, 182), true),
							new PaperSizeInfo(Printing.PaperKind.B5Transverse, new SystemDrawing.Size(182, 257), true),
							new PaperSizeInfo(Printing.PaperKind.B6Envelope, new SystemDrawing.Size(176, 125), true),
							new PaperSizeInfo(Printing.PaperKind.B6Jis, new SystemDrawing.Size(128, 182), true),
							new PaperSizeInfo(Printing.PaperKind.B6JisRotated, new SystemDrawing.Size(182, 128), true),
							new PaperSizeInfo(Printing.PaperKind.BPlus, new SystemDrawing.Size(305, 487), true),
							new PaperSizeInfo(Printing.PaperKind.C3Envelope, new SystemDrawing.Size(324, 458), true),
							new PaperSizeInfo(Printing.PaperKind.C4Envelope, new SystemDrawing.Size(229, 324), true),
							new PaperSizeInfo(Printing.PaperKind.C5Envelope, new SystemDrawing.Size(162, 229), true),
							new PaperSizeInfo(Printing.PaperKind.C65Envelope, new SystemDrawing.Size(114, 229), true),
							new PaperSizeInfo(Printing.PaperKind.C6Envelope, new SystemDrawing.Size(114, 162), true),
							new PaperSizeInfo(Printing.PaperKind.CSheet, new SystemDrawing.Size(17000, 22000), false),
							new PaperSizeInfo(Printing.PaperKind.DLEnvelope, new SystemDrawing.Size(110, 220), true),
							new PaperSizeInfo(Printing.PaperKind.DSheet, new SystemDrawing.Size(22000, 34000), false),
							new PaperSizeInfo(Printing.PaperKind.ESheet, new SystemDrawing.Size(34000, 44000), false),
							new PaperSizeInfo(Printing.PaperKind.Executive, new SystemDrawing.Size(7250, 10500), false),
							new PaperSizeInfo(Printing.PaperKind.Folio, new SystemDrawing.Size(8500, 13000), false),
							new PaperSizeInfo(Printing.PaperKind.GermanLegalFanfold, new SystemDrawing.Size(8500, 13000), false),
							new PaperSizeInfo(Printing.PaperKind.GermanStandardFanfold, new SystemDrawing.Size(8500, 12000), false),
							new PaperSizeInfo(Printing.PaperKind.InviteEnvelope, new SystemDrawing.Size(220, 220), true),
							new PaperSizeInfo(Printing.PaperKind.IsoB4, new SystemDrawing.Size(250, 353), true),
							new PaperSizeInfo(Printing.PaperKind.ItalyEnvelope, new SystemDrawing.Size(110, 230), true),
							new PaperSizeInfo(Printing.PaperKind.JapaneseDoublePostcard, new SystemDrawing.Size(200, 148), true),
							new PaperSizeInfo(Printing.PaperKind.JapaneseDoublePostcardRotated, new SystemDrawing.Size(148, 200), true),
							new PaperSizeInfo(Printing.PaperKind.JapaneseEnvelopeChouNumber3, new SystemDrawing.Size(000, 000), true),
							new PaperSizeInfo(Printing.PaperKind.JapaneseEnvelopeChouNumber3Rotated, new SystemDrawing.Size(000, 000), true),
							new PaperSizeInfo(Printing.PaperKind.JapaneseEnvelopeChouNumber4, new SystemDrawing.Size(000, 000), true),
							new PaperSizeInfo(Printing.PaperKind.JapaneseEnvelopeChouNumber4Rotated, new SystemDrawing.Size(000, 000), true),
							new PaperSizeInfo(Printing.PaperKind.JapaneseEnvelopeKakuNumber2, new SystemDrawing.Size(000, 000), true),
							new PaperSizeInfo(Printing.PaperKind.JapaneseEnvelopeKakuNumber2Rotated, new SystemDrawing.Size(000, 000), true),
							new PaperSizeInfo(Printing.PaperKind.JapaneseEnvelopeKakuNumber3, new SystemDrawing.Size(000, 000), true),
							new PaperSizeInfo(Printing.PaperKind.JapaneseEnvelopeKakuNumber3Rotated, new SystemDrawing.Size(000, 000), true),							
							new PaperSizeInfo(Printing.PaperKind.JapaneseEnvelopeYouNumber4, new SystemDrawing.Size(000, 000), true),
							new PaperSizeInfo(Printing.PaperKind.JapaneseEnvelopeYouNumber4Rotated, new SystemDrawing.Size(000, 000), true),
							new PaperSizeInfo(Printing.PaperKind.JapanesePostcard, new SystemDrawing.Size(100, 148), true),
							new PaperSizeInfo(Printing.PaperKind.JapanesePostcardRotated, new SystemDrawing.Size(148, 100), true),
							new PaperSizeInfo(Printing.PaperKind.Ledger, new SystemDrawing.Size(17000, 11000), false),
							new PaperSizeInfo(Printing.PaperKind.Legal, new SystemDrawing.Size(8500, 14000), false),
							new PaperSizeInfo(Printing.PaperKind.LegalExtra, new SystemDrawing.Size(9275, 15000), false),
							new PaperSizeInfo(Printing.PaperKind.Letter, new SystemDrawing.Size(8500, 11000), false),
							new PaperSizeInfo(Printing.PaperKind.LetterExtra, new SystemDrawing.Size(9275, 12000), false),
							new PaperSizeInfo(Printing.PaperKind.LetterExtraTransverse, new SystemDrawing.Size(9275, 12000), false),
							new PaperSizeInfo(Printing.PaperKind.LetterPlus, new SystemDrawing.Size(8500, 12690), false),
							new PaperSizeInfo(Printing.PaperKind.LetterRotated, new SystemDrawing.Size(11000, 8500), false),
							new PaperSizeInfo(Printing.PaperKind.LetterSmall, new SystemDrawing.Size(8500, 11000), false),
							new PaperSizeInfo(Printing.PaperKind.LetterTransverse, new SystemDrawing.Size(8275, 11000), false),
							new PaperSizeInfo(Printing.PaperKind.MonarchEnvelope, new SystemDrawing.Size(3875, 7500), false),
							new PaperSizeInfo(Printing.PaperKind.Note, new SystemDrawing.Size(8500, 11000), false),
							new PaperSizeInfo(Printing.PaperKind.Number10Envelope, new SystemDrawing.Size(4125, 9500), false),
							new PaperSizeInfo(Printing.PaperKind.Number11Envelope, new SystemDrawing.Size(4500, 10375), false),
							new PaperSizeInfo(Printing.PaperKind.Number12Envelope, new SystemDrawing.Size(4750, 11000), false),
							new PaperSizeInfo(Printing.PaperKind.Number14Envelope, new SystemDrawing.Size(5000, 11500), false),
							new PaperSizeInfo(Printing.PaperKind.Number9Envelope, new SystemDrawing.Size(3875, 8875), false),
							new PaperSizeInfo(Printing.PaperKind.PersonalEnvelope, new SystemDrawing.Size(3625, 6500), false),
							new PaperSizeInfo(Printing.PaperKind.Prc16K, new SystemDrawing.Size(146, 215), true),
							new PaperSizeInfo(Printing.PaperKind.Prc16KRotated, new SystemDrawing.Size(146, 215), true),
							new PaperSizeInfo(Printing.PaperKind.Prc32K, new SystemDrawing.Size(97, 151), true),
							new PaperSizeInfo(Printing.PaperKind.Prc32KBig, new SystemDrawing.Size(97, 151), true),
							new PaperSizeInfo(Printing.PaperKind.Prc32KBigRotated, new SystemDrawing.Size(151, 97), true),
							new PaperSizeInfo(Printing.PaperKind.Prc32KRotated, new SystemDrawing.Size(151, 97), true),
							new PaperSizeInfo(Printing.PaperKind.PrcEnvelopeNumber1, new SystemDrawing.Size(102, 165), true),
							new PaperSizeInfo(Printing.PaperKind.PrcEnvelopeNumber10, new SystemDrawing.Size(324, 458), true),
							new PaperSizeInfo(Printing.PaperKind.PrcEnvelopeNumber10Rotated, new SystemDrawing.Size(458, 324), true),
							new PaperSizeInfo(Printing.PaperKind.PrcEnvelopeNumber1Rotated, new SystemDrawing.Size(165, 102), true),
							new PaperSizeInfo(Printing.PaperKind.PrcEnvelopeNumber2, new SystemDrawing.Size(102, 176), true),
							new PaperSizeInfo(Printing.PaperKind.PrcEnvelopeNumber2Rotated, new SystemDrawing.Size(176, 102), true),
							new PaperSizeInfo(Printing.PaperKind.PrcEnvelopeNumber3, new SystemDrawing.Size(125, 176), true),
							new PaperSizeInfo(Printing.PaperKind.PrcEnvelopeNumber3Rotated, new SystemDrawing.Size(176, 125), true),
							new PaperSizeInfo(Printing.PaperKind.PrcEnvelopeNumber4, new SystemDrawing.Size(110, 208), true),
							new PaperSizeInfo(Printing.PaperKind.PrcEnvelopeNumber4Rotated, new SystemDrawing.Size(208, 110), true),
							new PaperSizeInfo(Printing.PaperKind.PrcEnvelopeNumber5, new SystemDrawing.Size(110, 220), true),
							new PaperSizeInfo(Printing.PaperKind.PrcEnvelopeNumber5Rotated, new SystemDrawing.Size(220, 110), true),
							new PaperSizeInfo(Printing.PaperKind.PrcEnvelopeNumber6, new SystemDrawing.Size(120, 230), true),
							new PaperSizeInfo(Printing.PaperKind.PrcEnvelopeNumber6Rotated, new SystemDrawing.Size(230, 120), true),
							new PaperSizeInfo(Printing.PaperKind.PrcEnvelopeNumber7, new SystemDrawing.Size(160, 230), true),
							new PaperSizeInfo(Printing.PaperKind.PrcEnvelopeNumber7Rotated, new SystemDrawing.Size(230, 160), true),
							new PaperSizeInfo(Printing.PaperKind.PrcEnvelopeNumber8, new SystemDrawing.Size(120, 309), true),
							new PaperSizeInfo(Printing.PaperKind.PrcEnvelopeNumber8Rotated, new SystemDrawing.Size(309, 120), true),
							new PaperSizeInfo(Printing.PaperKind.PrcEnvelopeNumber9, new SystemDrawing.Size(229, 324), true),
							new PaperSizeInfo(Printing.PaperKind.PrcEnvelopeNumber9Rotated, new SystemDrawing.Size(324, 229), true),
							new PaperSizeInfo(Printing.PaperKind.Quarto, new SystemDrawing.Size(215, 275), true),
							new PaperSizeInfo(Printing.PaperKind.Standard10x11, new SystemDrawing.Size(10000, 11000), false),
							new PaperSizeInfo(Printing.PaperKind.Standard10x14, new SystemDrawing.Size(10000, 14000), false),
							new PaperSizeInfo(Printing.PaperKind.Standard11x17, new SystemDrawing.Size(11000, 17000), false),
							new PaperSizeInfo(Printing.PaperKind.Standard12x11, new SystemDrawing.Size(12000, 11000), false),
							new PaperSizeInfo(Printing.PaperKind.Standard15x11, new SystemDrawing.Size(15000, 11000), false),
							new PaperSizeInfo(Printing.PaperKind.Standard9x11, new SystemDrawing.Size(9000, 11000), false),
							new PaperSizeInfo(Printing.PaperKind.Statement, new SystemDrawing.Size(5500, 8500), false),
							new PaperSizeInfo(Printing.PaperKind.Tabloid, new SystemDrawing.Size(11000, 17000), false),
							new PaperSizeInfo(Printing.PaperKind.TabloidExtra, new SystemDrawing.Size(11690, 18000), false),
							new PaperSizeInfo(Printing.PaperKind.USStandardFanfold, new SystemDrawing.Size(14875, 11000), false),
						};
					}
				}

				return _knownPaperSizes;
			}
		}

		/// <summary>
		/// Calculates known size for a standard paper kind.
		/// </summary>
		/// <param name="paperKind">paper kind</param>
		/// <returns>Known size. If paperKind is not known, returns 0 values for width and height.</returns>
		public static SystemDrawing.SizeF CalcKnownPaperSize(Printing.PaperKind paperKind)
		{
			foreach (var sizeInfo in KnownPaperSizes)
			{
				if (sizeInfo.PaperKind == paperKind)
				{
					if (sizeInfo.IsMetric)
					{
						// Metric entries are stored in whole millimetres, so dividing by 25.4
						// gives inches; A4 at 210 x 297 mm becomes about 8.27 x 11.69 inches.
						return new SystemDrawing.SizeF(sizeInfo.PaperSize.Width / 25.4f, sizeInfo.PaperSize.Height / 25.4f);
					}
					// Imperial entries are stored in thousandths of an inch, so Letter at 8500 x
					// 11000 becomes 8.5 x 11 inches.
					return new SystemDrawing.SizeF(sizeInfo.PaperSize.Width / 1000.0f, sizeInfo.PaperSize.Height / 1000.0f);
				}	
			}

			// A kind not in the table yields 0 x 0 rather than throwing, so callers get zero width
			// and height for unknown kinds.
			return new SystemDrawing.SizeF(0,0);
		}

		/// <summary>
		/// Gets or sets the paper size for pages printed by the identified System.Drawing.Printing.PrintDocument.
		/// </summary>
		/// <returns>
		/// One of the PaperKind values. The default is Letter.
		/// </returns>
		#region Help
		/// <include file="PageSettings.main.xml" path="doc/property[@name='PageSettings.PaperKind']/*" />
		/// <exception cref="System.ComponentModel.InvalidEnumArgumentException">The value assigned is not one of the System.Drawing.Printing.PaperKind values.</exception>
		#endregion 
		[DefaultValue(Printing.PaperKind.Letter)]
		public Printing.PaperKind PaperKind
		{
			get
			{
				return m_paperSize;
			}
			set
			{
				// validate the PaperKind.
				if (!Enum.IsDefined(typeof(Printing.PaperKind), value))
				{
					throw new InvalidEnumArgumentException("value", (int)value, typeof(Printing.PaperKind));
				}

				if (m_paperSize != value)
				{
					m_paperSize = value;
					// A standard kind replaces width and height with the table size; Custom keeps
					// the current dimensions for the caller to set.
					if (m_paperSize != Printing.PaperKind.Custom)
					{
						var size = CalcKnownPaperSize(m_paperSize);
						m_paperWidth = size.Width;
						m_paperHeight = size.Height;
					}
					RaiseChanged();
				}

				// Any assignment, even of the current value, switches off the printer's default
				// paper size, and that switch raises no change event.
				m_bDefaultPaperSize = false;
			}
		}
		
		/// <summary>
		/// Gets or sets the name of the paper to use.
		/// </summary>
		/// <returns>
		/// The paper size name.
		/// </returns>
		#region Help
		/// <include file="PageSettings.main.xml" path="doc/property[@name='PageSettings.PaperName']/*" />
		#endregion 
		[DefaultValue("")]
		public string PaperName
		{
			get
			{
				return _paperName; 
			}
			set
			{
				if (_paperName != value)
				{
					_paperName = value;
					RaiseChanged();
				}
			}
		}
		
		/// <summary>
		/// Gets or sets the paper width, in inches, for pages printed by the identified System.Drawing.Printing.PrintDocument.
		/// </summary>
		/// <returns>
		/// The width, in inches.
		/// </returns>
		#region Help
		/// <include file="PageSettings.main.xml" path="doc/property[@name='PageSettings.PaperWidth']/*" />
		#endregion 
		[DefaultValue(-1f)]
		public float PaperWidth
		{    
			get
			{
				// Minus one in either dimension marks the size as unknown, and both are then
				// filled from the default printer before returning.
				if (m_paperWidth == -1 || m_paperHeight == -1)
				{
					GetPrinterSettings();
				}
				return m_paperWidth;
			}
			set
			{
				// Negative widths are refused; zero is allowed.
				if (value < 0)
				{
					throw new ArgumentOutOfRangeException(Resources.PageSettingsException2);
				}
				UpdateValue(ref m_paperWidth, value);
			}    
		}

		/// <summary>
		/// Gets or sets the paper height, in inches.
		/// </summary>
		/// <returns>
		/// The height, in inches.
		/// </returns>
		#region Help
		/// <include file="PageSettings.main.xml" path="doc/property[@name='PageSettings.PaperHeight']/*" />
		#endregion 
		[DefaultValue(-1f)]
		public float PaperHeight
		{
			get
			{
				if (m_paperWidth == -1 || m_paperHeight == -1)
				{
					GetPrinterSettings();
				}
				return m_paperHeight;
			}
			set
			{
				if (value < 0)
				{
					throw new ArgumentOutOfRangeException(Resources.PageSettingsException3);
				}
				UpdateValue(ref m_paperHeight, value);
			}
		}
		
		/// <summary>
		/// Gets or sets the orientation of the PageDocument used by the PrinterSettings object.
		/// </summary>
		/// <returns>
		/// One of the PageOrientation values.
		/// </returns>
		#region Help
		/// <include file="PageSettings.main.xml" path="doc/property[@name='PageSettings.Orientation']/*" />
		/// <exception cref="System.ComponentModel.InvalidEnumArgumentException">The value assigned is not one of the System.Drawing.Printing.PageOrientation values.</exception>
		#endregion 
		[DefaultValue(PageOrientation.Default)]
		public PageOrientation Orientation
		{
			get
			{
				return m_orientation;
			}
			set
			{
				if (!Enum.IsDefined(typeof(PageOrientation), value))
				{
					throw new System.ComponentModel.InvalidEnumArgumentException("value", (int)value,
						typeof(PageOrientation));
				}

				UpdateValue(ref m_orientation, value);
			}
		}
		
		/// <summary>
		/// Gets or sets the duplex setting of the printer.
		/// </summary>
		/// <returns>
		/// One of the Duplex values.
		/// </returns>
		#region Help
		/// <include file="PageSettings.main.xml" path="doc/property[@name='PageSettings.Duplex']/*" />
		/// <exception cref="System.ComponentModel.InvalidEnumArgumentException">The value assigned is not one of the System.Drawing.Printing.Duplex values.</exception>
		#endregion 
		[DefaultValue(Printing.Duplex.Default)]
		public Printing.Duplex Duplex
		{
			get
			{
				return m_duplex;
			}
			set
			{
				if (!Enum.IsDefined(typeof(Printing.Duplex), value))
				{
					throw new System.ComponentModel.InvalidEnumArgumentException("value", (int)value,
						typeof(Printing.Duplex));
				}

				UpdateValue(ref m_duplex, value);
			}
		}
		
		/// <summary>
		/// Gets or sets a value indicating whether the printer should sort the pages of multiple copies as they are printed.
		/// </summary>
		/// <returns>
		/// One of the PrinterCollate values.
		/// </returns>
		#region Help
		/// <include file="PageSettings.main.xml" path="doc/property[@name='PageSettings.Collate']/*" />
		/// <exception cref="System.ComponentModel.InvalidEnumArgumentException">The value assigned is not one of the PrinterCollate values.</exception>
		#endregion 
		[DefaultValue(PrinterCollate.Default)]
		public PrinterCollate Collate
		{
			get
			{
				return m_collate;
			}
			set
			{
				if (!Enum.IsDefined(typeof(PrinterCollate), value))
				{
					throw new System.ComponentModel.InvalidEnumArgumentException("value", (int)value,
						typeof(PrinterCollate));
				}

				UpdateValue(ref m_collate, value);
			}
		}

        #endregion

		
		#region events
		/// <summary>
		/// The handler is read twice, so it is raised on the calling thread and assumes listeners
		/// are not removed concurrently.
		/// </summary>
		private void RaiseChanged()
		{
			if (Changed != null)
			{
				Changed(this, System.EventArgs.Empty);
			}
		}

		/// <summary>
		/// 	<para>Occurs when the PageSettings has been changed.</para>
		/// </summary>
		#region Help
		/// <include file="PageSettings.main.xml" path="doc/event[@name='PageSettings.Changed']/*" />
		#endregion 
		public event System.EventHandler Changed;
		#endregion

		#region Save or Load settings
		/// <summary>
		/// Replaces every setting with defaults and then with what the node's attributes hold; a
		/// null node throws.
		/// </summary>
		internal void XMLRead(XmlNode node)
		{
			if (node is null)
			{
				throw new ArgumentNullException(nameof( node));
			}

			string sValue = null;
			int iValue = 0;
			// Reset first, so any attribute missing from the node leaves its default value rather
			// than whatever this instance held before.
			Reset();

			// Layout XML stores lengths as whole twips, 1440 per inch, so 1440 reads back as 1
			// inch and 720 as half an inch.
			if (ReportAttributes.ReadInt32(node, "LeftMargin", ref iValue))
				m_margins.Left = iValue/1440f;
			if (ReportAttributes.ReadInt32(node, "RightMargin", ref iValue))
				m_margins.Right = iValue/1440f;
			if (ReportAttributes.ReadInt32(node, "TopMargin", ref iValue))
				m_margins.Top = iValue/1440f;
			if (ReportAttributes.ReadInt32(node, "BottomMargin", ref iValue))
				m_margins.Bottom = iValue/1440f;
			if (ReportAttributes.ReadInt32(node, "GutterMargin", ref iValue))
				m_gutter = iValue/1440f;

			ReportAttributes.ReadBool(node, "MirrorMargins", ref m_bMirrorMargins);

			// Paper name and dimensions are only read when a paper size is stored, matching the
			// writer, which emits them only when the default paper size is off.
			if (ReportAttributes.ReadInt32(node, "PaperSize", ref iValue))
			{
				m_bDefaultPaperSize = false;
				// The stored integer is cast without validation, so a value outside PaperKind is
				// kept as is, unlike the PaperKind setter, which throws.
				m_paperSize = (Printing.PaperKind)iValue;
				if (ReportAttributes.ReadString(node, "PaperName", ref sValue))
					_paperName = sValue;
				if (ReportAttributes.ReadInt32(node, "PaperWidth", ref iValue))
					m_paperWidth = iValue/1440f;
				if (ReportAttributes.ReadInt32(node, "PaperHeight", ref iValue))
					m_paperHeight = iValue/1440f;
			}
			if (ReportAttributes.ReadInt32(node, "Orientation", ref iValue))
				m_orientation = (PageOrientation)iValue;

			if (ReportAttributes.ReadInt32(node, "PaperBin", ref iValue))
			{
				m_bDefaultPaperSource = false;
				m_paperSource = (Printing.PaperSourceKind)iValue;
			}
			ReportAttributes.ReadString(node, "PaperBinName", ref m_paperSourceName);

			if (ReportAttributes.ReadInt32(node, "PaperBin", ref iValue))
			{
				m_bDefaultPaperSource = false;
				m_paperSource = (Printing.PaperSourceKind)iValue;
			}

			if (ReportAttributes.ReadInt32(node, "Duplex", ref iValue))
			{
				// Stored duplex codes are 1 simplex, 2 horizontal, 3 vertical; any other number
				// leaves the duplex at its default.
				switch (iValue)
				{
					case 1: m_duplex = Printing.Duplex.Simplex; break;
					case 2: m_duplex = Printing.Duplex.Horizontal; break;
					case 3: m_duplex = Printing.Duplex.Vertical; break;
				}
			}
			if (ReportAttributes.ReadInt32(node, "Collate", ref iValue))
			{
				// Stored collate code 0 means do not collate and 1 means collate; other numbers
				// leave it at Default.
				if (iValue == 0)
				{
					m_collate = PrinterCollate.DontCollate;
				}
				else if (iValue == 1)
				{
					m_collate = PrinterCollate.Collate;
				}
			}
		}

		/// <summary>
		/// Adds one PageSettings element holding the non-default settings to the given layout
		/// document; a null document throws.
		/// </summary>
		internal void XMLWrite(XmlDocument layoutDoc)
		{
			if (layoutDoc is null)
			{
				throw new ArgumentNullException(nameof(layoutDoc));
			}

			// Only values that differ from the defaults are written, so a page setup left at
			// defaults yields an empty PageSettings element.
			var elemPageSetup = layoutDoc.CreateElement("PageSettings");

			var iValue = 0;
			
			// A margin of exactly 1 inch is omitted, because reading it back falls to the 1 inch
			// default after Reset.
			if (m_margins.Left != 1f)
			{
				// Adding 0.5 before the cast rounds to the nearest twip; 0.75 inch becomes 1080.5,
				// stored as 1080.
				iValue = (int)(m_margins.Left * 1440 + 0.5f); //TWIPS
				PlatformHelper.WriteI4Attr(elemPageSetup, "LeftMargin", iValue);
			}
			if (m_margins.Right != 1f)
			{
				iValue = (int)(m_margins.Right * 1440 + 0.5f);
				PlatformHelper.WriteI4Attr(elemPageSetup, "RightMargin", iValue);
			}
			if (m_margins.Top != 1f)
			{
				iValue = (int)(m_margins.Top * 1440 + 0.5f);
				PlatformHelper.WriteI4Attr(elemPageSetup, "TopMargin", iValue);
			}
			if (m_margins.Bottom != 1f)
			{
				iValue = (int)(m_margins.Bottom * 1440 + 0.5f);
				PlatformHelper.WriteI4Attr(elemPageSetup, "BottomMargin", iValue);
			}
			if (m_gutter != 0)
			{
				iValue = (int)(m_gutter * 1440 + 0.5f);
				PlatformHelper.WriteI4Attr(elemPageSetup, "GutterMargin", iValue);
			}

			if (m_bMirrorMargins)
				PlatformHelper.WriteBoolAttr(elemPageSetup, "MirrorMargins", true);

			// While the printer's default paper size is in use, size, width, height and name are
			// all left out, so a load restores the default paper size.
			if (!m_bDefaultPaperSize)
			{
				PlatformHelper.WriteI4Attr(elemPageSetup, "PaperSize", (int)m_paperSize);
				// Reading PaperWidth or PaperHeight through the property could query the printer,
				// so the fields are used directly here.
				iValue = (int)(m_paperWidth * 1440 + 0.5f);
				PlatformHelper.WriteI4Attr(elemPageSetup, "PaperWidth", iValue);
				iValue = (int)(m_paperHeight * 1440 + 0.5f);
				PlatformHelper.WriteI4Attr(elemPageSetup, "PaperHeight", iValue);
				PlatformHelper.WriteStringAttr(elemPageSetup, "PaperName", _paperName);
			}
			if (m_orientation != PageOrientation.Default)
				PlatformHelper.WriteI4Attr(elemPageSetup, "Orientation", (int)m_orientation);
			if (!m_bDefaultPaperSource)
			{
				PlatformHelper.WriteI4Attr(elemPageSetup, "PaperBin", (int)m_paperSource);
				// A source name is only stored for a custom paper source; other sources are
				// identified by their kind alone.
				if (m_paperSource == Printing.PaperSourceKind.Custom)
					PlatformHelper.WriteStringAttr(elemPageSetup, "PaperBinName", m_paperSourceName);
			}

			if(m_duplex != Printing.Duplex.Default)
			{
				switch (m_duplex)
				{
					case Printing.Duplex.Horizontal:
						PlatformHelper.WriteI4Attr(elemPageSetup, "Duplex", 2);
						break;
					case Printing.Duplex.Simplex:
						PlatformHelper.WriteI4Attr(elemPageSetup, "Duplex", 1);
						break;
					case Printing.Duplex.Vertical:
						PlatformHelper.WriteI4Attr(elemPageSetup, "Duplex", 3);
						break;
				}
			}
			if(m_collate != PrinterCollate.Default)
			{
				if(m_collate == PrinterCollate.Collate)
				{
					PlatformHelper.WriteI4Attr(elemPageSetup, "Collate", 1);
				}
				else if (m_collate == PrinterCollate.DontCollate)
				{
					PlatformHelper.WriteI4Attr(elemPageSetup, "Collate", 0);
				}
			}
			
			if (m_gutterDirection != 0)
				PlatformHelper.WriteI4Attr(elemPageSetup, "GutterDirection", 0);

			// The element is appended to the document's root, so the document must already have a
			// DocumentElement.
			layoutDoc.DocumentElement.AppendChild(elemPageSetup);
		}
		#endregion
		
		/// <summary>
		/// Fills the paper size from the default printer, or Letter when that is not possible; it
		/// raises no Changed.
		/// </summary>
		private void GetPrinterSettings()
		{
			// Letter is set first, so Letter is the result whenever the printer is missing,
			// invalid, without a paper size, or throws.
			m_paperWidth = PaperLetterWidthIn;
			m_paperHeight = PaperLetterHeightIn;

			IWinPrinter winPrn = null;
			// A native printer is only looked up on Windows in a fully trusted domain; elsewhere
			// the printer is built without one.
			if (PlatformHelper.IsWindows && AppDomain.CurrentDomain.IsFullyTrusted)
			{
				winPrn = Tools.WinCoreTools.GetWinPrinter(null, null, null);
			}

			var printer = new Printing.Printer(winPrn);
			if (printer.DefaultPageSettings != null)
			{
				try
				{
					if (printer.DefaultPageSettings.PrinterSettings.IsValid)
					{
						if(printer.DefaultPageSettings.PaperSize != null)
						{
							// The paper size from the printer is given in hundredths of an inch,
							// so 850 becomes 8.5 inches.
							m_paperWidth = printer.DefaultPageSettings.PaperSize.Width/100.0f; // девайсная ед в сотых долях дюйма
							m_paperHeight = printer.DefaultPageSettings.PaperSize.Height/100.0f; // девайсная ед в сотых долях дюйма
						}
					}
				}
				catch (Exception)
				{
					m_paperWidth = PaperLetterWidthIn;
					m_paperHeight = PaperLetterHeightIn;
				}
			}
		}

		#region Dispose members


		/// <summary>
		/// Provides IDisposable.Dispose implementation.
		/// </summary>
		#region Help
		/// <include file="PageSettings.main.xml" path="doc/method[@name='PageSettings.Dispose()']/*" />
		#endregion
		public void Dispose()
		{
			Dispose(true);
		}

		private bool _disposed;

		/// <summary>
		/// Dispose(bool disposing) executes in two distinct scenarios.
		/// If disposing equals true, the method has been called directly
		/// or indirectly by a user's code. Managed and unmanaged resources
		/// can be disposed. If disposing equals false, the method has been 
		/// called by the runtime from inside the finalizer and you should
		/// not reference other objects. Only unmanaged resources can be disposed.
		/// </summary>
		/// <param name="disposing"></param>
		protected virtual void Dispose(bool disposing)
		{
			// Check to see if Dispose has already been called.
			if (_disposed) return;           
           
			// If disposing equals true, dispose all managed 
			// and unmanaged resources.
			if (disposing)
			{
				// Dispose managed resources.
				if(m_margins != null)
				{
					// Detaching the handler lets the margins object no longer call back into this
					// instance; the margins are dropped afterwards.
					m_margins.Changed -= MarginsChanged;
					m_margins = null;
				}

				// Note disposing has been done.
				_disposed = true;
			}
		}
		#endregion
		
	}
}
