using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace GrapeCity.ActiveReports.Core.Scripting
{
    /// <summary>
    /// Compiles C# and VB.NET script code in memory through the CodeDom providers of the framework.
    /// References that are not on this machine are left out; a reference given by file name alone
    /// is looked up by the compiler in the framework directory.
    /// </summary>
    public static class CodeCompiler
    {
        public static bool TryCompile(Language language, string sourceCode, string[] references, AssemblyLoader assemblyLoader, out Assembly assembly, out IEnumerable<CompilationResult> compilationResults, bool enableDebug)
        {
            var usable = references.Where(r => !Path.IsPathRooted(r) || File.Exists(r))
                .GroupBy(r => Path.GetFileName(r), StringComparer.OrdinalIgnoreCase).Select(g => g.First()).ToArray();
            assemblyLoader.AddReferences(usable);
            var parameters = new CompilerParameters(usable)
            {
                GenerateInMemory = true,
                GenerateExecutable = false,
                IncludeDebugInformation = enableDebug
            };
            using (CodeDomProvider provider = language == Language.VB ? (CodeDomProvider)new Microsoft.VisualBasic.VBCodeProvider() : new Microsoft.CSharp.CSharpCodeProvider())
            {
                var results = provider.CompileAssemblyFromSource(parameters, sourceCode);
                compilationResults = results.Errors.Cast<CompilerError>()
                    .Select(e => new CompilationResult(e.ErrorText, e.IsWarning ? Severity.Warning : Severity.Error, e.Line))
                    .ToList();
                assembly = results.Errors.HasErrors ? null : results.CompiledAssembly;
                return assembly != null;
            }
        }
    }
}
