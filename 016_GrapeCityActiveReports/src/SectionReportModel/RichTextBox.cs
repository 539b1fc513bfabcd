/*
 * Implements a report control that holds rich content as RTF, HTML or plain text, and draws,
 * measures and splits it across pages. RTF goes through a text engine that the report's rich-text
 * service creates on first use, and only on Windows outside cross-platform mode. HTML becomes a
 * block layout item sized in twips. Each rendering identity keeps its own engine clone, HTML or
 * RTF string in dictionaries: QuickSave fills them and QuickLoad swaps them back in. Bound values
 * choose their format from their leading characters, and XML persistence stores RTF as hex and
 * HTML as Base64.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.IO;
using System.Xml;
using GrapeCity.ActiveReports.Controls;
using GrapeCity.ActiveReports.Controls.Design;
using GrapeCity.ActiveReports.Data;
using GrapeCity.ActiveReports.Document;
using GrapeCity.ActiveReports.Document.Drawing;
using GrapeCity.ActiveReports.Document.Section;
using GrapeCity.ActiveReports.Document.Section.Adapter;
using GrapeCity.ActiveReports.Drawing;
using GrapeCity.ActiveReports.Extensibility.Layout;
using GrapeCity.ActiveReports.Extensibility.Rendering;
using GrapeCity.ActiveReports.Extensibility.Rendering.Components;
using GrapeCity.ActiveReports.FormattedText.Layout.Boxes;
using GrapeCity.ActiveReports.Internal;
using GrapeCity.ActiveReports.PageReportModel;
using GrapeCity.ActiveReports.ReportsCore.Tools;
using GrapeCity.ActiveReports.Rendering.Export;
using GrapeCity.ActiveReports.Rendering.Image;
using GrapeCity.ActiveReports.Rendering.Tools;
using Font = GrapeCity.ActiveReports.Document.Drawing.Font;
using Image = GrapeCity.ActiveReports.Document.Drawing.Image;

namespace GrapeCity.ActiveReports.SectionReportModel
{
	
	/// <summary>
	/// While a design target is attached, most content and selection members forward to it and skip
	/// the local engine.
	/// </summary>
	[DefaultSize(3, 1.5f)]
	[DefaultProperty("Name")]
	[LocalizedDescription("Desc_RichTextBox")]
	[ToolboxItem(false)]
	[ToolboxBitmap(typeof(Resources), "Resources.RichTextBox.bmp")]
	[Designer("GrapeCity.ActiveReports.Design.ArDesigner.Designers.ReportRichEditDesigner, VELROVEX.ActiveReports.Design.Win, Version=19.0.1.0, Culture=neutral, PublicKeyToken=cc4967777c49a3ff", typeof(System.ComponentModel.Design.IDesigner))]
	[LocalizedDisplayName("RichTextBoxDisplayName")]
	public sealed class RichTextBox : ARControl, WatermarkImage
	{
		const float DefaultWidth = 3;
		const float DefaultHeight = 1.5f;
		const float DefaultBulletIndent = 0.5f;
		/// <summary>
		/// Converts inches to twips for all HTML layout sizes and positions; a 3 x 1.5 inch control
		/// lays out as 4320 x 2160 twips.
		/// </summary>
		const float TwipsPerInch = 1440f;

		/// <summary>
		/// When set, LoadHtmlData loads the HTML into the text engine and builds no layout item.
		/// </summary>
		internal bool ConvertHtmlToRtf;
		private IRichEditDesignTarget _designTarget;
		private bool _canShrink;
		private Font _font;
		private int _maxLength;
		private int _selectionLength;
		private int _selectionStart;
		/// <summary>
		/// RTF captured by Init before any field is replaced. UpdateFieldsValues reloads it before
		/// each replacement, so values from the previous record do not carry over.
		/// </summary>
		private string _rtfValueAtReportStart;
		/// <summary>
		/// Current engine. It may also be a value in _rtfMap, which is why UpdateFieldsValues
		/// checks that map before disposing an engine it replaces.
		/// </summary>
		private IRichText _ddword;
		/// <summary>
		/// Layout item for HTML content. While it is non-null it takes precedence over the engine
		/// for rendering, measuring, cutting and quick save/load.
		/// </summary>
		private IContainingBlock _htmlItem;
		private string _html;
		private bool _autoReplaceFields = true;
		private Color _backColor = Color.Transparent;
		private bool _canGrow = true;
		private float _bulletIndent = DefaultBulletIndent;
		private Color _foreColor = Color.Black;
		private bool _isMultiLine = true;
		private string _rtf = string.Empty;
		/// <summary>
		/// One engine per rendering identity. QuickSave clones into it and QuickLoad swaps the
		/// stored engine back in.
		/// </summary>
		private readonly IDictionary<int, IRichText> _rtfMap = new Dictionary<int, IRichText>();
		/// <summary>
		/// HTML text per identity. It is used only while an HTML layout item exists.
		/// </summary>
		private readonly IDictionary<int, string> _htmlMap = new Dictionary<int, string>();
		/// <summary>
		/// RTF string per identity for the image rendering types, which draw from _rtf and not from
		/// an engine.
		/// </summary>
		private readonly IDictionary<int, string> _rtfContentMap = new Dictionary<int, string>();
		/// <summary>
		/// Identity that the live state belongs to. QuickLoad moves the old value to
		/// _previousIdentity so that Text and QuickSave can detect a switch.
		/// </summary>
		private int _currentIdentity;
		private int _previousIdentity;
		/// <summary>
		/// Counter for new identities. It starts at zero, so the first NewIdentity call yields 1.
		/// </summary>
		private int _identityCounter;

		public RichTextBox()
		{
			// Sizes are in inches, matching DefaultSize and the inch-to-twip conversions below.
			m_size = new SizeF(DefaultWidth, DefaultHeight);
			_font = new Font("Arial", 10.0F);
			RenderRtfAsContinuousImage = true;
		}

		#region Properties

		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public IRichText DDWord
		{
			get
			{
				if (_ddword != null)
				{
					return _ddword;
				}

				// Callers receive null unless the platform is Windows, the mode is not
				// cross-platform and a rich-text service is registered, so every use must guard
				// for it.
				if (!PlatformHelper.IsWindows)
				{
					return null;
				}

				if (CompatibilityMode == CompatibilityModes.CrossPlatform)
				{
					return null;
				}

				if (SectionReport.RichTextService == null)
				{
					return null;
				}

				_ddword = SectionReport.RichTextService.CreateRichText();
				_ddword.EnableFields = true;

				// Registering the engine under the current identity lets QuickSave, QuickLoad and
				// Dispose find it.
				_rtfMap[_currentIdentity] = _ddword;

				return _ddword;
			}
			private set => _ddword = value;
		}

		[DefaultValue(RichTextRenderingType.RTF)]
		[Category("Behavior")]
		[LocalizedDescription("Desc_RichTextBox_RtfRenderingType")]
		public RichTextRenderingType RtfRenderingType
		{
			get;
			set;
		}

		[DefaultValue(true)]
		[Category("Behavior")]
		[LocalizedDescription("Desc_RichTextBox_RenderRtfAsContinuousImage")]
		public bool RenderRtfAsContinuousImage
		{
			get;
			set;
		}

		[DefaultValue(false)]
		[Category("Behavior")]
		[LocalizedDescription("Desc_RichTextBox_AutoReplaceFields")]
		public bool AutoReplaceFields
		{
			get { return _autoReplaceFields; }
			set { _autoReplaceFields = value; }
		}

		[Browsable(false)]
		[Category("Data")]
		[LocalizedDescription("Desc_RichTextBox_Text")]
		[Localizable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string Text
		{
			get
			{
				// The design target wins; otherwise this returns the engine's plain text, or empty
				// when no engine exists.
				if (_designTarget != null)
				{
					return _designTarget.Text;
				}

				return DDWord?.Text ?? string.Empty;
			}
			set
			{
				if (_designTarget != null)
				{
					_designTarget.Text = value;
					return;
				}

				// Setting plain text first discards cached RTF and all HTML state.
				var rtf = string.Empty;

				SetRtf(rtf);

				if (DDWord == null)
				{
					return;
				}

				// After QuickLoad switches identity, the text must go into that identity's own
				// engine. A clone is made on first use, so the other identities keep their
				// content.
				if (_currentIdentity != _previousIdentity)
				{
					if (!_rtfMap.ContainsKey(_currentIdentity))
					{
						_rtfMap[_currentIdentity] = DDWord.Clone();
					}

					DDWord = _rtfMap[_currentIdentity];
				}
				// Windows line breaks become LF, so "a\r\nb" is stored as "a\nb"; a null value
				// passes through as null.
				DDWord.Text = value?.Replace( "\r\n", "\n" );
				// Caching the engine's RTF keeps the RTF getter and image rendering in step with
				// the new text.
				_rtf = DDWord.RTF;
			}
		}

		[Browsable(false)]
		[Category("Data")]
		[LocalizedDescription("Desc_RichTextBox_RTF")]
		[Localizable(true)]
		public string RTF
		{
			get
			{
				if (_designTarget != null)
				{
					return _designTarget.RTF;
				}

				// Cached RTF is preferred over the engine, so the value is still available where
				// no engine can exist.
				if (!string.IsNullOrEmpty(_rtf))
				{
					return _rtf;
				}

				return DDWord?.RTF ?? string.Empty;
			}
			set
			{
				if (_designTarget != null)
				{
					_designTarget.RTF = value;
					return;
				}

				// The string is cached first, so without an engine it is still kept for
				// serialization and image rendering.
				SetRtf(value);

				var richText = DDWord;
				if (richText == null)
				{
					return;
				}

				// The engine is cleared and given the control width, fields and resource locator
				// before loading, so its layout uses the current width.
				richText.Clear();

				richText.RTBWidth = Size.Width;
				richText.EnableFields = true;
				richText.ResourceLocator = ResourceLocator;

				richText.RTF = value;
			}
		}

		[Browsable(false)]
		[Category("Data")]
		[Localizable(true)]
		public string Html
		{
			get
			{
				if ( _designTarget != null )
					return _designTarget.Html;

				// Null after any RTF or text assignment, because SetRtf resets it.
				return _html;
			}
			set
			{
				if ( _designTarget != null )
				{
					_designTarget.Html = value;
					return;
				}

				LoadHtmlData( value );
			}
		}

		[Browsable(false)]
		public IContainingBlock HtmlItem
		{
			get { return _htmlItem; }
		}

		[DefaultValue(true)]
		[Category("Behavior")]
		[LocalizedDescription("Desc_RichTextBox_CanGrow")]
		public bool CanGrow
		{
			get { return _canGrow; }
			set { _canGrow = value; }
		}

		[DefaultValue(false)]
		[Category("Behavior")]
		[LocalizedDescription("Desc_RichTextBox_CanShrink")]
		public bool CanShrink
		{
			get { return _canShrink; }
			set { _canShrink = value; }
		}

		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ITextMetricsProvider MetricsProvider
		{
			// Null until the control belongs to a section report.
			get { return ((SectionReport)m_theReport)?.MetricsProvider; }
		}

		private IContainingBlock CreateHtmlItem()
		{
			// All three inputs are required. The size is passed as a lambda, so it reads Width and
			// Height each time it is invoked, not once at creation.
			if (_html == null)
			{
				throw new ArgumentNullException( nameof(_html) );
			}

			if (ResourceLocator == null)
			{
				throw new ArgumentNullException( nameof(ResourceLocator) );
			}

			if (MetricsProvider == null)
				throw new ArgumentNullException( nameof(MetricsProvider) );

			return ContainingBlockFactory.Create(
				_html,
				ResourceLocator,
				MetricsProvider,
				new ResourceImageLocator( ResourceLocator ),
				() => new SizeF( Width * TwipsPerInch, Height * TwipsPerInch ) );
		}

		private void SubscribeOnMetricsProviderChanged()
		{
			var sr = m_theReport as SectionReport;
			if (sr == null)
				return;

			// Removing the handler before adding it keeps exactly one handler attached, however
			// often this runs.
			sr.MetricsProviderChanged -= OnMetricsProviderChanged;
			sr.MetricsProviderChanged += OnMetricsProviderChanged;
		}

		private void OnMetricsProviderChanged()
		{
			if (MetricsProvider == null)
				return;

			// Only an existing item is rebuilt, so controls holding RTF are left alone.
			if (_htmlItem != null)
			{
				_htmlItem = CreateHtmlItem();
			}
		}

		/// <summary>
		/// Switching to RTF content drops the HTML and its layout item. LoadHtmlData relies on this
		/// reset before it stores new HTML.
		/// </summary>
		private void SetRtf(string value)
		{
			_rtf = value;
			_html = null;
			_htmlItem = null;
		}

		internal void Init()
		{
			// HTML read from XML before a metrics provider existed has no layout item, so it is
			// loaded again here.
			if (!string.IsNullOrEmpty(_html))
			{
				var htmlItem = _htmlItem;
				if (htmlItem == null)
				{
					var html = _html;
					LoadHtmlData(html);
				}
			}

			if (_htmlItem == null && RtfRenderingType == RichTextRenderingType.RTF)
			{
				var richText = DDWord;
				if (richText == null)
				{
					return;
				}

				// An engine that is still empty is filled from the cached RTF, so content set
				// while no engine existed reaches it.
				if (!string.IsNullOrEmpty(_rtf) && string.IsNullOrEmpty(richText.RTF))
				{
					richText.Clear();

					richText.RTBWidth = Size.Width;
					richText.EnableFields = true;
					richText.ResourceLocator = ResourceLocator;

					richText.RTF = _rtf;
				}

				// With no DataField and inline fields present, the first run's RTF becomes the
				// template that UpdateFieldsValues reloads for each record. Otherwise the template
				// is cleared and no reload happens.
				if (string.IsNullOrEmpty(DataField) && richText.GetFieldsCount() > 0)
				{
					if (string.IsNullOrEmpty(_rtfValueAtReportStart))
					{
						_rtfValueAtReportStart = richText.RTF;
					}
				}
				else
				{
					_rtfValueAtReportStart = null;
				}
			}
		}

		void WatermarkImage.NewIdentity( int cookie )
		{
			// The cookie is not used; identities come from the counter, so successive calls yield
			// 1, 2, 3.
			_currentIdentity = ++_identityCounter;

			OnlyForTests_StateChanged?.Invoke( "NewIdentity: " + _currentIdentity );
		}

		internal event Action<string> OnlyForTests_StateChanged;

		internal void UpdateFieldsValues( FieldCollection fCol )
		{
			// Field replacement applies only to RTF rendering with an engine and AutoReplaceFields
			// on. HTML content is left as it is.
			if (_htmlItem != null)
				return;

			if ( RtfRenderingType != RichTextRenderingType.RTF)
				return;

			if (DDWord == null)
			{
				return;
			}

			if (!AutoReplaceFields)
			{
				return;
			}

			// A fresh engine is made from the start-of-report template so that earlier field
			// values don't remain in the text. The engine that was there before is disposed
			// unless an identity still holds it.
			if (_rtfValueAtReportStart != null)
			{
				if (SectionReport.RichTextService == null)
				{
					return;
				}

				var previous = _ddword;
				DDWord = SectionReport.RichTextService.CreateRichText();
				if (previous != null && !_rtfMap.Values.Contains(previous))
				{
					previous.Dispose();
				}

				DDWord.RTBWidth = Size.Width;
				DDWord.EnableFields = true;

				DDWord.ResourceLocator = ResourceLocator;

				DDWord.RTF = _rtfValueAtReportStart;
			}

			// Runs on the freshly loaded engine when a template exists, otherwise on the current
			// engine.
			DDWord.UpdateRtfFields(fCol);
		}

		#endregion

		#region Overrides

		protected override ControlType ControlType
		{
			get { return ControlType.RichTextBox; }
		}

		protected override RectangleF GetControlBounds(PointF pageOffset, float startPos, float endPos)
		{
			// For HTML, image rendering or an unavailable engine, the bounds span the control
			// width and exactly the requested slice. For example, startPos 1 and endPos 2.5 give
			// height 1.5 at Y = location + offset + 1.
			if (!PlatformHelper.IsWindows || CompatibilityMode == CompatibilityModes.CrossPlatform ||
			    !string.IsNullOrEmpty(_html) || RtfRenderingType != RichTextRenderingType.RTF)
			{
				RectangleF retBounds = RectangleF.Empty;

				retBounds.X = m_location.X + pageOffset.X;
				retBounds.Y = m_location.Y + pageOffset.Y + startPos;
				retBounds.Width = m_size.Width;
				retBounds.Height = endPos - startPos;

				return retBounds;
			}

			return base.GetControlBounds(pageOffset, startPos, endPos);
		}

		#endregion

		#region Render

		void WatermarkImage.Render(DrawCanvas page, PointF pageOffset, float startPos, float endPos)
		{
			// The origin is the page offset plus the location, moved down by startPos so that each
			// page slice draws at its own place.
			PointF position = pageOffset + new SizeF(Location) + new SizeF(0, startPos);
			// The background is filled only for a visible color and a non-empty slice.
			if (BackColor != Color.Transparent && BackColor != Color.Empty && endPos != startPos)
			{
				page.BackColor = BackColor;
				page.FillRect(position.X, position.Y, m_size.Width, endPos - startPos);
			}

			// Content is inset by the padding, scaled by the device multipliers.
			position += new SizeF(PADDING * xMultiplier, PADDING * yMultiplier);

			if (_htmlItem != null)
			{
				EnsureMeasured();

				// Clipping to the control area, less a fixed inset, keeps HTML inside its slice.
				page.SaveClip();
				page.IntersectClip( position.X, position.Y, m_size.Width - 0.027777778f * xMultiplier, endPos - startPos - 0.027777778f * yMultiplier );

				var lastLoc = _htmlItem.Location;
				// The item is moved temporarily, in twips, with startPos removed from Y so the
				// slice lines up. Its stored location is put back after drawing.
				_htmlItem.Location = new PointF( position.X * TwipsPerInch, ( position.Y - startPos ) * TwipsPerInch );

				if (MetricsProvider != null)
				{
					var targetDevice = new TargetDevice( TargetDeviceKind.All, InteractivityType.Static, null, false, false );
					_htmlItem.Draw( new GraphicsRenderContext( targetDevice, new RdfCanvas( page, CompatibilityMode ), MetricsProvider, Rendering.RenderersFactory.Instance, null, null, true, true, true ) );
				}
				_htmlItem.Location = lastLoc;

				page.RestoreClip();

				return;
			}
			if ( !PlatformHelper.IsWindows )
			{
				return;
			}

			if (CompatibilityMode == CompatibilityModes.CrossPlatform)
			{
				return;
			}

			// Image rendering needs the service; RTF rendering checks for the engine further down
			// instead.
			if (RtfRenderingType != RichTextRenderingType.RTF && SectionReport.RichTextService == null)
			{
				return;
			}

			// Canvas text settings are reset to neutral values before the content is drawn.
			page.CharacterSpacing = 0;
			page.LineSpacing = 0;
			page.TextAngle = 0;
			page.TextRenderHint = TextRenderHint.SystemDefault;
			page.VerticalTextAlignment = VerticalTextAlignment.Top;
			page.VerticalText = false;
			page.RightToLeft = false;
			page.TextAlignment = TextAlignment.Left;
			page.WrapMode = WrapMode.NoWrap;

			if (RtfRenderingType != RichTextRenderingType.RTF)
			{
				var imageType = RtfRenderingType == RichTextRenderingType.Metafile ? ImageTypes.Metafile : ImageTypes.PNG;
				// Metafile output requires full trust; otherwise PNG is used.
				if (!PlatformHelper.IsFullTrust)
					imageType = ImageTypes.PNG;

				Image image = null;

				switch (imageType)
				{
					case ImageTypes.Metafile:
						// If metafile rendering throws, a transparent bitmap is rendered instead.
						try
						{
							image = SectionReport.RichTextService.RenderMetafile( _rtf, m_size.Width - 0.027777778f * xMultiplier,
								startPos, endPos, DeviceInfo.DpiY );
						}
						catch
						{
							image = SectionReport.RichTextService.RenderBitmap( _rtf, m_size.Width - 0.027777778f * xMultiplier, true,
								startPos, endPos, DeviceInfo.DpiY );
						}

						break;

					case ImageTypes.PNG:
						var transparent = RtfRenderingType == RichTextRenderingType.TransparentPNG;
						image = SectionReport.RichTextService.RenderBitmap( _rtf, m_size.Width - 0.027777778f * xMultiplier, transparent,
							startPos, endPos, DeviceInfo.DpiY );
						break;
				}

				// Draw size in inches is pixels divided by resolution, so a 600 x 300 pixel image
				// at 200 dpi draws at 3 x 1.5.
				page.DrawImage(image, position.X, position.Y, image.Width / image.HorizontalResolution, image.Height / image.VerticalResolution, string.Empty, string.Empty, string.Empty);

				return;
			}

			if ( DDWord == null )
			{
				return;
			}

			// Multiline is handed to the engine here and in FlexSize, not in its own setter.
			DDWord.Multiline = Multiline;

			DDWord.RenderToPage(
				page,
				position,
				m_size.Width - 0.027777778f * xMultiplier,
				startPos,
				endPos );
		}

		#endregion

		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public SizeF EnsureMeasured()
		{
			// An item with sorted children counts as measured, and its size is returned. Otherwise
			// it is reset and measured against the control size less the fixed inset, in twips.
			// Callers must make sure _htmlItem is non-null.
			if (_htmlItem.HasSortedChildren)
				return _htmlItem.Size;

			_htmlItem.Reset();

			return _htmlItem.Measure( new SizeF( ( m_size.Width - 0.027777778f * xMultiplier ) * TwipsPerInch,
				( m_size.Height - 0.027777778f * yMultiplier ) * TwipsPerInch ) );
		}

		internal override void InternalSizeChanged()
		{
			if (_htmlItem == null)
				return;

			// Drops the existing HTML layout after a resize, so later measuring uses the new size.
			_htmlItem.Reset();
		}

		#region Reflow

		bool WatermarkImage.SupportsFlexSize()
		{
			return true;
		}

		bool WatermarkImage.FlexSize(ref SizeF size)
		{
			if (_canGrow == false && _canShrink == false)
			{
				return false;
			}

			// Content height in inches: HTML comes from its twips measure, image types from the
			// service, and RTF from the engine at the width less both paddings.
			float rtfHeight = 0f;
			if (_htmlItem != null)
			{
				rtfHeight = EnsureMeasured().Height / TwipsPerInch;
			}
			else
			{
				if (!PlatformHelper.IsWindows ||
				    CompatibilityMode == CompatibilityModes.CrossPlatform ||
				    RtfRenderingType != RichTextRenderingType.RTF && SectionReport.RichTextService == null)
				{
					return false;
				}

				if (RtfRenderingType != RichTextRenderingType.RTF)
				{
					rtfHeight = SectionReport.RichTextService.MeasureRtf( _rtf, Size.Width - PADDING * xMultiplier * 2 );
				}
				else if (DDWord != null)
				{
					DDWord.Multiline = Multiline;
					rtfHeight = DDWord.GetFormattedHeight( Size.Width - PADDING * xMultiplier * 2 );
				}
			}

			// Worked case with 1.4 available (height less both paddings): content of 1.0 shrinks
			// the size to 1.0 only if CanShrink is set; content of 2.0 grows it to 2.0 only if
			// CanGrow is set; content of exactly 1.4 changes nothing.
			if (rtfHeight < Size.Height - PADDING * yMultiplier * 2)
			{
				if (_canShrink == false)
				{
					return false;
				}
				size.Height = rtfHeight;
				return true;
			}

			// After the shrink branch, this is true only when the heights are equal.
			if (rtfHeight <= Size.Height - PADDING * yMultiplier * 2)
			{
				return false;
			}

			if (_canGrow == false)
			{
				return false;
			}

			size.Height = rtfHeight;
			return true;
		}

		bool WatermarkImage.CalcCut(ref float pos)
		{
			if ( _htmlItem != null )
			{
				// The block cuts in twips from the inset origin. Position 2 becomes (2 - offset) *
				// 1440 twips, and the result is divided by 1440 with the offset added back.
				var offset = 0.027777778f * yMultiplier;

				if ( _htmlItem is ICuttingBlock cb )
				{
					EnsureMeasured();
					pos = ( cb.CalcCut( ( pos - offset ) * TwipsPerInch ) / TwipsPerInch ) + offset;
				}
				return true;
			}

			if ( !PlatformHelper.IsWindows || CompatibilityMode == CompatibilityModes.CrossPlatform)
			{
				return true;
			}

			if ( RtfRenderingType != RichTextRenderingType.RTF )
			{
				// For a continuous image, pos is left unchanged.
				if ( RenderRtfAsContinuousImage )
					return true;

				if ( SectionReport.RichTextService == null )
					throw new InvalidOperationException( "VELROVEX.ActiveReports.Win.dll is not available." );

				var width = Width - PADDING * xMultiplier * 2;
				var newPos = SectionReport.RichTextService.CutRtf( RTF, width, pos );
				pos = newPos;
			}
			else
			{
				if ( DDWord == null )
				{
					return true;
				}

				// The engine cuts in content coordinates, so the top padding is removed before the
				// call and added back after it.
				pos = DDWord.CalcCut( Size.Width - PADDING * xMultiplier * 2, pos - PADDING * yMultiplier );
				pos = pos + PADDING * yMultiplier;
			}

			return true;
		}

		bool WatermarkImage.CanCut(float pos)
		{
			// Every position is accepted; CalcCut is what adjusts it.
			return true;
		}

		#endregion

		void WatermarkImage.SetDefaultBoundValue(object val)
		{
			// Null or DBNull clears the content. A string starting with <html>, ignoring leading
			// whitespace and case, becomes HTML. Any other value whose text starts with { is RTF,
			// and everything else is plain text. So "  {\rtf1" loads as RTF and "Hello" as text.
			switch (val)
			{
				case null:
				case DBNull _:
					RTF = null;
					Text = string.Empty;
					return;
				case string s when s.TrimStart().StartsWith("<html>", StringComparison.InvariantCultureIgnoreCase):
					Html = s;
					return;
			}

			var text = val.ToString();
			if (text.TrimStart().StartsWith("{" ))
			{
				RTF = text;
			}
			else
			{
				Text = text;
			}
		}


		protected override void Dispose(bool bdisposing)
		{
			base.Dispose(bdisposing);

			// Cached content and the per-identity HTML and RTF maps are cleared on every platform.
			SetRtf(string.Empty);

			_htmlMap.Clear();
			_rtfContentMap.Clear();

			// Engines are created only on Windows, so disposal of the engine map happens only
			// there.
			if (!PlatformHelper.IsWindows)
			{
				return;
			}

			foreach (var richText in _rtfMap.Values)
			{
				richText.Dispose();
			}
			_rtfMap.Clear();
		}

		#region Load

		public void Load(Stream stream, RichTextType type)
		{
			if (_designTarget != null)
			{
				_designTarget.LoadFile(stream, type);
				return;
			}

			// An RTF request falls back to text when no engine can be used.
			if (type == RichTextType.Rtf &&
				!(PlatformHelper.IsWindows &&
				  CompatibilityMode != CompatibilityModes.CrossPlatform &&
				  SectionReport.RichTextService != null &&
				  DDWord != null))
			{
				type = RichTextType.Text;
			}

			switch (type)
			{
				default:
					return;
				case RichTextType.Rtf:
					// The reader leaves the stream open, and the position is reset so that the
					// engine reads it again from the start. This requires a seekable stream.
					var rtf = new StreamReader(stream, System.Text.Encoding.UTF8, true, 4096, true).ReadToEnd();
					stream.Position = 0;
					SetRtf(rtf);
					DDWord = SectionReport.RichTextService.CreateRichText();
					DDWord.RTBWidth = Size.Width;
					DDWord.EnableFields = true;
					DDWord.ResourceLocator = ResourceLocator;
					DDWord.LoadFile(stream);
					break;
				case RichTextType.Text:
					// Plain text is wrapped in an HTML body and goes through the HTML path.
					var text = @"<html><body>" + new StreamReader(stream, System.Text.Encoding.UTF8, true, 4096, true).ReadToEnd() +
							@"</body></html>";
					LoadHtmlData(text);
					break;
				case RichTextType.Html:
					var html = new StreamReader(stream, System.Text.Encoding.UTF8, true, 4096, true).ReadToEnd();
					LoadHtmlData(html);
					break;
			}
		}

		private ResourceLocator ResourceLocator
		{
			get
			{
				var report = m_theReport as SectionReport;
				// While the report is absent or initializing, the site's service is used.
				// Otherwise the report's locator is used, falling back to the site.
				if (report == null || report.Initializing)
				{
					return Site?.GetService(typeof(ResourceLocator)) as ResourceLocator;
				}

				return report.ResourceLocator ?? Site?.GetService(typeof(ResourceLocator)) as ResourceLocator;
			}
		}

		[LocalizedDescription("Desc_RichTextBox_Clear")]
		public void Clear()
		{
			if (_designTarget != null)
			{
				_designTarget.Clear();
				return;
			}

			SetRtf(string.Empty);

			DDWord?.Clear();
		}

		#endregion

		#region XML reading/writing

		protected override bool WriteXml(XmlElement controlNode)
		{
			// Most attributes are written only when they differ from the value ReadXml assumes
			// when they are missing, for example CanGrow only when false and AutoReplaceFields
			// only when true.
			PlatformHelper.WriteStringAttr(controlNode, "Type", "AR.RTF");

			if (!base.WriteXml(controlNode))
			{
				return false;
			}

			if ( !_isMultiLine )
				PlatformHelper.WriteBoolAttr( controlNode, "Multiline", _isMultiLine );
			if (_canGrow == false)
				PlatformHelper.WriteBoolAttr( controlNode, "CanGrow", _canGrow );
			if (_canShrink)
				PlatformHelper.WriteBoolAttr( controlNode, "CanShrink", _canShrink );
			if ( _autoReplaceFields )
				PlatformHelper.WriteBoolAttr( controlNode, "AutoReplaceFields", _autoReplaceFields );
			if ( _maxLength != 0 )
				PlatformHelper.WriteI4Attr( controlNode, "MaxLength", _maxLength );

			// BackStyle 0 marks transparency; BackStyle 1 is followed by the color as an RGB
			// integer.
			if ( _backColor == Color.Transparent )
				PlatformHelper.WriteI4Attr( controlNode, "BackStyle", 0 );
			else
			{
				PlatformHelper.WriteI4Attr( controlNode, "BackStyle", 1 );
				PlatformHelper.WriteI4Attr( controlNode, "BackColor", PlatformHelper.ColorToRGBInt( _backColor ) );
			}

			if ( RtfRenderingType != RichTextRenderingType.RTF )
			{
				PlatformHelper.WriteStringAttr( controlNode, "RtfRenderingType", RtfRenderingType.ToString() );
				PlatformHelper.WriteBoolAttr( controlNode, "RenderRtfAsContinuousImage", RenderRtfAsContinuousImage );
			}

			var hasHtml = !string.IsNullOrEmpty( _html );

			// In GDI mode RTF is always stored. HTML is converted and cached when no RTF exists,
			// and an empty document is used when conversion yields nothing.
			if (CompatibilityMode == CompatibilityModes.GDI)
			{
				var rtf = _rtf;

				if (string.IsNullOrEmpty(rtf))
				{
					if (hasHtml)
						_rtf = rtf = HtmlToRtf(_html);
				}

				if (string.IsNullOrEmpty(rtf))
				{
					rtf =
						@"{\rtf1\ansi\ansicpg1252\deff0\deflang1033{\fonttbl{\f0\fnil\fcharset0 Arial;}}{\*\generator Msftedit 5.41.21.2510;}\viewkind4\uc1\pard\sa200\sl276\slmult1\lang9\f0\fs22 \par}";
				}

				var rtfBytes = PlatformHelper.HexEncoder.EncodeASCII(rtf);
				var sb = new System.Text.StringBuilder();
				// Sixteen zero characters come before the hex payload. ReadXml requires at least
				// that length, and LoadRtfData passes 16 to the decoder.
				sb.Append("0000000000000000");
				sb.Append(rtfBytes);
				var encodedText = controlNode.OwnerDocument.CreateCDataSection(sb.ToString());
				var dataNode = controlNode.OwnerDocument.CreateNode(XmlNodeType.Element, "Data", "");
				dataNode.AppendChild(encodedText);

				controlNode.AppendChild(dataNode);
			}

			if (!hasHtml)
				return true;

			var htmlNode = controlNode.OwnerDocument.CreateNode(XmlNodeType.Element, "Html", "");
			// HTML is stored as Base64 of its UTF-8 bytes, so the markup does not interfere with
			// the XML.
			htmlNode.InnerText = Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(_html));
			controlNode.AppendChild(htmlNode);

			return true;
		}

		protected override bool ReadXml(XmlNode controlNode)
		{
			if (!base.ReadXml(controlNode))
			{
				RaiseOnComponentChanged();
				return false;
			}

			// Each field is reset to its default before reading, so a missing attribute does not
			// keep a value from an earlier load.
			_isMultiLine = true;
			ReportAttributes.ReadBool( controlNode, "Multiline", ref _isMultiLine );

			_canGrow = true;
			ReportAttributes.ReadBool( controlNode, "CanGrow", ref _canGrow );

			_canShrink = false;
			ReportAttributes.ReadBool( controlNode, "CanShrink", ref _canShrink );

			_autoReplaceFields = false;
			ReportAttributes.ReadBool( controlNode, "AutoReplaceFields", ref _autoReplaceFields );

			_maxLength = 0;
			ReportAttributes.ReadInt32( controlNode, "MaxLength", ref _maxLength );

			var backColorNum = 0;
			_backColor = Color.Transparent;
			// BackStyle 1 without a BackColor gives white.
			if ( ReportAttributes.ReadInt32( controlNode, "BackStyle", ref backColorNum ) && backColorNum == 1 )
			{
				_backColor = Color.White;
				if ( ReportAttributes.ReadInt32( controlNode, "BackColor", ref backColorNum ) )
				{
					_backColor = PlatformHelper.RGBIntToColor( backColorNum );
				}
			}

			RtfRenderingType = RichTextRenderingType.RTF;
			var rtfRenderingTypeStr = RichTextRenderingType.RTF.ToString();
			// An unknown rendering type name is ignored, which leaves RTF.
			if ( ReportAttributes.ReadString(controlNode, "RtfRenderingType", ref rtfRenderingTypeStr)
				&& Enum.TryParse( rtfRenderingTypeStr, true, out RichTextRenderingType rtfRenderingType ) )
			{
				RtfRenderingType = rtfRenderingType;
			}


			var renderRtfAsContinuousImage = true;
			ReportAttributes.ReadBool( controlNode, "RenderRtfAsContinuousImage", ref renderRtfAsContinuousImage );
			RenderRtfAsContinuousImage = renderRtfAsContinuousImage;

			string rtfData = null;
			string htmlData = null;

			foreach (XmlNode node in controlNode.ChildNodes)
			{
				if (node.Name == "Data")
				{
					rtfData = node.InnerText;
				}
				if (node.Name == "Html")
				{
					htmlData = node.InnerText;
				}
			}

			// HTML takes precedence over RTF data when both are present.
			if (!string.IsNullOrEmpty(htmlData))
			{
				var htmlBytes = Convert.FromBase64String(htmlData);
				var html = System.Text.Encoding.UTF8.GetString(htmlBytes);
				LoadHtmlData(html);
			}
			else if (!string.IsNullOrEmpty(rtfData))
			{
				if (rtfData.Length >= 16) // the length of the zero bytes at the beginning.
				{
					LoadRtfData(rtfData);
				}
			}

			RaiseOnComponentChanged();

			return true;
		}

		private string HtmlToRtf(string html)
		{
			// Tries the service's direct conversion first, then loading the HTML into a throwaway
			// engine. Exceptions are swallowed, and empty is returned when both fail or when not
			// on Windows.
			if (!PlatformHelper.IsWindows)
			{
				return string.Empty;
			}

			if (SectionReport.RichTextService != null)
			{
				try
				{
					var widthTw = ( Size.Width - PADDING * xMultiplier * 2 );
					var rtfData = SectionReport.RichTextService.HtmlToRtf( html, widthTw );
					if ( !string.IsNullOrEmpty( rtfData ) )
						return rtfData;
				}
				catch ( Exception )
				{
				}

				try
				{
					using (var rtb = SectionReport.RichTextService.CreateRichText())
					{
						rtb.RTBWidth = Size.Width;
						rtb.EnableFields = true;
						rtb.ResourceLocator = ResourceLocator;
						rtb.Html = html;
						return rtb.RTF;
					}
				}
				catch (Exception)
				{
				}
			}
			return string.Empty;
		}

		private void LoadHtmlData( string html )
		{
			// Clears RTF and any old layout item before storing the new HTML; empty or null HTML
			// stops there.
			var rtf = string.Empty;

			SetRtf( rtf );

			_html = html;

			if ( string.IsNullOrEmpty( html ) )
				return;

			// In this mode the HTML is loaded into a fresh engine, and no layout item is built.
			if ( ConvertHtmlToRtf )
			{
				if ( DDWord == null )
					return;

				DDWord = SectionReport.RichTextService.CreateRichText();
				DDWord.RTBWidth = Size.Width;
				DDWord.EnableFields = true;
				DDWord.ResourceLocator = ResourceLocator;
				DDWord.Html = html;
				return;
			}

			// Layout errors are swallowed and leave _htmlItem null, so the engine below receives
			// the HTML instead.
			try
			{
				if ( MetricsProvider != null )
				{
					SubscribeOnMetricsProviderChanged();
					_htmlItem = CreateHtmlItem();
				}
			}
			catch (Exception)
			{
			}

			if ( !PlatformHelper.IsWindows || CompatibilityMode == CompatibilityModes.CrossPlatform || SectionReport.RichTextService == null )
				return;

			if ( DDWord == null )
				return;

			try
			{
				DDWord = SectionReport.RichTextService.CreateRichText();
				DDWord.RTBWidth = Size.Width;
				DDWord.EnableFields = true;
				// When a layout item exists, the engine is replaced but left empty.
				if ( _htmlItem == null )
				{
					DDWord.Html = html;
				}
			}
			catch ( Exception )
			{
			}
		}

		private void LoadRtfData(string hexData)
		{
			if (string.IsNullOrEmpty(hexData))
				return;
			var count = hexData.Length;
			var minLength = 16;
			if (count < minLength)
				return;

			// The decoded bytes map one to one onto characters, with NUL bytes turned into spaces;
			// bytes 0x41 0x00 0x42 give "A B".
			var s = PlatformHelper.HexEncoder.ConvertToStream(hexData, 16);
			char[] chs = new char[s.Length];
			var buffer = new byte[s.Length];
			s.Read(buffer, 0, (int)s.Length);
			for (var index = 0; index < s.Length; ++index)
			{
				var ch = (char)buffer[index];
				if (ch == 0)
				{
					ch = ' ';
				}
				chs[index] = ch;
			}
			_rtf = new string(chs);
			// The string is kept even with no engine, for serialization and image rendering.
			if (DDWord == null)
				return;
			DDWord.Clear();
			DDWord.RTF = _rtf;
		}

		#endregion

		#region QuickSave/Load

		protected override void QuickSave(BinaryWriter binWriter)
		{
			base.QuickSave(binWriter);

			binWriter.Write(_isMultiLine);
			binWriter.Write(_canGrow);
			binWriter.Write(_canShrink);
			binWriter.Write(_autoReplaceFields);
			binWriter.Write(_maxLength);
			binWriter.Write(_backColor.ToArgb());
			// QuickLoad reads these values back in exactly this order.
			binWriter.Write( _currentIdentity );

			// Content for the current identity is then snapshotted: HTML into _htmlMap, RTF
			// strings for image types, or an engine clone into _rtfMap.
			if ( _htmlItem != null )
			{
				if (!_htmlMap.ContainsKey(_currentIdentity) || _currentIdentity != _previousIdentity)
				{
					_htmlMap[_currentIdentity] = _html;
				}
				return;
			}

			if (!PlatformHelper.IsWindows || CompatibilityMode == CompatibilityModes.CrossPlatform)
			{
				return;
			}

			if (RtfRenderingType != RichTextRenderingType.RTF)
			{
				if (!string.IsNullOrEmpty(_rtf))
				{
					_rtfContentMap[_currentIdentity] = _rtf;
				}
				return;
			}

			if (DDWord != null)
			{
				if (!_rtfMap.ContainsKey(_currentIdentity))
				{
					_rtfMap[_currentIdentity] = DDWord.Clone();
				}
				else if (_currentIdentity != _previousIdentity && _rtfMap[_currentIdentity] != DDWord)
				{
					_rtfMap[_currentIdentity].Dispose();
					_rtfMap[_currentIdentity] = DDWord.Clone();
				}
			}
			OnlyForTests_StateChanged?.Invoke( "QuickSave: " + _currentIdentity );
		}

		internal void OnlyForTests_QuickSave( BinaryWriter binWriter )
		{
			QuickSave( binWriter );
		}

		protected override void QuickLoad(BinaryReader binReader)
		{
			// Captured only so the test hook can report an engine swap.
			var oldDdw = DDWord;

			var event1 = OnlyForTests_StateChanged;
			event1?.Invoke("QuickLoad1: " + _currentIdentity);

			base.QuickLoad(binReader);

			_isMultiLine = binReader.ReadBoolean();

			_canGrow = binReader.ReadBoolean();
			_canShrink = binReader.ReadBoolean();
			_autoReplaceFields = binReader.ReadBoolean();
			_maxLength = binReader.ReadInt32();
			_backColor = Color.FromArgb(binReader.ReadInt32());
			// FromArgb loses the named Transparent color, and Color equality compares that name.
			// The named value is restored so checks such as the one in WriteXml still match.
			if (_backColor.ToArgb() == Color.Transparent.ToArgb())
			{
				_backColor = Color.Transparent;
			}

			// The old identity is kept so that Text and QuickSave can detect the switch.
			_previousIdentity = _currentIdentity;
			_currentIdentity = binReader.ReadInt32();

			if ( _htmlItem != null )
			{
				// The layout item is rebuilt only when the stored HTML differs from the current
				// HTML.
				if ( _htmlMap.TryGetValue(_currentIdentity, out var html) && _html != html )
				{
					_html = html;
					if ( MetricsProvider != null )
					{
						SubscribeOnMetricsProviderChanged();
						_htmlItem = CreateHtmlItem();
					}
				}
				return;
			}

			if (!PlatformHelper.IsWindows || CompatibilityMode == CompatibilityModes.CrossPlatform)
			{
				return;
			}

			if ( RtfRenderingType != RichTextRenderingType.RTF )
			{
				if ( _rtfContentMap.TryGetValue( _currentIdentity, out var rtf ) )
				{
					_rtf = rtf;
				}
				return;
			}

			// An identity with no saved engine keeps the current engine.
			if ( _rtfMap.TryGetValue( _currentIdentity, out var rtChange ) )
			{
				DDWord = rtChange;
			}

			OnlyForTests_StateChanged?.Invoke("QuickLoad2: " + _currentIdentity);

			if (oldDdw != DDWord)
				OnlyForTests_StateChanged?.Invoke( "QuickLoad3: ddword was updated" );
		}

		internal void OnlyForTests_QuickLoad( BinaryReader binReader )
		{
			QuickLoad( binReader );
		}

		#endregion

		#region Control Properties

		[TypeConverter(typeof(GrapeCity.ActiveReports.Internal.ColorWithTransparentConverter))]
		[Editor("GrapeCity.ActiveReports.Design.DdrDesigner.Editors.ColorEditor.ColorTypeEditorWithTransparent, VELROVEX.ActiveReports.Design.Win, Version=19.0.1.0, Culture=neutral, PublicKeyToken=cc4967777c49a3ff", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
		[LocalizedDescription("Desc_RichTextBox_BackColor")]
		[DefaultValue(typeof(Color), "Transparent")]
		[Category("Appearance")]
		public Color BackColor
		{
			get { return _backColor; }
			set
			{
				// Unlike the other appearance setters, this one also stores the local value when
				// it forwards to the designer.
				if (_designTarget != null)
				{
					_designTarget.BackColor = value;
				}

				_backColor = value;
			}
		}

		[TypeConverter(typeof(GrapeCity.ActiveReports.Internal.ColorConverter))]
		[Editor("GrapeCity.ActiveReports.Design.DdrDesigner.Editors.ColorEditor.ColorTypeEditor, VELROVEX.ActiveReports.Design.Win, Version=19.0.1.0, Culture=neutral, PublicKeyToken=cc4967777c49a3ff", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
		[LocalizedDescription("Desc_RichTextBox_ForeColor")]
		[DefaultValue(typeof(Color), "Black")]
		[Category("Appearance")]
		[Browsable(false)]
		public Color ForeColor
		{
			get
			{
				if (_designTarget != null)
				{
					return _designTarget.ForeColor;
				}

				return _foreColor;
			}
			set
			{
				if (_designTarget != null)
				{
					_designTarget.ForeColor = value;
					return;
				}

				_foreColor = value;
			}
		}

		[TypeConverter(typeof(GrapeCity.ActiveReports.Internal.FontConverter))]
		[Editor("GrapeCity.ActiveReports.Design.ArDesigner.TypeEditors.FontTypeEditor, VELROVEX.ActiveReports.Design.Win, Version=19.0.1.0, Culture=neutral, PublicKeyToken=cc4967777c49a3ff", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
		[LocalizedDescription("Desc_RichTextBox_Font")]
		[Category("Appearance")]
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Font Font
		{
			get
			{
				if (_designTarget != null)
				{
					return _designTarget.SelectionFont;
				}

				return _font;
			}
			set
			{
				if (_designTarget != null)
				{
					_designTarget.SelectionFont = value;
					return;
				}

				_font = value;
			}
		}

		[LocalizedDescription("Desc_RichTextBox_BulletIndent")]
		[DefaultValue(DefaultBulletIndent)]
		[Browsable(false)]
		[Category("Behavior")]
		public float BulletIndent
		{
			get { return _bulletIndent; }
			set { _bulletIndent = value; }
		}

		[DefaultValue(0)]
		[Browsable(false)]
		[Category("Data")]
		[LocalizedDescription("Desc_RichTextBox_MaxLength")]
		public int MaxLength
		{
			get { return _maxLength; }
			set
			{
				// Negative values clamp to 0, so -5 stores 0.
				_maxLength = value;
				if (_maxLength < 0)
				{
					_maxLength = 0;
				}
			}
		}

		[Description("Internal use only")]
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public object DesignTarget
		{
			// Any object that is not an IRichEditDesignTarget clears the target.
			set { _designTarget = value as IRichEditDesignTarget; }
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public static RichTextType DetectType(string fileName)
		{
			if (string.IsNullOrEmpty(fileName))
				return RichTextType.Rtf;

			// Trailing whitespace is ignored and matching ignores case: "a.HTM " gives Html,
			// "a.txt" gives Text, and anything else, including empty, gives Rtf.
			var fn = fileName.TrimEnd();
			if (
				fn.EndsWith(".html", StringComparison.InvariantCultureIgnoreCase)
				|| fn.EndsWith(".htm", StringComparison.InvariantCultureIgnoreCase))
				return RichTextType.Html;

			return fn.EndsWith(".txt", StringComparison.InvariantCultureIgnoreCase) ? RichTextType.Text : RichTextType.Rtf;
		}

		[Browsable(false)]
		[DefaultValue(TextAlignment.Left)]
		[Category("Behavior")]
		[LocalizedDescription("Desc_RichTextBox_SelectionAlignment")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public TextAlignment SelectionAlignment
		{
			get
			{
				if (_designTarget != null)
				{
					return _designTarget.SelectionAlignment;
				}
				return TextAlignment.Left;
			}
			set
			{
				if (_designTarget != null)
				{
					_designTarget.SelectionAlignment = value;
					return;
				}

				// Applies only to a non-empty selection. Left and other values map to engine code
				// 0, Right to 1, Center to 2 and Justify to 3.
				if (SelectionLength <= 0)
					return;

				byte align;
				switch (value)
				{
					case TextAlignment.Center:
						align = 2;
						break;
					case TextAlignment.Right:
						align = 1;
						break;
					case TextAlignment.Justify:
						align = 3;
						break;
					default:
						align = 0;
						break;
				}
				DDWord?.SetJustify(SelectionStart, SelectionLength, align);
			}
		}

		[Browsable(false)]
		[DefaultValue(true)]
		[Category("Behavior")]
		[LocalizedDescription("Desc_RichTextBox_Multiline")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool Multiline
		{
			get { return _isMultiLine; }
			set { _isMultiLine = value; }
		}

		[Browsable(false)]
		[Category("Appearance")]
		[LocalizedDescription("Desc_RichTextBox_SelectionBullet")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool SelectionBullet
		{
			get
			{
				if (_designTarget != null)
				{
					return _designTarget.SelectionBullet;
				}

				return false;
			}
			set
			{
				if (_designTarget != null)
				{
					_designTarget.SelectionBullet = value;
					return;
				}

				if (DDWord == null)
				{
					return;
				}

				// A bullet is a middle dot in Symbol font plus a tab at the paragraph start.
				// Removal needs both the dot and the font there and deletes a following tab too.
				// Adding inserts both unless a dot is already there, in which case only the font
				// is set.
				var position = DDWord.GetParagraphStartPosition(SelectionStart);

				if (!value)
				{
					if (DDWord.GetTextLength() < 1)
						return;

					if (DDWord.GetText(position, 1)[0] != '\u00B7')
						return;

					if (DDWord.GetFontName(position, 1) != "Symbol")
						return;

					if (DDWord.GetTextLength() >= 2 && DDWord.GetText(position + 1, 1)[0] == '\t')
						DDWord.ExternalDeleteChars(position, 2);
					else
						DDWord.ExternalDeleteChars(position, 1);

					return;
				}

				if (DDWord.GetTextLength() == 0 || DDWord.GetText(position, 1)[0] != '\u00B7')
				{
					DDWord.ExternalInsertChar(position, '\u00B7');
					DDWord.ExternalInsertChar(position + 1, '\t');
					DDWord.SetFontName(position, 2, "Symbol");
				}
				else
				{
					DDWord.SetFontName(position, 1, "Symbol");
				}
			}
		}

		[Browsable(false)]
		[Category("Behavior")]
		[LocalizedDescription("Desc_RichTextBox_SelectionCharOffset")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public float SelectionCharOffset
		{
			get
			{
				if (_designTarget != null)
				{
					return _designTarget.SelectionCharOffset;
				}

				if (DDWord == null)
				{
					return 0;
				}

				return DDWord.GetCharOffset(SelectionStart, SelectionLength);
			}

			set
			{
				if (_designTarget != null)
				{
					_designTarget.SelectionCharOffset = value;
					return;
				}
				DDWord?.SetCharOffset(SelectionStart, SelectionLength, value);
			}
		}

		[Browsable(false)]
		[Category("Appearance")]
		[LocalizedDescription("Desc_RichTextBox_SelectionColor")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public Color SelectionColor
		{
			get
			{
				if (_designTarget != null)
				{
					return _designTarget.ForeColor;
				}

				if (DDWord == null)
				{
					return Color.Empty;
				}

				// The engine may return null, a Color or an ARGB integer. Zero alpha maps to
				// Transparent, so 0x00FF0000 reads as Transparent.
				object objectColorArgb = DDWord.GetTextColor(SelectionStart, SelectionLength);
				Color colorArgb;
				switch (objectColorArgb)
				{
					case null:
						return Color.Empty;
					case Color color:
						return color;
					default:
						colorArgb = Color.FromArgb((int)objectColorArgb);
						break;
				}
				return colorArgb.A != 0 ? colorArgb : Color.Transparent;
			}
			set
			{
				if (_designTarget != null)
				{
					_designTarget.ForeColor = value;
					return;
				}
				DDWord?.SetTextColor(SelectionStart, SelectionLength, value);
			}
		}

		[Browsable(false)]
		[Category("Appearance")]
		[LocalizedDescription("Desc_RichTextBox_SelectionBackColor")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public Color SelectionBackColor
		{
			get
			{
				if (_designTarget != null)
				{
					return _designTarget.SelectionBackColor;
				}
				if (DDWord == null)
				{
					return Color.Transparent;
				}
				var backColor = DDWord.GetTextBackColor(SelectionStart, SelectionLength);
				Color backColorArgb;
				switch (backColor)
				{
					case null:
						backColorArgb = Color.Empty;
						break;
					case Color color:
						backColorArgb = color;
						break;
					default:
						backColorArgb = Color.FromArgb((int)backColor);
						break;
				}

				// A null result becomes Empty, whose alpha is 0, so it also reads as Transparent.
				return backColorArgb.A != 0 ? backColorArgb : Color.Transparent;

			}
			set
			{
				if (_designTarget != null)
				{
					_designTarget.SelectionBackColor = value;
					return;
				}
				DDWord?.SetTextBackColor(SelectionStart, SelectionLength, value);
			}
		}

		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Obsolete("Do not use!", false)]
		[Category("Behavior")]
		[LocalizedDescription("Desc_RichTextBox_SelectionProtected")]
		public bool SelectionProtected
		{
			get
			{
				if (_designTarget != null)
				{
					return _designTarget.SelectionProtected;
				}

				return DDWord != null && DDWord.GetProtected(SelectionStart, SelectionLength);
			}
			set
			{
				if (_designTarget != null)
				{
					_designTarget.SelectionProtected = value;
					return;
				}
				DDWord?.SetProtected(SelectionStart, SelectionLength, value);
			}
		}

		[Browsable(false)]
		[Category("Appearance")]
		[LocalizedDescription("Desc_RichTextBox_SelectionFont")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public Font SelectionFont
		{
			get
			{
				if (_designTarget != null)
				{
					return _designTarget.SelectionFont;
				}

				// Falls back to the control font when there is no engine or the engine reports no
				// font.
				return DDWord?.GetFont(SelectionStart, SelectionLength) ?? Font;
			}
			set
			{
				if (_designTarget != null)
				{
					_designTarget.SelectionFont = value;
					return;
				}
				DDWord?.SetFont(SelectionStart, SelectionLength, value);
			}
		}

		[Browsable(false)]
		[Category("Behavior")]
		[LocalizedDescription("Desc_RichTextBox_SelectionStart")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public int SelectionStart
		{
			get
			{
				if (_designTarget != null)
				{
					return _designTarget.SelectionStart;
				}

				return _selectionStart;
			}
			set
			{
				if (_designTarget != null)
				{
					_designTarget.SelectionStart = value;
					return;
				}

				// Ignored without an engine. Values past the end of the text clamp to its length,
				// so 50 on a 20-character text stores 20.
				if (DDWord == null)
					return;

				_selectionStart = value;
				if (_selectionStart > DDWord.GetTextLength())
				{
					_selectionStart = DDWord.GetTextLength();
				}
			}
		}

		[Browsable(false)]
		[Category("Data")]
		[LocalizedDescription("Desc_RichTextBox_SelectionLength")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public int SelectionLength
		{
			get
			{
				if (_designTarget != null)
				{
					return _designTarget.SelectionLength;
				}

				return _selectionLength;
			}
			set
			{
				if (_designTarget != null)
				{
					_designTarget.SelectionLength = value;
					return;
				}

				if (!PlatformHelper.IsWindows)
				{
					return;
				}
				if (CompatibilityMode == CompatibilityModes.CrossPlatform)
				{
					return;
				}
				_selectionLength = value;

				var len = DDWord.GetTextLength();
				// Clamped so that start plus length stays within the text: start 15 and length 10
				// on a 20-character text stores 5.
				if (_selectionStart + _selectionLength > len)
				{
					_selectionLength = len - _selectionStart;
				}
			}
		}

		[Browsable(false)]
		[Category("Appearance")]
		[LocalizedDescription("Desc_RichTextBox_SelectionIndent")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public float SelectionIndent
		{
			get
			{
				if (_designTarget != null)
				{
					return _designTarget.SelectionIndent;
				}

				if (DDWord == null)
				{
					return 0;
				}

				return DDWord.GetIndent(IndentType.Left, SelectionStart);
			}
			set
			{
				if (_designTarget != null)
				{
					_designTarget.SelectionIndent = value;
					return;
				}
				DDWord?.SetIndent(IndentType.Left, SelectionStart, SelectionLength, value);
			}
		}

		[Browsable(false)]
		[Category("Appearance")]
		[LocalizedDescription("Desc_RichTextBox_SelectionRightIndent")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public float SelectionRightIndent
		{
			get
			{
				if (_designTarget != null)
				{
					return _designTarget.SelectionRightIndent;
				}

				if (DDWord == null)
				{
					return 0;
				}

				return DDWord.GetIndent(IndentType.Right, SelectionStart);
			}
			set
			{
				if (_designTarget != null)
				{
					_designTarget.SelectionRightIndent = value;
					return;
				}
				DDWord?.SetIndent(IndentType.Right, SelectionStart, SelectionLength, value);
			}
		}

		[Browsable(false)]
		[Category("Appearance")]
		[LocalizedDescription("Desc_RichTextBox_SelectionHangingIndent")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public float SelectionHangingIndent
		{
			get
			{
				if (_designTarget != null)
				{
					return _designTarget.SelectionHangingIndent;
				}

				if (DDWord == null)
				{
					return 0;
				}

				// The sign flips both ways, so an engine value of -0.25 reads as 0.25, and setting
				// 0.25 writes -0.25.
				return -DDWord.GetIndent(IndentType.Hanging, SelectionStart);
			}
			set
			{
				if (_designTarget != null)
				{
					_designTarget.SelectionHangingIndent = value;
					return;
				}
				DDWord?.SetIndent(IndentType.Hanging, SelectionStart, SelectionLength, -value);
			}
		}

		[Browsable(false)]
		[Category("Data")]
		[LocalizedDescription("Desc_RichTextBox_SelectedText")]
		[Localizable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public string SelectedText
		{
			get
			{
				if (_designTarget != null)
				{
					return _designTarget.SelectedText;
				}

				if (DDWord == null)
				{
					return string.Empty;
				}

				return DDWord.GetText(_selectionStart, _selectionLength);
			}
			set
			{
				if (_designTarget != null)
				{
					_designTarget.SelectedText = value;
					return;
				}

				var s = DDWord;
				if (s == null)
				{
					return;
				}

				if (value == null)
				{
					return;
				}

				// Moves to the selection start, deletes the selected characters and inserts the
				// string there. The selection fields are not updated.
				DDWord.SetPosition(_selectionStart);

				if (_selectionLength > 0)
				{
					DDWord.ExternalDeleteChars(_selectionStart, _selectionLength);
				}
				DDWord.ExternalInsertString(value);
			}
		}

		[LocalizedDescription("Desc_RichTextBox_LoadFile")]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void LoadFile(string fileName)
		{
			// The format comes from the file extension, through DetectType.
			using (Stream fstream = File.OpenRead(fileName))
			{
				Load(fstream, DetectType(fileName));
			}
		}

		[LocalizedDescription("Desc_RichTextBox_LoadFile")]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void LoadFile(Stream stream)
		{
			Load(stream, RichTextType.Rtf);
		}

		[LocalizedDescription("Desc_RichTextBox_InsertField")]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void InsertField(string fieldName)
		{
			if (DDWord == null)
			{
				return;
			}
			if (string.IsNullOrEmpty(fieldName))
			{
				return;
			}
			if (fieldName.Trim().Length == 0)
			{
				return;
			}

			// Collapsing the selection first means the placeholder is inserted without deleting
			// text; "Name" inserts "[!Name]".
			SelectionLength = 0;
			SelectedText = string.Format("[!{0}]", fieldName);

			SelectionLength = fieldName.Length;

			DDWord.PrepareFields();
		}

		[LocalizedDescription("Desc_RichTextBox_ReplaceField")]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ReplaceField(string fieldName, string replaceText)
		{
			// A null replacement is treated as empty.
			DDWord?.ReplaceField(fieldName, replaceText ?? string.Empty);
		}

		[LocalizedDescription("Desc_RichTextBox_Find")]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public int Find(char[] characterSet)
		{
			// Returns -1 when no engine exists.
			return DDWord?.Find(characterSet) ?? -1;
		}

		[LocalizedDescription("Desc_RichTextBox_Find")]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public int Find(string str)
		{
			return DDWord?.Find(str, 0) ?? -1;
		}

		[LocalizedDescription("Desc_RichTextBox_Find")]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public int Find(string str, int start)
		{
			return DDWord?.Find(str, start) ?? -1;
		}

		[LocalizedDescription("Desc_RichTextBox_Find")]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public int Find(string str, int start, FindOptions findOptions)
		{
			return DDWord?.Find(str, start, findOptions) ?? -1;
		}

		[Flags]
		public enum FindOptions
		{
			None = 0,
			MatchCase = 1 << 0,
			Reverse = 1 << 1,
			WholeWord = 1 << 1 | 1 << 0,
		}

		[Obsolete("Do not use it!")]
		public enum RichTextStreamType
		{
			PlainText = 0,
			UnicodePlainText = 1,
			RichText = 2,
		}

		/// <summary>
		/// Resolves images for HTML layout. Only embedded images named by a string are looked up in
		/// the report resources; area and style lookups, and any miss, return an empty ImageInfo.
		/// </summary>
		private sealed class ResourceImageLocator : IImageLocatorService
		{
			private readonly ResourceLocator _resourceLocator;

			public ResourceImageLocator( ResourceLocator resourceLocator )
			{
				_resourceLocator = resourceLocator;
			}

			ImageInfo IImageLocatorService.GetImageData( ILayoutArea area, bool useCache )
			{
				return new ImageInfo();
			}

			ImageInfo IImageLocatorService.GetImageData( IImage image, bool useCache )
			{
				var resources = _resourceLocator;
				if (resources == null || image == null)
				{
					return new ImageInfo();
				}

				if (image.Source == ImageSource.Embedded)
				{
					var name = image.Value as string;
					if (name != null)
					{
						var resource = _resourceLocator.GetResource(new ResourceInfo(name, ResourceType.Image));
						if (resource.Value != null)
						{
							// The resource stream is copied into a buffer so that its MIME type
							// can be detected from the bytes before conversion.
							var buffer  = new byte[resource.Value.Length];
							resource.Value.Read( buffer, 0, buffer.Length );

							return ImageConverterService.InstanceExport.Convert(
								new ImageInfo( new MemoryStream( buffer ), ImageHelper.GetMimeType( buffer ) ) );
						}
					}
				}

				return new ImageInfo();
			}

			ImageInfo IImageLocatorService.GetImageData( IStyle style, bool useCache )
			{
				return new ImageInfo();
			}
		}

		#endregion
	}
}
