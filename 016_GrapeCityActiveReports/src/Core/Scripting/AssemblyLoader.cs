using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace GrapeCity.ActiveReports.Core.Scripting
{
    /// <summary>
    /// While it lives, lets the compiled script find the assemblies it was compiled against: an assembly
    /// the runtime cannot resolve by name is loaded from the reference paths given to <see cref="AddReferences"/>.
    /// </summary>
    public sealed class AssemblyLoader : IDisposable
    {
        private readonly Dictionary<string, string> _paths = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public AssemblyLoader()
        {
            AppDomain.CurrentDomain.AssemblyResolve += OnAssemblyResolve;
        }

        public void AddReferences(IEnumerable<string> references)
        {
            foreach (var reference in references)
                _paths[Path.GetFileNameWithoutExtension(reference)] = reference;
        }

        private Assembly OnAssemblyResolve(object sender, ResolveEventArgs args)
        {
            var name = new AssemblyName(args.Name).Name;
            return _paths.TryGetValue(name, out var path) && File.Exists(path) ? Assembly.LoadFrom(path) : null;
        }

        public void Dispose()
        {
            AppDomain.CurrentDomain.AssemblyResolve -= OnAssemblyResolve;
        }
    }
}
