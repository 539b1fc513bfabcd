/*
 * Exposes an XPath node set as a forward-only data reader. Each Read moves the shared iterator to
 * the next node and keeps it as the current row, and column values come from evaluating each
 * field's XPath against that node. Columns come from the supplied field definitions, and names not
 * among them are resolved on demand from the current or first node and then appended.
 * Child-data-set fields produce nested readers over sub-node-sets, with the field's children as
 * their columns.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Diagnostics;
using System.Xml;
using System.Xml.XPath;

using GrapeCity.BI.Data.DataProviders.DataProviders;
using GrapeCity.BI.Data.DataProviders.Xml;

namespace GrapeCity.ActiveReports.Core.DataProviders.Implementation
{
    internal sealed class XmlDataReader : TextDbDataReader
    {
        /// <summary>
        /// Only Read advances this iterator, while HasRows and ResolveOrdinal work on clones so the
        /// row position is untouched.
        /// </summary>
        private readonly XPathNodeIterator iterator;

        /// <summary>
        /// Optional callback that Dispose(true) runs and then clears, so it fires at most once.
        /// </summary>
        private Action disposeHandler;

        /// <summary>
        /// Null until the first successful Read, and every value lookup requires it; after Read
        /// returns false it stays on the last node.
        /// </summary>
        private XPathNavigator navigator;

        /// <summary>
        /// Null when none was passed; it is handed to FieldResolver and to every child reader.
        /// </summary>
        private readonly XmlNamespaceManager namespaceManager;

        /// <summary>
        /// Null when no field definitions were given. Then FieldCount is 0, GetName gives an empty
        /// string, GetFieldType gives object, GetValue returns null and GetOrdinal returns -1;
        /// Dispose also sets it to null.
        /// </summary>
        private FieldList fieldList;

        private readonly bool hasRows;


        internal XmlDataReader(XPathNodeIterator iterator, XmlNamespaceManager nsManager, IEnumerable<XmlFieldDefinition> fields, Action handler = null)
        {
            this.iterator = iterator ?? throw new ArgumentNullException(nameof(iterator));
            // Probes a clone so the real iterator still sits before the first node and the first
            // Read returns it.
            hasRows = iterator.Clone().MoveNext();
            disposeHandler = handler;
            
            if (nsManager != null)
            {
                namespaceManager = nsManager;
                Trace.TraceInformation("Namespaces detected");
            }

            if (fields != null)
            {
                fieldList = new FieldList();
                foreach (XmlFieldDefinition field in fields)
                {
                    fieldList.Add(field);
                }
            }
        }

        public override bool Read()
        {
            bool flag = iterator.MoveNext();
            if (flag) {
                navigator = iterator.Current;
            }
            return flag;
        }
        
        private XmlFieldDefinition GetField(int i)
        {
            return fieldList[i];
        }

        public override Type GetFieldType(int i)
        {
            if (fieldList == null)
            {
                return typeof(object);
            }
            return GetField(i).FieldType;
        }

        public override string GetName(int i)
        {
            if (fieldList == null)
            {
                return "";
            }
            return GetField(i).FullFieldName;
        }

        public override int GetOrdinal(string name)
        {
            if (fieldList == null)
            {
                Trace.TraceInformation("No fields in this datareader");
                return -1;
            }
            if (name == null) {
                throw new ArgumentNullException("name");
            }
            // A negative result means the name is not yet a known column, so it is resolved and
            // added, and later lookups find it directly.
            int num = fieldList[name];
            if (num >= 0)
            {
                return num;
            }

            return ResolveOrdinal(name);
        }

        private int ResolveOrdinal(string name)
        {
            // Before any Read, the first node of a cloned iterator serves as the sample node; with
            // an empty set the navigator passed on stays null.
            XPathNavigator xPathNavigator = navigator;
            if (xPathNavigator == null)
            {
                XPathNodeIterator xPathNodeIterator = iterator.Clone();
                if (xPathNodeIterator.MoveNext())
                {
                    xPathNavigator = xPathNodeIterator.Current;
                }
            }

            XmlFieldDefinition field = FieldResolver.ResolveField(name, xPathNavigator, namespaceManager);
            return fieldList.Add(field);
        }

        public override int FieldCount => fieldList?.Count ?? 0;

        /// <summary>
        /// True when the node set held at least one node at construction.
        /// </summary>
        public override bool HasRows => hasRows;

        protected override DbDataReader GetDbDataReader(int i)
        {
            if (fieldList == null)
            {
                return null;
            }

            XmlFieldDefinition field = GetField(i);
            if (navigator == null)
            {
                throw new InvalidOperationException("Invalid position in set, please read data first");
            }

            // Only child-data-set fields carry a nested node set, so other kinds are refused here.
            if (field.NodeKind != NodeKind.ChildDataSet)
            {
                throw new InvalidOperationException("Field is not a DataReader");
            }
            return CreateChildReader(field);
        }

        public override object GetValue(int i)
        {
            if (fieldList == null)
            {
                return null;
            }

            XmlFieldDefinition field = GetField(i);
            if (navigator == null)
            {
                throw new InvalidOperationException("Invalid position in set, please read data first");
            }

            object result;
            // Child sets give a nested reader, value arrays give a string array, and every other
            // kind gives the XPath result for the current node.
            switch (field.NodeKind)
            {
                case NodeKind.ChildDataSet:
                    result = CreateChildReader(field);
                    break;
                case NodeKind.ArrayOfValues:
                    result = SelectValues(field.Expression);
                    break;
                default:
                    result = EvaluateValue(field.Expression);
                    break;
            }
            return result;
        }

        private string[] SelectValues(XPathExpression xPathExpression)
        {
            XPathNodeIterator xPathNodeIterator = navigator.Select(xPathExpression);
            // Sized from Count, then filled in document order with each node's string value; when
            // nothing matches, the array is empty.
            string[] array = new string[xPathNodeIterator.Count];
            int num = 0;
            while (xPathNodeIterator.MoveNext())
            {
                array[num] = xPathNodeIterator.Current.Value;
                num++;
            }

            return array;
        }

        private DbDataReader CreateChildReader(XmlFieldDefinition field)
        {
            // The child's rows are the nodes the field's expression selects relative to the
            // current row; it shares the namespace manager but gets no dispose callback.
            return new XmlDataReader(navigator.Select(field.Expression), namespaceManager, field.Children);
        }

        private object EvaluateValue(XPathExpression xPathExpression)
        {
            // Shortcut: when the expression equals the current node's local name, as with Price on
            // a <Price> row, the node's own text is returned instead of searching for a Price
            // child.
            if (xPathExpression.Expression == navigator.LocalName)
            {
                return navigator.Value;
            }

            // Evaluate yields a string, number or boolean, which is returned as is, or a node set,
            // of which only the first node's text is used; an empty node set yields null.
            object value = navigator.Evaluate(xPathExpression);
            if (!(value is XPathNodeIterator xPathNodeIterator))
            {
                return value;
            }

            return !xPathNodeIterator.MoveNext() ? null : xPathNodeIterator.Current.Value;
        }

        /// <summary>
        /// Left empty so that Close does not reach the base version, which throws
        /// NotSupportedException; cleanup happens in Dispose.
        /// </summary>
        public override void Close()
        {
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            if (disposing)
            {
                // Cleared after the call so a repeated Dispose does not invoke it again; fields
                // and navigator are dropped too, so GetValue then returns null.
                disposeHandler?.Invoke();
                disposeHandler = null;
                fieldList = null;
                navigator = null;
            }
        }

    }
}
