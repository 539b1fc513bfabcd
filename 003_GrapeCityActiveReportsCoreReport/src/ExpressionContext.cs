/*
 * Resolves identifier expressions during script evaluation. Each text is built once into an
 * expression through the default builder and cached by its text. Only parsed identifier
 * expressions are resolved to values, and they are looked up through the resolver given at
 * construction.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class ExpressionContext : IIdentityResolver
	{
		/// <summary>
		/// The cache is keyed by the raw expression text, so identical strings share one built
		/// expression for the life of this context.
		/// </summary>
		private readonly IValueStore<string, IExpression> expressionCache;
		private IIdentifierResolver identifierResolver;
		public ExpressionContext(IIdentifierResolver resolver)
		{
			identifierResolver = resolver;
			expressionCache = new IValueStore<string, IExpression>();
		}
		/// <summary>
		/// Checks the cache first and only builds on a miss. The result is then stored under the
		/// same text.
		/// </summary>
		protected IExpression GetOrBuildExpression(string text)
		{
			IExpression expression = expressionCache._get(text);
			if (expression != null)
			{
				return expression;
			}
			expression = ExpressionBuilder._defaultBuilder().build(text);
			expressionCache._set(text, expression);
			return expression;
		}
		/// <summary>
		/// Any expression that is not a parsed identifier yields null, not an error.
		/// </summary>
		protected object ResolveIdentifierValue(IExpression expression)
		{
			if (expression is IParsedIdentifierExpression)
			{
				IParsedIdentifierExpression identifierExpression = (expression as IParsedIdentifierExpression);
				return identifierResolver.getIdentifierValue(identifierExpression._identifier);
			}
			return null;
		}
		/// <summary>
		/// True whenever the builder produced any expression, whether or not it is an identifier.
		/// </summary>
		public bool isIdentityExpression(string text)
		{
			return (GetOrBuildExpression(text) != null);
		}
		public object getIdentityValue(string text)
		{
			IExpression expression = GetOrBuildExpression(text);
			if (expression != null)
			{
				return ResolveIdentifierValue(expression);
			}
			return null;
		}
	}
}
