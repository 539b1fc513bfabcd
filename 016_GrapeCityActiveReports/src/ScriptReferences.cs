using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Collections;
using System.Collections.Specialized;
using GrapeCity.ActiveReports.Internal;

namespace GrapeCity.ActiveReports
{
	/// <summary>
    /// Manages the namespaces imported by report scripts.
	/// </summary>
    public abstract class ScriptReferences
    {
        /// <summary>
        /// Custom namespaces are kept in insertion order, with no duplicates. Matching is ordinal
        /// and case-sensitive.
        /// </summary>
        private readonly IList<string> _namespaces;
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ScriptReferences"/> class.
        /// </summary>
        protected ScriptReferences()
        {
            this._namespaces = new List<string>();
        }

        #endregion

        #region Factory Members
        /// <summary>
        /// Only the exact strings "C#" and "VB.NET" are accepted. Any other value, including null
        /// or different casing, throws.
        /// </summary>
        internal static ScriptReferences Create(string language)
        {
            switch (language)
            {
                case "C#":
                    return new CSharpScriptReferences();

                case "VB.NET":
                    return new VisualBasicScriptReferences();

                default:
                    throw new ArgumentOutOfRangeException("language");
            }
        }
        #endregion

        #region Namespaces

        /// <summary>
        /// Gets, as a read-only list, this object's custom namespace members.
        /// </summary>
        /// <value>A System.Collections.Generic.IList of strings representing 
        /// the custom namespaces.</value>
        [Browsable(false)]
        public IList<string> CustomNamespaces
        {
            // A new read-only wrapper is made on each call. It is a view over the live list, so
            // namespaces added later show through it.
            get { return new System.Collections.ObjectModel.ReadOnlyCollection<string>(this._namespaces); }
        }

        /// <summary>
        /// Gets, as a read-only list, this object's default namespace members.
        /// </summary>
        /// <value>A System.Collections.Generic.IList of strings representing 
        /// the default namespaces that will be imported into any scripting
        /// blocks contained in a report.</value>
        [Browsable(false)]
        public abstract IList<string> DefaultNamespaces { get; }

        /// <summary>
        /// Returns the index of the namespace whether it was just added or already present. Both
        /// null and empty throw ArgumentNullException.
        /// </summary>
        internal int Add(string ns)
        {
            if (string.IsNullOrEmpty(ns))
                throw new ArgumentNullException("ns");

            if (!(this._namespaces.Contains(ns)))
                this._namespaces.Add(ns);

            return this._namespaces.IndexOf(ns);
        }

        /// <summary>
        /// Elements are added one at a time. A null or empty element throws partway through,
        /// leaving the earlier elements added.
        /// </summary>
        internal void AddRange(string[] namespaces)
        {
            if (namespaces == null)
                throw new ArgumentNullException("namespaces"); ;

            foreach (string ns in namespaces)
                this.Add(ns);
        }

        /// <summary>
        /// Clears all custom namespace members from this object.
        /// </summary>
        internal void Clear()
        {
            this._namespaces.Clear();
        }

        /// <summary>
        /// Removes a specified string member from this object's list of custom namespaces.
        /// </summary>
        /// <param name="nameSpace">The namespace to remove.</param>
        internal void Remove(string nameSpace)
        {
            // Removing a namespace that is not in the list does nothing.
            if (string.IsNullOrEmpty(nameSpace))
                throw new ArgumentException("input string is  null or empty");

            this._namespaces.Remove(nameSpace);
        }
        
        /// <summary>
        /// Removes a specified namespace member from this object's custom namespace list
        /// by the element's index position.
        /// </summary>
        /// <param name="index">The zero-based index of the custom namespace member to remove.</param>
        /// <exception cref="System.IndexOutOfRangeException">Thrown if the supplied
        /// index is less than zero or greater than or equal to the current count of custom namespace
        /// members.</exception>
        internal void RemoveAt(int index)
        {
            // Valid indexes run from zero to Count - 1. Anything outside that range throws before
            // the list is touched.
            if (index < 0 || index >= this._namespaces.Count)
                throw new IndexOutOfRangeException("Index is is either < 0 or >= the collection count");

            this._namespaces.RemoveAt(index);
        }

        /// <summary>
        /// Gets the number of custom namespaces in this object's custom namespace collection.
        /// </summary>
        internal int Count
        {
            get { return this._namespaces.Count; }
        }

        /// <summary>
        /// Gets the value of the custom namespace member residing
        /// at the specified index position, starting at zero.
        /// </summary>
        /// <param name="index">The zero-based index of the member to return.</param>
        /// <exception cref="System.IndexOutOfRangeException">Thrown if the supplied
        /// index is negative or greater than or equal to the current count of members
        /// in custom namespaces.</exception>
        internal string this[int index]
        {
            get
            {
                if (index < 0 || index >= this._namespaces.Count)
                    throw new IndexOutOfRangeException("Index is is either < 0 or >= the collection count");

                return this._namespaces[index];
            }
        }

        #endregion

        /// <summary>
        /// Extracts the namespace imports from the supplied script.
        /// </summary>
        /// <param name="script">The script to parse.</param>
        /// <param name="namespaces">A StringCollection of namespaces that should be imported for this script</param>
        /// <returns>The script with its namespace import lines commented out.</returns>
        public abstract string Parse(string script, out StringCollection namespaces);

        /// <summary>
        /// Returns a string representation of all custom namespaces in this collection.
        /// </summary>
        public override String ToString()
        {
            StringBuilder builder = new StringBuilder();

            foreach (string ns in this._namespaces)
                builder.Append(ns + "\\r\\n");

            return builder.ToString();
        }
    }
}
