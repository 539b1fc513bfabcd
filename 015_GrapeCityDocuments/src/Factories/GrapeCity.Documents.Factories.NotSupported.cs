/*
 * Maps element names to delegates that build elements and creates a fresh element for a given
 * name. The static constructor fills one shared table once, and Create only reads it. A name
 * missing from the table yields null rather than an exception.
 */
using System;
using System.Collections.Generic;

namespace GrapeCity.Documents.Factories
{
    internal sealed class ElementFactory
    {
        /// <summary>
        /// Shared by all calls. It is filled once by the static constructor, and nothing in this
        /// class changes it afterward.
        /// </summary>
        private static readonly Dictionary<string, ElementCreator> creators;

        static ElementFactory()
        {
            // OrdinalIgnoreCase makes lookups ignore letter case without culture rules, so "A" and
            // "a" find the same entry. For the same reason, two keys that differ only in case
            // would make the initializer's Add throw during type initialization. Typed entries
            // pass their own key to the constructor, and the last six entries pass no argument.
            creators = new Dictionary<string, ElementCreator>(StringComparer.OrdinalIgnoreCase)
            {                { Keys.a, () => new TextElement(Keys.a) },
                { Keys.k, () => new TextElement(Keys.k) },
                { Keys.u, () => new TextElement(Keys.u) },
                { Keys.b, () => new NumberElement(Keys.b) },
                { Keys.l, () => new NumberElement(Keys.l) },
                { Keys.v, () => new NumberElement(Keys.v) },
                { Keys.c, () => new DateElement(Keys.c) },
                { Keys.m, () => new DateElement(Keys.m) },
                { Keys.w, () => new DateElement(Keys.w) },
                { Keys.j, () => new BoolElement(Keys.j) },
                { Keys.t, () => new BoolElement(Keys.t) },
                { Keys.ag, () => new BoolElement(Keys.ag) },
                { Keys.d, () => new ListElement(Keys.d) },
                { Keys.n, () => new ListElement(Keys.n) },
                { Keys.x, () => new ListElement(Keys.x) },
                { Keys.e, () => new ColorElement(Keys.e) },
                { Keys.o, () => new ColorElement(Keys.o) },
                { Keys.y, () => new ColorElement(Keys.y) },
                { Keys.ah, () => new LinkElement(Keys.ah) },
                { Keys.ai, () => new LinkElement(Keys.ai) },
                { Keys.aj, () => new LinkElement(Keys.aj) },
                { Keys.g, () => new ImageElement(Keys.g) },
                { Keys.q, () => new ImageElement(Keys.q) },
                { Keys.aa, () => new ImageElement(Keys.aa) },
                { Keys.h, () => new ShapeElement(Keys.h) },
                { Keys.r, () => new ShapeElement(Keys.r) },
                { Keys.ab, () => new ShapeElement(Keys.ab) },
                { Keys.i, () => new FontElement(Keys.i) },
                { Keys.s, () => new FontElement(Keys.s) },
                { Keys.ac, () => new FontElement(Keys.ac) },
                { Keys.f, () => new StyleElement(Keys.f) },
                { Keys.p, () => new StyleElement(Keys.p) },
                { Keys.z, () => new StyleElement(Keys.z) },
                { Keys.ad, () => new RowElement() },
                { Keys.ae, () => new CellElement() },
                { Keys.af, () => new PageElement() },
                { Keys.ak, () => new FooterElement() },
                { Keys.al, () => new HeaderElement() },
                { Keys.am, () => new TableElement() },
                { Keys.an, () => new BorderElement() },
            };
        }

        /// <summary>
        /// Takes no parameters, so each table entry chooses its own constructor arguments.
        /// </summary>
        private delegate Element ElementCreator();
        /// <summary>
        /// Each hit runs a lambda containing new, so every call returns a separate instance. An
        /// unknown name returns null, and a null name makes TryGetValue throw
        /// ArgumentNullException.
        /// </summary>
        public static Element Create(string name) => creators.TryGetValue(name, out var creator) ? creator() : null;
    }
}
