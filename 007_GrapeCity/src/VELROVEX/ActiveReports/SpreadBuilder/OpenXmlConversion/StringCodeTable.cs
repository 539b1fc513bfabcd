using System;
using System.Collections.Generic;
using System.Linq;

namespace VELROVEX.ActiveReports.SpreadBuilder.OpenXmlConversion
{
    /// <summary>
    /// Assigns each distinct string a stable integer code. Adding an equal string again returns the
    /// code it was first given.
    /// </summary>
    internal class StringCodeTable
    {
        System.Collections.Specialized.StringCollection items;
        IDictionary<string, int> lookup;

        /// <summary>
        /// This only sets the lookup's initial capacity. The table grows past it as needed.
        /// </summary>
        const int InitialCapacity = 151;

        public StringCodeTable()
        {
            lookup = new Dictionary<string, int>(InitialCapacity);
            items = new System.Collections.Specialized.StringCollection();
        }

        /// <summary>
        /// Adds a items to the table, and returns a code;
        /// </summary>
        /// <param name="entry">An item string</param>
        /// <returns>A string code that can be used to look up the item later in the table</returns>
        public int Add(string entry)
        {
            // Null is rejected because a Dictionary cannot use a null key.
            if(entry == null)
            {
                throw new ArgumentNullException(nameof(entry));
            }
            int code;
            // Duplicates are found with the dictionary's default ordinal, case-sensitive
            // comparison, so "A" and "a" get separate codes.
            if (lookup.TryGetValue(entry, out code))
            {
                code = MapIndexToCode(code);
                return code;
            }

            // The item is appended to the list before its index is recorded in lookup. Index and
            // code must stay equal to list position, since the indexer reads items by that index.
            int index = items.Add(entry);
            lookup.Add(entry, index);
            return MapIndexToCode(index);
        }

        /// <summary>
        /// Gets item by code value
        /// </summary>
        public string this[int stringCode]
        {
            get
            {
                return items[MapCodeToIndex(stringCode)];
            }
        }

        /// <summary>
        /// Gets a sealed array of all item codes.
        /// </summary>
        /// <returns>The requested array</returns>
        public int[] StringCodes
        {
            get
            {
                // Builds a new array on each call, holding the codes 0..Count-1 in insertion
                // order. For three strings this gives [0, 1, 2].
                return Enumerable.Range(0, items.Count).Select(ToCode).ToArray();
            }
        }
        /// <summary>
        /// Gets all string values in the table, in the order in which they were added.
        /// </summary>
        public System.Collections.Specialized.StringCollection Values { get { return items; } }

        /// <summary>
        /// Releases a code from previously being added by a call to <see cref="Add"/>.
        /// </summary>
        /// <param name="code">code value previously by a call to <see cref="Add"/></param>
        public void Release(int code)
        {

        }

        /// <summary>
        /// Code and index are currently the same number. Every conversion goes through these
        /// methods so the two remain consistent.
        /// </summary>
        public int MapCodeToIndex(int code)
        {
            return code;
        }

        int MapIndexToCode(int a)
        {
            return a;
        }

        int ToCode(int a)
        {
            return MapIndexToCode(a);
        }
    }
}
