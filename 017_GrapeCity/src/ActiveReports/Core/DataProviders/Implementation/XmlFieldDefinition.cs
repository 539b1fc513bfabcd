/*
 * Describes one reader column: the kind of node it maps to, the compiled XPath that fetches its
 * value relative to a row node, its reported type and display name, and, for nested data sets, the
 * child columns. Nothing but the contents of Children can change after construction.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Xml.XPath;

using GrapeCity.BI.Data.DataProviders.Xml;

namespace GrapeCity.ActiveReports.Core.DataProviders.Implementation
{
    [DebuggerDisplay("Field: {FullFieldName}")]
    internal class XmlFieldDefinition
    {
        private NodeKind nodeKind;
        private XPathExpression expression;
        private Type fieldType;
        private string fullFieldName;
        /// <summary>
        /// Never null; for child-data-set fields these become the columns of the nested reader.
        /// </summary>
        public readonly List<XmlFieldDefinition> Children;

        public NodeKind NodeKind => nodeKind;

        public XPathExpression Expression => expression;

        public Type FieldType => fieldType;

        public string FullFieldName => fullFieldName;

        /// <summary>
        /// With no expression, the node name itself is compiled as a relative XPath, so
        /// CreateSingleValue("Price") reads the Price child as a string.
        /// </summary>
        public static XmlFieldDefinition CreateSingleValue(string nodeName, XPathExpression xPathExpression = null)
        {
            return new XmlFieldDefinition(NodeKind.SingleValue, xPathExpression ?? XPathExpression.Compile(nodeName), typeof(string), nodeName);
        }

        public XmlFieldDefinition(NodeKind nodeKind, XPathExpression xPathExp, Type fieldType, string fullFieldName, List<XmlFieldDefinition> childFields = null)
        {
            this.nodeKind = nodeKind;
            expression = xPathExp;
            this.fieldType = fieldType;
            this.fullFieldName = fullFieldName;
            Children = childFields ?? new List<XmlFieldDefinition>();
        }
    }
}
