using System.Collections.Generic;
using System.Reflection;

namespace GrapeCity.ActiveReports.Core.Scripting
{
    /// <summary>
    /// Compiles the source code of a report script into an assembly.
    /// </summary>
    public interface ScriptCompilerBase
    {
        bool TryCompile(Language language, string sourceCode, string[] references, out Assembly assembly, out IEnumerable<CompilationResult> compilationResults, bool enableDebug);
    }
}
