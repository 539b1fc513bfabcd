/*
 * Lays out a report and saves the result as an RDF section document into the stream provider's
 * primary stream. Render parses the settings, builds a text measurer from the fonts factory and
 * line-breaking mode, and runs the layout engine. The layout callback records the layout tree and
 * stops reporting success once cancellation is requested. Each layout page is then copied into a
 * section page, postponed text boxes are drawn, and TOC bookmarks are added before saving. The
 * _settings and _layoutTree fields carry over between calls on one instance, so keys omitted from
 * later settings keep their earlier values.
 */
using System;
using System.Threading;
using System.Collections.Specialized;
using GrapeCity.ActiveReports.Document;
using GrapeCity.ActiveReports.Document.Section;
using GrapeCity.ActiveReports.Extensibility.Layout;
using GrapeCity.ActiveReports.Extensibility.Rendering;
using GrapeCity.ActiveReports.Extensibility.Rendering.Components;
using GrapeCity.ActiveReports.Extensibility.Rendering.Components.ToC;
using GrapeCity.ActiveReports.Extensibility.Rendering.IO;
using GrapeCity.ActiveReports.Core.Document;
using GrapeCity.ActiveReports.Rendering.Components.ToC;
using GrapeCity.ActiveReports.Drawing;
using GrapeCity.ActiveReports.Drawing.Core;
using GrapeCity.ActiveReports.Configuration;
using GrapeCity.ActiveReports.Export.Rdf.Internal;
using Page = GrapeCity.ActiveReports.Document.Section.Page;

namespace GrapeCity.ActiveReports.Export.Rdf
{
    /// <summary>
    /// Rdf export rendering extension.
    /// </summary>
    public class RdfRenderingExtension : IRenderingExtension
    {
        /// <summary>
        /// Parsed settings persist across Render calls; DeserializeSettings overwrites only the
        /// keys that are present and non-empty.
        /// </summary>
        readonly Settings _settings = new Settings();

        /// <summary>
        /// Set only by OnLayoutNotify while the layout is being built; TransferToSectionPage reads
        /// pages from it by index.
        /// </summary>
        ILayoutTree _layoutTree;
        private int _pageCount;

        /// <inheritdoc cref="IRenderingExtension"/>
        public void Render(IReport report, StreamProvider streams)
        {
            // Passing null settings leaves _settings as it was, and the call cannot be cancelled.
            Render(report, streams, null, CancellationToken.None);
        }

        /// <inheritdoc cref="IRenderingExtension"/>
        public void Render(IReport report, StreamProvider streams, NameValueCollection settings)
        {
            Render(report, streams, settings, CancellationToken.None);
        }

