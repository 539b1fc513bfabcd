/*
 * Parses and rebuilds the semicolon-separated connection string of the XML provider. Keys match
 * case-insensitively to four fields: a document URI, inline XML, a transform URI and inline
 * transform text, and any other key throws. URI values end at the next semicolon. Inline XML may
 * contain semicolons, so those values are read tag by tag until the root element closes. ToString
 * writes the set fields back in key=value form.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;

using GrapeCity.ActiveReports.Core.DataProviders.Implementation;

namespace GrapeCity.BI.Data.DataProviders.Xml
{
    public class XmlConnectionString
    {
        private const string FileKey = "xmldoc";

        private const string DataKey = "xmldata";

        private const string XsltFileKey = "transformationdoc";

        private const string XsltDataKey = "transformationdata";

        public string Uri;

        public string Data;

        public string XsltUri;

        public string XsltData;

        public static XmlConnectionString FromString(string str)
        {
            XmlConnectionString r = new XmlConnectionString();
            // A null or empty string yields an instance with all four fields null.
            if (string.IsNullOrEmpty(str))
            {
                return r;
            }

            var quot = new[] { '\"' };
            var spaces = new[] { ' ', '\n', '\r', '\t' };
            var reader = new StringReader(str);

            while (reader.Peek() >= 0)
            {
                // Whitespace before the '=' is dropped, and reader.Read() then steps over the '='
                // itself.
                var key = reader.ReadUntil('=', false).TrimEnd(spaces);
                reader.Read();
                switch (key.ToLower())
                {
                    case FileKey:
                        // Surrounding quotes are removed, so xmldoc="a.xml" gives a.xml.
                        r.Uri = reader.ReadUntil(';', false).TrimEnd(spaces).Trim(quot);
                        break;
                    case XsltFileKey:
                        r.XsltUri = reader.ReadUntil(';', false).TrimEnd(spaces).Trim(quot);
                        break;
                    case DataKey:
                        r.Data = ReadData(reader).Trim(quot);
                        break;
                    case XsltDataKey:
                        r.XsltData = ReadData(reader).Trim(quot);
                        break;
                    default:
                        throw XmlDataProviderException.InvalidKeyError(key);
                }

                // Skips past the separator so the loop restarts at the next key.
                reader.ReadUntil(';', true);
            }

            return r;
        }

        private static string ReadData(StringReader sr)
        {
            var res = new StringBuilder();
            sr.SkipWhitespace();
            // An opening quote is kept here and removed later by the caller's Trim. At end of
            // input Peek returns -1, whose char value matches neither '"' nor '<', so this test
            // and the loop below stop.
            if ((char) sr.Peek() == '\"')
            {
                res.Append((char) sr.Read());
            }

            // Reads consecutive top-level nodes. For each element that opens a body, the body up
            // to its matching end tag is appended too, and the whitespace between nodes is kept.
            while ((char) sr.Peek() == '<')
            {
                var nodeStart = ReadCommonNode(sr);

                res.Append(nodeStart.RawText);

                if (!nodeStart.IsSelfClosing && !nodeStart.IsDeclaration && !nodeStart.IsClosingTag)
                {
                    res.Append(ReadChildrenNodes(nodeStart.TagName, sr));
                }

                res.Append(sr.SkipWhitespace());
            }

            return res.ToString();
        }

        private static XmlTag ReadCommonNode(StringReader sr)
        {
            var r = (char) sr.Peek();
            if (r != '<')
            {
                throw new Exception(string.Format("Unexpected symbol {0}", r));
            }

            return new XmlTag(sr.ReadUntil('>', true));
        }

        private static string ReadChildrenNodes(string nodeName, StringReader sr)
        {
            var result = new StringBuilder();
            // Counts nested elements that share the parent's name, so an inner one cannot end the
            // scan early. For nodeName a and input <a><b/></a></a>, the inner <a> raises count to
            // 1, its </a> lowers it to 0, and the next </a> ends the loop.
            var count = 0;
            while (sr.Peek() >= 0)
            {
                result.Append(sr.ReadUntil('<', false));
                var node = ReadCommonNode(sr);
                result.Append(node.RawText);

                // A tag with no name, such as <>, cannot be matched and is rejected.
                if (node.TagName == null)
                {
                    throw XmlDataProviderException.InvalidXmlDataError("Source xml is not valid");
                }

                // Names compare case-insensitively, and a self-closing tag of the same name leaves
                // the depth unchanged.
                if (string.Equals(node.TagName, nodeName, StringComparison.OrdinalIgnoreCase))
                {
                    if (node.IsClosingTag)
                    {
                        if (count == 0)
                        {
                            break;
                        }

                        count--;
                    }
                    else if (!node.IsSelfClosing)
                    {
                        count++;
                    }
                }
            }

            return result.ToString();
        }

        public override string ToString()
        {
            // Uri and Data are written whenever they are non-null, even if empty, while the
            // transform keys need non-empty values; values are not quoted again. For example, Uri
            // a.xml with XsltUri t.xsl gives xmldoc=a.xml;transformationdoc=t.xsl.
            return string.Join(";", (new[]
            {
                Uri == null ? null : FileKey + "="+Uri ,
                Data == null ? null : DataKey + "="+Data ,
                !string.IsNullOrEmpty(XsltUri) ? XsltFileKey + "="+XsltUri : null,
                !string.IsNullOrEmpty(XsltData) ? XsltDataKey + "="+XsltData : null
            }).Where(i => i != null).ToArray());
        }

        /// <summary>
        /// Classifies one raw tag string by its leading and trailing characters.
        /// </summary>
        private class XmlTag
        {
            private string _node;

            private string _nodeName;

            public string RawText
            {
                get => _node;
                private set => _node = value;
            }

            public string TagName
            {
                get => _nodeName;
                private set => _nodeName = value;
            }

            public bool IsDeclaration => RawText.StartsWith("<!DOCTYPE", StringComparison.OrdinalIgnoreCase);

            /// <summary>
            /// Comments count as closing tags, so ReadData does not look for a body after them.
            /// </summary>
            public bool IsClosingTag => RawText.StartsWith("</") || RawText.StartsWith("<!--");

            public bool IsSelfClosing => RawText.EndsWith("/>");

            public XmlTag(string node)
            {
                RawText = node;
                // The name is the first piece between '<', '?', '/', '>' and spaces: <Item id="1">
                // and </Item> both give Item, and <br/> gives br.
                TagName = node.Split(new[] { '<', '?', '<', '/', '>', ' ' }).FirstOrDefault(i
                    => !string.IsNullOrEmpty(i));
            }
        }
    }
}
