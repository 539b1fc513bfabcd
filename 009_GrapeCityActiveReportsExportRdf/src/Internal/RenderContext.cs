using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using GrapeCity.ActiveReports.Core.Document.Drawing.Gc;
using GrapeCity.ActiveReports.Drawing;
using GrapeCity.ActiveReports.Extensibility.Rendering.Components;

namespace GrapeCity.ActiveReports.Export.Rdf.Internal
{
	/// <summary>
	/// State of one rendering of a report into a section document: the report and its settings, the text
	/// measurer, the texts whose drawing waits for all pages, and what the current page was last set to
	/// (colours and font), so that renderers set the page only when a value changes.
	/// </summary>
	internal sealed partial class RenderContext : IDisposable
	{
		public RenderContext(IReport report, ITextMetricsProvider measurer, LineBreakingAlgorithm lineBreaking, NameValueCollection settings)
		{
			Report = report;
			Measurer = measurer;
			LineBreaking = lineBreaking;
			var rdfSettings = new Settings(settings);
			Target = RenderHelpers.GetTargetDevice(report, rdfSettings).Kind;
		}

		public IReport Report { get; }
		public ITextMetricsProvider Measurer { get; }
		public LineBreakingAlgorithm LineBreaking { get; }

		/// <summary>
		/// Gets the device kind that items must be visible on to be drawn.
		/// </summary>
		public TargetDeviceKind Target { get; }

		/// <summary>
		/// Gets whether the output is made by an evaluation copy. No licence key exists for this build, so
		/// every rendering is an evaluation and its pages carry the evaluation mark.
		/// </summary>
		public bool IsEval => true;

		/// <summary>
		/// Gets or sets whether the report used a feature of the professional edition.
		/// </summary>
		public bool ProfessionalEditionRequired { get; set; }

		/// <summary>
		/// Gets the texts whose drawing waits until every page exists.
		/// </summary>
		public List<DelayedText> DelayTextList { get; } = new List<DelayedText>();

		/// <summary>
		/// Gets or sets the back colour the current page was last set to.
		/// </summary>
		public Color BackColor { get; set; }

		/// <summary>
		/// Gets or sets the fore colour the current page was last set to.
		/// </summary>
		public Color ForeColor { get; set; }

		/// <summary>
		/// Gets or sets the font the current page was last set to.
		/// </summary>
		public RenderFont Font { get; set; }

		/// <summary>
		/// Forgets what the page was set to, for a new page: the next renderer sets every value again.
		/// </summary>
		public void Reset()
		{
			BackColor = Color.Empty;
			ForeColor = Color.Empty;
			Font = null;
		}

		/// <inheritdoc/>
		public void Dispose()
		{
			DelayTextList.Clear();
		}
	}

	/// <summary>
	/// A font of a style: its description and the document font made from it.
	/// </summary>
	internal sealed class RenderFont
	{
		public RenderFont(FontInfo info)
		{
			Info = info;
			Font = info.ToGcDoc();
		}

		public FontInfo Info { get; }
		public Document.Drawing.Font Font { get; }
	}
}
