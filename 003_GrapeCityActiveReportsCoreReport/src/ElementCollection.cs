/*
 * An ordered list of drawables with stack and queue operations, plus drawing, point testing and
 * filtering. Push and _unshift skip null, and _shift and Pop return null when the list is empty.
 * _flush draws items in list order and stops right after the first item that reports it is cut
 * off. contains walks the list the same way and stops at that same item. _filter wraps the given
 * delegate and returns the items it accepts.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class ElementCollection : IViewCollection, IInterfaceQuery
    {
        private readonly System.Collections.Generic.List<IDrawable> items = new System.Collections.Generic.List<IDrawable>();

        /// <summary>
        /// A null array is accepted and gives an empty collection; null entries are dropped by
        /// Push.
        /// </summary>
        public ElementCollection(params IDrawable[] drawables)
        {
            if (drawables != null)
            {
                for (int index = 0; index < drawables.Length; index += 1)
                {
                    IDrawable drawable = drawables[index];
                    Push(drawable);
                }
            }
        }

        public void Push(IDrawable drawable)
        {
            if (drawable != null)
            {
                ArrayExtensions.Push<IDrawable>(items, new IDrawable[] { drawable });
            }
        }

        /// <summary>
        /// Inserts at the front, so it is the next item _shift returns and the first one _flush
        /// draws.
        /// </summary>
        public void _unshift(IDrawable drawable)
        {
            if (drawable != null)
            {
                ArrayExtensions.unshift<IDrawable>(items, new IDrawable[] { drawable });
            }
        }

        public IDrawable _shift()
        {
            if (items.Count > 0)
            {
                return ArrayExtensions.shift<IDrawable>(items);
            }
            return null;
        }

        public IDrawable Pop()
        {
            if (items.Count > 0)
            {
                return ArrayExtensions.Pop<IDrawable>(items);
            }
            return null;
        }

        /// <summary>
        /// Removes only the first entry that is the same reference. Any duplicates after it stay,
        /// and a drawable that is not in the list changes nothing.
        /// </summary>
        public void _delete(IDrawable drawable)
        {
            for (int index = 0; index < items.Count; index += 1)
            {
                if (ReferenceEquals(ArrayExtensions.Get<IDrawable>(items, index), drawable))
                {
                    ArrayExtensions.splice<IDrawable>(items, new System.Nullable<int>(index), new System.Nullable<int>(1), System.Array.Empty<IDrawable>());
                    return;
                }
            }
        }

        /// <summary>
        /// Returned as a double; the result is −1 when the drawable is not in the list.
        /// </summary>
        public double _indexOf(IDrawable drawable)
        {
            return ArrayExtensions.indexOf<IDrawable>(items, drawable);
        }

        /// <summary>
        /// _cutOff is read before Draw, so the item that cuts off is still drawn and every item
        /// after it is skipped.
        /// </summary>
        public void _flush(IRenderSurface surface, IRenderState state)
        {
            using (System.Collections.Generic.List<IDrawable>.Enumerator enumerator = items.GetEnumerator())
            {
                for (; enumerator.MoveNext(); )
                {
                    IDrawable drawable = enumerator.Current;
                    bool cutOff = drawable._cutOff();
                    drawable.Draw(surface, state);
                    if (cutOff)
                    {
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Returns true at the first item containing the point. At a cut-off item it returns that
        /// item's own answer and looks no further. For example, with A (no hit), B (cut off, no
        /// hit) and C (hit), the result is false. _contains is called on every item visited,
        /// cut-off or not.
        /// </summary>
        public bool contains(IPoint point)
        {
            using (System.Collections.Generic.List<IDrawable>.Enumerator enumerator = items.GetEnumerator())
            {
                for (; enumerator.MoveNext(); )
                {
                    IDrawable drawable = enumerator.Current;
                    bool cutOff = drawable._cutOff();
                    bool isContained = drawable._contains(point);
                    if (cutOff)
                    {
                        return isContained;
                    }
                    if (!isContained)
                    {
                        continue;
                    }
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The delegate is wrapped in a helper object so it can be passed where a
        /// Func&lt;IDrawable, bool&gt; is expected.
        /// </summary>
        public System.Collections.Generic.List<IDrawable> _filter(ViewFilter filter)
        {
            ElementCollection.FilterPredicate matcher = new ElementCollection.FilterPredicate();
            matcher.predicate = filter;
            return ArrayExtensions.filter<IDrawable>(items, new System.Func<IDrawable, bool>(matcher.Matches));
        }

        public IInterfaceQuery queryInterface(string name)
        {
            return null;
        }

        private sealed class FilterPredicate
        {
            public ViewFilter predicate;

            public FilterPredicate()
            {
            }

            internal bool Matches(IDrawable drawable)
            {
                return predicate.Invoke(drawable);
            }
        }
    }
}
