/*
 * Gives each item a generated bookmark name the first time one is requested and returns that same
 * name afterwards, keyed by the item in a dictionary.
 */
using System;
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.Rendering.Bookmarks
{
    internal sealed class TocBookmarkRegistry
    {
        internal readonly System.Collections.Generic.IDictionary<Object, System.String> bookmarks
            = new System.Collections.Generic.Dictionary<Object, System.String>();

        public System.String GetOrCreateBookmark(Object item)
        {
            var a = GetBookmark(item);
            if (!System.String.IsNullOrEmpty(a))
            {
                return a;
            }
            // The counter is incremented before use, so the first name is "__toc-" followed by one
            // more than the counter's starting value.
            counter++;
            a = "__toc-" + counter;
            bookmarks.Add(item, a);
            return a;
        }

        public System.String GetBookmark(Object item)
        {
            // Returns null for an unregistered item, which GetOrCreateBookmark treats as missing.
            bookmarks.TryGetValue(item, out var a);
            return a;
        }

        private System.Int32 counter = 1234;
    }
}
