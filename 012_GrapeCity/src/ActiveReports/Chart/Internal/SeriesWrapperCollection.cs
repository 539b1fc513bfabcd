/*
 * Keeps a typed list of SeriesWrapper objects on top of CollectionBase. The indexer casts each
 * stored item back to SeriesWrapper, and Add, Remove and IndexOf pass straight to the underlying
 * list, which matches items by Equals.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace ActiveReports.Chart.Internal
{
    internal class SeriesWrapperCollection : CollectionBase
    {
        public SeriesWrapper this[int index]
        {
            get
            {
                return (SeriesWrapper)List[index];
            }
            set
            {
                List[index] = value;
            }
        }

        public int Add(SeriesWrapper anObject)
        {
            return List.Add(anObject);
        }

        public void Remove(SeriesWrapper wrapper)
        {
            List.Remove(wrapper);
        }

        public int IndexOf(SeriesWrapper wrapper)
        {
            return List.IndexOf(wrapper);
        }
    }
}
