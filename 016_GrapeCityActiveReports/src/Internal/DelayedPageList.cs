using System;
using System.Collections.Generic;
using System.Linq;
using GrapeCity.ActiveReports.Document.Section;

namespace GrapeCity.ActiveReports.Internal
{
    /// <summary>
    /// The pages of a running report on their way into its document. A page that still waits for values known
    /// only later (page counts, grand totals) is held, and so is every page after it, so that pages enter the
    /// document in order; each page entering raises <see cref="PageAdded"/>.
    /// </summary>
    internal sealed class DelayedPageList : IDisposable
    {
        private readonly Pages _pages;
        private readonly List<Page> _waiting = new List<Page>();
        private readonly Dictionary<Page, int> _fixUps = new Dictionary<Page, int>();

        public DelayedPageList(Pages pages)
        {
            _pages = pages;
        }

        /// <summary>Raised when a page enters the document.</summary>
        public event Action<Page> PageAdded;

        /// <summary>The pages output so far, in the document or waiting.</summary>
        public int PageCount => _pages.Count + _waiting.Count;

        public void OutputPage(Page page)
        {
            _waiting.Add(page);
            Release();
        }

        /// <summary>The page waits for one more value.</summary>
        public void AddFixUp(Page page)
        {
            _fixUps.TryGetValue(page, out int count);
            _fixUps[page] = count + 1;
        }

        /// <summary>A value the page waited for is drawn on it.</summary>
        public void RemoveFixUp(Page page)
        {
            if (!_fixUps.TryGetValue(page, out int count))
                return;
            if (count <= 1)
                _fixUps.Remove(page);
            else
                _fixUps[page] = count - 1;
            Release();
        }

        /// <summary>Puts every page in the document, waiting or not (the report has ended).</summary>
        public void Flush()
        {
            _fixUps.Clear();
            Release();
        }

        private void Release()
        {
            while (_waiting.Count > 0 && !_fixUps.ContainsKey(_waiting[0]))
            {
                var page = _waiting[0];
                _waiting.RemoveAt(0);
                _pages.Add(page);
                PageAdded?.Invoke(page);
            }
        }

        public void Dispose()
        {
            _waiting.Clear();
            _fixUps.Clear();
        }
    }
}