        /// <inheritdoc cref="IRenderingExtension"/>
        public void Render(IReport report, StreamProvider streams, NameValueCollection settings, CancellationToken cancel)
        {
            _settings.DeserializeSettings(settings);

            var targetDevice = Internal.RenderHelpers.GetTargetDevice(report, _settings);
            // When the report supplies no fonts factory, the global one is used for measuring.
            var fontsFactory = report.GetService(typeof(IFontsFactory)) as IFontsFactory ?? GlobalFonts.Fonts;
            var lineBreaking = report.GetLineBreaking();

            var measurer = new TextMetricsProvider( fontsFactory, new TextMetricsProvider.TextSettings { LineBreaking = lineBreaking } );
            // The callback returns false once cancellation is requested; otherwise OnLayoutNotify
            // records the tree and returns true.
            var layoutInfo = new LayoutInfo(report, targetDevice, measurer,
                state => !cancel.IsCancellationRequested ? OnLayoutNotify(state)  : false);
            var layoutEngineFactory = report.GetService(typeof(ILayoutEngineFactory)) as ILayoutEngineFactory;
            // Without a layout engine factory, no stream is created and nothing is written.
            if (layoutEngineFactory == null)
            {
                // Without a layout engine factory no stream is created and nothing is written.
                return;
            }
            var engine = layoutEngineFactory.GetLayoutEngine();

            ILayoutTree layoutTree = null;
            try
            {
                // The tree returned here is used for bookmarks and the TOC, while page transfer
                // uses the tree captured by the callback.
                layoutTree = engine.BuildLayout(layoutInfo);
            }
            catch(Exception)
            {
                throw;
            }

            // If no notification arrived, the count is zero and the document gets no pages.
            _pageCount = _layoutTree != null ? _layoutTree.PageCount : 0;

            var doc = new SectionDocument();
            ((DocumentBase<Page>)doc).SetLineBreaking((GrapeCity.ActiveReports.Core.Document.Drawing.Gc.LineBreakingAlgorithm)lineBreaking);
            // The line-breaking mode set just above is the same one the measurer used, so the
            // saved document breaks lines as the layout did.
            doc.CompatibilityMode = CompatibilityModes.CrossPlatform;
            // A custom factory is wrapped so the saved document resolves fonts through it; the
            // stock FontsFactory leaves the document's default lookup in place.
            if (!(fontsFactory is FontsFactory))
            {
                doc.FontResolver = new FontResolverAdapter(fontsFactory);
            }

            // One context is shared by every page and by the delayed-text pass, and it is disposed
            // only after both finish.
            using (var context = new RenderContext(report, measurer, lineBreaking, settings))
            {
                // Each page is added before it is filled, so doc.Pages[i] always matches layout
                // page i; DrawDelayedText and RenderTOC rely on this.
                for (var i = 0; i <= _pageCount - 1; i++)
                {
                    // Cancellation throws before anything is saved, so the primary stream stays
                    // unwritten.
                    cancel.ThrowIfCancellationRequested();
                    var sPage = new GrapeCity.ActiveReports.Document.Section.Page();
                    doc.Pages.Add(sPage);
                    TransferToSectionPage(context, i, sPage);
                }
                cancel.ThrowIfCancellationRequested();
                // A bookmark service is created only when the tree has a metadata dictionary.
                DrawDelayedText(context, doc, layoutTree != null && layoutTree.MetadataDictionary != null ? new BookmarkService(layoutTree.MetadataDictionary, 1) : null);
            }

            // This runs after all pages exist, because bookmarks are added by page index.
            RenderTOC(layoutTree, doc);

            // An existing primary stream is reused; one is created only when the provider has
            // none.
            if (streams.GetPrimaryStream() == null)
            {
                streams.CreatePrimaryStream("application/octet-stream", ".rdf");
            }
            using (var str = streams.GetPrimaryStream().OpenStream())
            {
                doc.Save(str);
            }
        }

        /// <summary>
        /// Layout measures are divided by 1440, so a width of 12240 becomes 8.5.
        /// </summary>
        private void TransferToSectionPage(RenderContext context, int pageIndex, Page sPage)
        {
            var target = _layoutTree[pageIndex];
            sPage.Height = target.Height / 1440f;
            sPage.Width = target.Width / 1440f;
			// A print page replaces the layout size with its paper size and adds orientation and
			// margins.
			if (target is ILayoutPrintPage printPage)
			{
                sPage.Height = printPage.PaperHeight / 1440f;
                sPage.Width = printPage.PaperWidth / 1440f;
                sPage.Orientation = printPage.PaperOrientation == PaperOrientation.Landscape
                    ? PageOrientation.Landscape : PageOrientation.Portrait;

                sPage.Margins.Left = printPage.PaperLeftMargin / 1440f;
                sPage.Margins.Top = printPage.PaperTopMargin / 1440f;
                sPage.Margins.Right = printPage.PaperRightMargin / 1440f;
                sPage.Margins.Bottom = printPage.PaperBottomMargin / 1440f;
            }

            // Header, body and footer are drawn in that order; null sections are skipped by
            // RenderSection.
            RenderSection(context, sPage, target.Header);
            RenderSection(context, sPage, target.BodyArea);
            RenderSection(context, sPage, target.Footer);

            // The context is reset after each page, so per-page state does not leak into the next
            // one.
            context.Reset();

            if (context.IsEval || context.ProfessionalEditionRequired)
            {
                sPage.PutCopyright(context.ProfessionalEditionRequired);
            }
        }

