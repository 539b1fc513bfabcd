/*
 * Joins three optional collaborators into one object that can serve as a series element, a token
 * resolver, an identifier resolver and a default-format provider. Each method passes its call to
 * the collaborator that owns it and returns null when that collaborator was not supplied, so a
 * partly built context gives nulls rather than errors.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class FormatContext : ISeriesElement, ITokenValueResolver, IInterfaceQuery, IIdentifierResolver, IDefaultFormatProvider
	{
		private readonly ITokenValueResolver tokenResolver;
		private readonly IIdentifierResolver identifierResolver;
		private readonly IDefaultFormatProvider formatProvider;
		public FormatContext(ITokenValueResolver tokenValueResolver, IIdentifierResolver resolver, IDefaultFormatProvider defaultFormatProvider)
		{
			tokenResolver = tokenValueResolver;
			identifierResolver = resolver;
			formatProvider = defaultFormatProvider;
		}
		/// <summary>
		/// The token, format and index reach the token resolver unchanged.
		/// </summary>
		public IStringFormatter getTokenValue(string token, string format, double? index)
		{
			if (tokenResolver == null)
			{
				return null;
			}
			return tokenResolver.getTokenValue(token, format, index);
		}
		public object getIdentifierValue(string identifier)
		{
			if (identifierResolver == null)
			{
				return null;
			}
			return identifierResolver.getIdentifierValue(identifier);
		}
		/// <summary>
		/// All three format methods depend on formatProvider alone; the token and identifier
		/// resolvers play no part in them.
		/// </summary>
		public string _getDefaultFormat(IExpressionSyntax syntax)
		{
			if (formatProvider == null)
			{
				return null;
			}
			return formatProvider._getDefaultFormat(syntax);
		}
		public string _getDefaultFormatType()
		{
			if (formatProvider == null)
			{
				return null;
			}
			return formatProvider._getDefaultFormatType();
		}
		public IFormatter _getStringFormatting()
		{
			if (formatProvider == null)
			{
				return null;
			}
			return formatProvider._getStringFormatting();
		}
		/// <summary>
		/// Answers "IClonable", "IEngineContextService" and "IPluginBuilder" with itself, and any
		/// other name with null.
		/// </summary>
		public IInterfaceQuery queryInterface(string interfaceName)
		{
			if (interfaceName == "IClonable" || interfaceName == "IEngineContextService" || interfaceName == "IPluginBuilder")
			{
				return this;
			}
			return null;
		}
	}
}
