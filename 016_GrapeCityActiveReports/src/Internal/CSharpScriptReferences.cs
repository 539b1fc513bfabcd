/*
 * Scans a C# report script line by line, collects the namespaces named by `using X;` lines, and
 * returns the script with each such line commented out, so the line count is unchanged.
 * DefaultNamespaces returns a new fixed array on every call. ScriptReferences.Create returns this
 * class for the language "C#".
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Collections.Specialized;

namespace GrapeCity.ActiveReports.Internal
{
    internal sealed class CSharpScriptReferences : ScriptReferences
    {
        private const String USING = "using ";

        public override IList<string> DefaultNamespaces
        {
            get
            {
                return new string[]
                {
                    "System",
                    "System.Drawing",
                    "System.Diagnostics",
                    "System.Data",
                    "System.Collections",
                    "System.Collections.Generic"
                };
            }
        }

        /// <summary>
        /// Lines are joined with AppendLine between them and not after the last one, so "a\n" comes
        /// back as "a": ReadLine yields no final empty line.
        /// </summary>
        public override string Parse(string script, out StringCollection namespaces)
        {
            namespaces = new StringCollection();

            // A null or empty script is returned as it is, and namespaces is an empty collection,
            // never null.
            if (string.IsNullOrEmpty(script))
                return script;

            StringBuilder localScript = new StringBuilder();

            using (TextReader reader = new StringReader(script))
            {
                string line;
                bool firstLine = true;

                while ((line = reader.ReadLine()) != null)
                {
                    if (!firstLine)
                        localScript.AppendLine();
                    else
                        firstLine = false;

                    string originalLine = line;
                    line = line.Trim();

                    // check to see if this is a comment line
                    if (line.StartsWith("//"))
                    {
                        // Whole-line comments are copied unchanged, even when they contain text
                        // such as `using X;`.
                        localScript.Append(originalLine);
                        continue;
                    }

                    bool isValidUsingLine = line.StartsWith(CSharpScriptReferences.USING);

                    // A trailing // comment is cut off before the semicolon test, so `using
                    // System.Text; // note` still counts. The output keeps the original line,
                    // comment included.
                    int commentPos = line.IndexOf("//");

                    if (commentPos == -1)
                    {
                        isValidUsingLine = isValidUsingLine && line.EndsWith(";");
                    }
                    else
                    {
                        line = line.Substring(0, commentPos);
                        line = line.Trim();
                        isValidUsingLine = isValidUsingLine && line.EndsWith(";");
                    }

                    if (isValidUsingLine)
                    {
                        // This removes the `using ` prefix and the final semicolon. For example,
                        // `using  System.IO ;` gives " System.IO ", which becomes "System.IO"
                        // after Trim.
                        line = line.Substring(CSharpScriptReferences.USING.Length, line.Length - CSharpScriptReferences.USING.Length - 1);
                        line = line.Trim();

                        // Duplicates are skipped. StringCollection.Contains compares
                        // case-sensitively, so "System.IO" and "system.io" are both kept.
                        if (!namespaces.Contains(line))
                            namespaces.Add(line);

                        // The // goes in front of the original line, indentation included, so the
                        // directive no longer takes effect in the returned text.
                        localScript.Append("//");
                    }

                    localScript.Append(originalLine);
                }
            }

            return localScript.ToString();
        }
    }
}
