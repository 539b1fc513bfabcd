/*
 * Scans a Visual Basic report script line by line, collects the namespaces named by Imports lines,
 * and returns the script with each such line turned into a comment by a leading apostrophe, so the
 * line count is unchanged. Unlike the C# parser, the keyword match ignores case and no terminator
 * is required. DefaultNamespaces returns a new array on every call, mixing Microsoft.VisualBasic
 * module names with common System namespaces.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Collections.Specialized;

namespace GrapeCity.ActiveReports.Internal
{
   internal sealed class VisualBasicScriptReferences : ScriptReferences
    {
        private const String IMPORT = "Imports ";

        public override IList<string> DefaultNamespaces
        {
            get
            {
                return new string[]
                {
                    "Microsoft.VisualBasic.Strings",
                    "Microsoft.VisualBasic.Information",
                    "Microsoft.VisualBasic.Interaction",
                    "Microsoft.VisualBasic.VBMath",
                    "Microsoft.VisualBasic.Financial",
                    "Microsoft.VisualBasic.Conversion",
                    "Microsoft.VisualBasic.ControlChars",
                    "Microsoft.VisualBasic.Constants",
                    "Microsoft.VisualBasic.DateAndTime",
                    "Microsoft.VisualBasic.Globals",
                    "System",
                    "System.Drawing",
                    "System.Diagnostics",
                    "System.Data",
                    "System.Collections",
                    "System.Collections.Generic"};
            }
        }

        /// <summary>
        /// Lines are joined with AppendLine between them and not after the last one, so a trailing
        /// newline in the input is dropped from the result.
        /// </summary>
        public override string Parse(string script, out StringCollection namespaces)
        {
            namespaces = new StringCollection();

            // A null or empty script is returned unchanged, together with an empty, non-null
            // namespaces collection.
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
                    if (line.StartsWith("'"))
                    {
                        // Lines whose trimmed text starts with an apostrophe are whole-line
                        // comments and pass through untouched.
                        localScript.Append(originalLine);
                        continue;
                    }

                    // The match ignores case, so `imports System.IO` and `IMPORTS System.IO` both
                    // count. The keyword must be followed by a space.
                    bool isValidImportLine = line.StartsWith(VisualBasicScriptReferences.IMPORT, StringComparison.InvariantCultureIgnoreCase);

                    // Everything from the first apostrophe on is dropped before the name is taken.
                    // For example, `Imports System.Text ' strings` gives "Imports System.Text ",
                    // and then the name "System.Text".
                    int commentPos = line.IndexOf("'");

                    if (commentPos != -1)
                        line = line.Substring(0, commentPos);

                    if (isValidImportLine)
                    {
                        // There is no terminator to strip, so only the 8-character prefix is
                        // removed and the rest is trimmed.
                        line = line.Substring(VisualBasicScriptReferences.IMPORT.Length);
                        line = line.Trim();

                        // Duplicates are skipped, compared case-sensitively, and the first
                        // occurrence keeps its position.
                        if (!namespaces.Contains(line))
                            namespaces.Add(line);

                        // The apostrophe goes in front of the original line, indentation included,
                        // which turns the whole line into a VB comment in the returned text.
                        localScript.Append("'");
                    }

                    localScript.Append(originalLine);
                }
            }

            return localScript.ToString();
        }
    }
}
