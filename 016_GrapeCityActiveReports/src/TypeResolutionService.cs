/*
 * Serves designer type lookups from a fixed set of assemblies built once in the static
 * constructor. The set holds the executing assembly's references, minus names starting with
 * "qwhale", each taken from the AppDomain's loaded assemblies or loaded by name. GetType tries
 * Type.GetType on a name rewritten by ScriptUpdater, then searches that set. ReferenceAssembly
 * does nothing, so the set never grows after startup.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Linq;
using System.Reflection;

namespace GrapeCity.ActiveReports
{
	[EditorBrowsable(EditorBrowsableState.Never)]
	public sealed class TypeResolutionService : ITypeResolutionService
	{
		private static readonly IDictionary<string, Assembly> _assemblies;

		static TypeResolutionService()
		{
			_assemblies = new Dictionary<string, Assembly>();
			var dict = new Dictionary<string, Assembly>();
			// Loaded assemblies are indexed by full name so that a reference already loaded is
			// reused rather than loaded again. If two share a full name, the last one seen wins.
			foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
			{
				if (assembly != null && assembly.FullName != null)
				{
					dict[assembly.FullName] = assembly;
				}
			}

			var currentAssembly = Assembly.GetExecutingAssembly();
			foreach (var assemblyName in FilterAssemblies(currentAssembly.GetReferencedAssemblies()))
			{
				// A reference that fails to load, or repeats a key already added, is skipped
				// instead of failing type initialization.
				try
				{
					if (!dict.TryGetValue(assemblyName.FullName, out var assembly))
					{
						assembly = Assembly.Load(assemblyName);
					}
					_assemblies.Add(assemblyName.FullName, assembly);
				}
				catch (Exception)
				{
					// ignore
				}
			}
		}

		private static IEnumerable<AssemblyName> FilterAssemblies(IEnumerable<AssemblyName> names)
		{
			return names.Where(name => name.Name != null && !name.Name.StartsWith("qwhale", StringComparison.InvariantCultureIgnoreCase));
		}

		void ITypeResolutionService.ReferenceAssembly(AssemblyName name)
		{
		}

		Assembly ITypeResolutionService.GetAssembly(AssemblyName name, bool throwOnError)
		{
			// The match is by exact full name, so a different version or public key token misses.
			// With throwOnError false the method returns null.
			if (!_assemblies.TryGetValue(name.FullName, out var result) && throwOnError)
			{
				throw new Exception("Assembly " + name.Name + " not found in referenced assemblies.");
			}
			return result;
		}

		Assembly ITypeResolutionService.GetAssembly(AssemblyName name)
		{
			return ((ITypeResolutionService)this).GetAssembly(name, throwOnError: false);
		}

		Type ITypeResolutionService.GetType(string name, bool throwOnError, bool ignoreCase)
		{
			// The name is rewritten before both lookups, so the rewritten form is also what
			// appears in the exception message.
			name = General.ScriptUpdater.ReplaceDataDynamicsNames(name);
			Type type = Type.GetType(name, false, ignoreCase);
			if (type == null && _assemblies != null)
			{
				// Assemblies are tried in dictionary order and the first match wins; an
				// assembly that lacks the type is skipped.
				type = _assemblies.Values.Select((Assembly a) => a.GetType(name, false, ignoreCase)).FirstOrDefault((Type t) => t != null);
			}
			if (type == null && throwOnError)
			{
				throw new Exception("The type " + name + " could not be found. If it is an unqualified name, then its assembly has not been referenced.");
			}
			return type;
		}

		Type ITypeResolutionService.GetType(string name, bool throwOnError)
		{
			return ((ITypeResolutionService)this).GetType(name, throwOnError, ignoreCase: false);
		}

		Type ITypeResolutionService.GetType(string name)
		{
			return ((ITypeResolutionService)this).GetType(name, throwOnError: false, ignoreCase: false);
		}

		string ITypeResolutionService.GetPathOfAssembly(AssemblyName name)
		{
			return ((ITypeResolutionService)this).GetAssembly(name, throwOnError: false)?.Location;
		}
	}
}
