/*
 * TryCompile cleans the reference list and gives it to the caller's AssemblyLoader, which lets the
 * compiled script resolve those assemblies at run time for as long as the loader lives. It then
 * sends VB source to TryCompileVisualBasic and all other source to CodeDom. Both paths turn
 * compiler messages into CompilationResult lists, and both give a null assembly and false when any
 * error is reported.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.VisualBasic;

namespace GrapeCity.ActiveReports.Core.Scripting
{
    /// <summary>
    /// Compiles C# and VB.NET script code in memory: C# through the CodeDom provider of the framework, VB.NET
    /// through the Roslyn compiler (Mono has no VB compiler behind its CodeDom provider). References that are
    /// not on this machine are left out; a reference given by file name alone is looked up in the framework
    /// directory.
    /// </summary>
    public static class CodeCompiler
    {
        public static bool TryCompile(Language language, string sourceCode, string[] references, AssemblyLoader assemblyLoader, out Assembly assembly, out IEnumerable<CompilationResult> compilationResults, bool enableDebug)
        {
            // Rooted paths missing from disk are dropped, but bare names are kept; among
            // references with the same file name (case aside), only the first survives, so
            // "C:\a\X.dll" and "D:\b\x.dll" leave just the first.
            var usable = references.Where(r => !Path.IsPathRooted(r) || File.Exists(r))
                .GroupBy(r => Path.GetFileName(r), StringComparer.OrdinalIgnoreCase).Select(g => g.First()).ToArray();
            // Registered before compiling, so the loader knows these paths whichever compiler runs
            // and whatever its outcome.
            assemblyLoader.AddReferences(usable);
            if (language == Language.VB)
                return TryCompileVisualBasic(sourceCode, usable, out assembly, out compilationResults, enableDebug);
            var parameters = new CompilerParameters(usable)
            {
                GenerateInMemory = true,
                GenerateExecutable = false,
                IncludeDebugInformation = enableDebug
            };
            using (CodeDomProvider provider = language == Language.VB ? new Microsoft.VisualBasic.VBCodeProvider() : new Microsoft.CSharp.CSharpCodeProvider())
            {
                var results = provider.CompileAssemblyFromSource(parameters, sourceCode);
                // The CodeDom error list also holds warnings; each message keeps the line number
                // the compiler reported.
                compilationResults = results.Errors.Cast<CompilerError>()
                    .Select(e => new CompilationResult(e.ErrorText, e.IsWarning ? Severity.Warning : Severity.Error, e.Line))
                    .ToList();
                // Warnings alone still yield an assembly; any single error gives null.
                assembly = results.Errors.HasErrors ? null : results.CompiledAssembly;
                return assembly != null;
            }
        }

        private static bool TryCompileVisualBasic(string sourceCode, string[] references, out Assembly assembly, out IEnumerable<CompilationResult> compilationResults, bool enableDebug)
        {
            // Bare names are looked up next to the core library; if no directory is found,
            // Path.Combine leaves them relative to the current directory.
            var frameworkDirectory = Path.GetDirectoryName(typeof(object).Assembly.Location) ?? string.Empty;
            // The VB runtime (late binding, string functions) comes from the framework's Microsoft.VisualBasic.dll.
            var metadata = references.Concat(new[] { "Microsoft.VisualBasic.dll" })
                .Select(r => Path.IsPathRooted(r) ? r : Path.Combine(frameworkDirectory, r))
                .Where(File.Exists)
                .Distinct(StringComparer.OrdinalIgnoreCase)
                .Select(r => (MetadataReference)MetadataReference.CreateFromFile(r));
            // A GUID gives every compilation its own assembly name.
            var compilation = VisualBasicCompilation.Create("Script" + Guid.NewGuid().ToString("N"),
                new[] { VisualBasicSyntaxTree.ParseText(sourceCode) }, metadata,
                new VisualBasicCompilationOptions(OutputKind.DynamicallyLinkedLibrary,
                    optimizationLevel: enableDebug ? OptimizationLevel.Debug : OptimizationLevel.Release));
            using (var stream = new MemoryStream())
            {
                var result = compilation.Emit(stream);
                compilationResults = result.Diagnostics
                    .Where(d => d.Severity >= DiagnosticSeverity.Warning)
                    .Select(d => new CompilationResult(d.GetMessage(), d.Severity == DiagnosticSeverity.Error ? Severity.Error : Severity.Warning,
                        d.Location.GetLineSpan().StartLinePosition.Line + 1))
                    .ToList();
                // Loaded from the emitted bytes in memory; no file is written.
                assembly = result.Success ? Assembly.Load(stream.ToArray()) : null;
                return result.Success;
            }
        }
    }
}