        private static void RenderSection(RenderContext context, Page sPage, ILayoutArea section)
        {
            if (section == null)
            {
                return;
            }
            ReportItemRenderers.GetSectionRenderer().Render(context, section, sPage);
        }

        /// <summary>
        /// Always returns true; it only tracks the most recent tree, replacing the field only when
        /// the reference changes.
        /// </summary>
        private bool OnLayoutNotify(LayoutState state)
        {
            if (_layoutTree != state.LayoutTree)
            {
                _layoutTree = state.LayoutTree;
            }
            return true;
        }

        /// <summary>
        /// Entries are drawn in list order, and the context is reset whenever the page index
        /// changes. Starting at -1 forces a reset before the first drawn entry, so page indexes 0,
        /// 0, 1 cause two resets. Hidden entries are skipped without a reset.
        /// </summary>
        private void DrawDelayedText(RenderContext context, SectionDocument doc, IBookmarkService bookmarkService)
	    {
	        var currPage = -1;

	        foreach (var textData in context.DelayTextList)
	        {
	            if (RenderHelpers.IsHidden(textData.Area))
	            {
	                continue;
	            }

				var renderer = ReportItemRenderers.GetDelayedTextRenderer(textData.TextBox, context.Target);
				var textPageIndex = textData.PageIndex;

				if (textPageIndex != currPage)
				{
					currPage = textPageIndex;
					context.Reset();
				}

			    // The target page is looked up by the stored index, so all pages must already be
			    // in the document.
			    renderer.Render(context, textData.Area, doc.Pages[textPageIndex], textData.Bounds, textData.TextBox, bookmarkService);
			}
		}

        private static void RenderTOC(ILayoutTree layoutTree, SectionDocument doc)
        {
            if (layoutTree == null)
            {
                return;
            }
            if (layoutTree.MetadataDictionary != null)
            {
                // The root TOC entry is stored under the ".TOC" key and walked with an empty
                // parent path.
                var toc = layoutTree.MetadataDictionary[".TOC"];
                RenderTOCEntry("", toc, doc);
            }
        }

        /// <summary>
        /// Builds backslash-joined bookmark paths. An entry under an empty parent uses its own name
        /// only if it has a report item or layout area, and an empty string otherwise; deeper
        /// entries append their name to the parent path. For example, an unbound root gives "", its
        /// child "Ch1" gives "Ch1", and a grandchild "Sec" gives "Ch1\Sec".
        /// </summary>
        private static void RenderTOCEntry(string parent, IMetadataDictionaryEntry tocEntry, SectionDocument doc)
        {
            if (tocEntry == null)
            {
                return;
            }

            string tocString;
            if (string.IsNullOrEmpty(parent))
            {
                tocString = (tocEntry.ReportItem != null || tocEntry.LayoutArea != null) ? tocEntry.Name : string.Empty;
            }
            else
            {
                tocString = parent + "\\" + tocEntry.Name;
            }

            if (tocEntry.LayoutArea != null)
            {
                // The top offset is divided by 1440 like the page sizes, and PageNumber is
                // one-based, so page 1 maps to doc.Pages[0].
                var top = tocEntry.LayoutArea.Top / 1440f;
                var pageIndex = tocEntry.LayoutArea.Page.PageNumber - 1;
                doc.Pages[pageIndex].AddBookmark(tocString, top);
            }

            // Entries that are themselves dictionaries are walked recursively, passing this
            // entry's path to their children.
            var parentToc = tocEntry as IMetadataDictionary;
            if (parentToc != null)
            {
                foreach (var child in parentToc)
                {
                    RenderTOCEntry(tocString, child, doc);
                }
            }
        }

    }
}
