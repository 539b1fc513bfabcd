/*
 * A template builder with one lazily created, shared instance, which wraps each built expression
 * in a CachedBuilder.
 */
using System.Runtime.CompilerServices;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class DefaultBuilderFactory : TemplateBuilder
	{
		private static DefaultBuilderFactory _instance;

		/// <summary>
		/// Synchronized makes the null check and the creation run under one lock, so concurrent
		/// first calls cannot create two instances.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		public static DefaultBuilderFactory _defaultBuilder()
		{
			if (_instance == null)
				_instance = new DefaultBuilderFactory();
			return _instance;
		}

		protected override IEvaluableExpression PostBuild(string name, IValueStore<string, IEvaluableExpression> parameters)
		{
			return new CachedBuilder(name, parameters);
		}
	}
}
