/*
 * Chooses a symbol definition from a list of providers in a fixed order of precedence. The value
 * is tried first, then the name, the fallback name and the default name, and the first non-null
 * definition wins. Within each step the providers are asked in list order. A single instance is
 * shared through a lazily created, synchronised getter.
 */
using System.Collections.Generic;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class SymbolDefinitionResolver
	{
		private static SymbolDefinitionResolver instance;
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public static SymbolDefinitionResolver defaultSymbolDefinitionGetPolicy()
		{
			if (instance == null)
			{
				instance = (new SymbolDefinitionResolver());
			}
			return instance;
		}
		/// <summary>
		/// A match on the value stops the search, so the names are never tried. If every step
		/// fails, the result of the default-name lookup is returned, which may be null. An empty
		/// provider list gives null at every step.
		/// </summary>
		public ISymbolDefinition getSymbolDefinition(List<ISymbolDefinitionProvider> providers, AggregateValue value, string name, string fallbackName, string defaultName)
		{
			ISymbolDefinition definition = getSymbolDefinitionWithValue(providers, value);
			if (definition != null)
			{
				return definition;
			}
			definition = getSymbolDefinitionWithName(providers, name);
			if (definition != null)
			{
				return definition;
			}
			definition = getSymbolDefinitionWithName(providers, fallbackName);
			if (definition != null)
			{
				return definition;
			}
			definition = getSymbolDefinitionWithName(providers, defaultName);
			return definition;
		}
		/// <summary>
		/// Stops at the first provider that returns a definition, so earlier providers take
		/// precedence. A null list throws when the foreach starts.
		/// </summary>
		public ISymbolDefinition getSymbolDefinitionWithValue(List<ISymbolDefinitionProvider> providers, AggregateValue value)
		{
			ISymbolDefinition definition = null;
			foreach (ISymbolDefinitionProvider provider in providers)
			{
				definition = provider.getSymbolDefinitionWithValue(value);
				if (definition != null)
				{
					break;
				}
			}
			return definition;
		}
		/// <summary>
		/// Works like the value lookup, but passes the name to each provider; the name may be null.
		/// </summary>
		public ISymbolDefinition getSymbolDefinitionWithName(List<ISymbolDefinitionProvider> providers, string name)
		{
			ISymbolDefinition definition = null;
			foreach (ISymbolDefinitionProvider provider in providers)
			{
				definition = provider.getSymbolDefinitionWithName(name);
				if (definition != null)
				{
					break;
				}
			}
			return definition;
		}
	}
}
