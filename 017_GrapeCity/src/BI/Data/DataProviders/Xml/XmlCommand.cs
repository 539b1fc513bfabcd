/*
 * Runs the XPath in CommandText over an XML document and returns the matching nodes through an
 * XmlDataReader. The document comes from the connection's LocateDataSource handler when it
 * supplies data. Otherwise it comes from inline XML or a URI opened through HttpSource, optionally
 * transformed by an XSLT given as a URI or a string. Namespaces in scope on the document's first
 * child and the command's parameters form a ParameterContext that resolves prefixes and
 * $variables. CanBeCached and ExecuteDbDataReader share _preloadData, so data fetched by the first
 * is reused by the second.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.XPath;
using System.Xml.Xsl;
using GrapeCity.ActiveReports.Core.DataProviders.Implementation;
using GrapeCity.BI.Data.DataProviders.TextProvidersBase;

namespace GrapeCity.BI.Data.DataProviders.Xml
{
	/// <summary>
	/// Represents a command for accessing data in an XML data source.
	/// </summary>
	/// <summary gt="ru">
	/// Представляет команду для доступа к данным в источнике данных XML.
	/// </summary>
	[ToolboxItem(false)]
	public sealed class XmlCommand : TextDbCommand, IExDbCommand
	{
		/// <summary>
		/// The constructors set either inline XML or a source URI, never both. The XSLT, if any,
		/// comes from a URI, or from a string when the XML is inline.
		/// </summary>
		readonly Uri _xsltFileUri;
		readonly Uri _uri;
		readonly string _xsltString;
		readonly string _xmlString;
		static readonly Regex _regexNamespaceRemover = new Regex(Resources.XmlRegexCode, RegexOptions.Compiled);
		object _preloadData;
		int _commandTimeout;

		internal XmlCommand(string xmlString, string xsltString)
		{
			_xmlString = xmlString;
			_xsltString = xsltString;
		}

		internal XmlCommand(string xmlString, Uri xsltFileUri = null)
		{
			_xmlString = xmlString;
			_xsltFileUri = xsltFileUri;
		}

		internal XmlCommand(Uri uri, Uri xsltFileUri = null)
		{
			if (uri == null)
				throw new ArgumentNullException(Resources.XmlDataProviderNullUri);

			_uri = uri;
			_xsltFileUri = xsltFileUri;
		}

		/// <summary>
		/// Time settings of request execution.
		/// </summary>
		/// <summary gt="ru">
		/// Временные настройки выполнения запроса.
		/// </summary>
		public override int CommandTimeout
		{
			get { return _commandTimeout; }
			set { _commandTimeout = value; }
		}

		XmlReader GetXmlReader()
		{
			// A URI-based XSLT wins over an XSLT string. The transform output is read back with a
			// plain XmlReader, while the source document still goes through NoNamespaceXmlReader.
			if (_xsltFileUri != null)
			{
				var resolver = new XmlUrlResolver();
				var settings = XsltSettings.Default;
				var myXslTran = new XslCompiledTransform();

				Stream xslRaportStream;

				try
				{
					// The stylesheet is fetched with CommandTimeout as the HTTP timeout, and any
					// failure here, DataException included, is rewrapped as an access error.
					xslRaportStream = HttpSource.OpenStream(new RequestInfo(StringifyUri(_xsltFileUri)), CommandTimeout);
				}
				catch (Exception ex)
				{
					throw XmlDataProviderException.DataSourceAccessError(ex);
				}

				if (xslRaportStream == null)
					throw XmlDataProviderException.ResourceNotFoundError(_xsltFileUri);

				using (var reader = new XmlTextReader(xslRaportStream))
					myXslTran.Load(reader, settings, resolver);

				// When loading from the stream yields no output settings, the stylesheet is loaded
				// again from the URI's local path, and a failure there is reported as not found.
				if (myXslTran.OutputSettings == null)
				{
					try
					{
						myXslTran.Load(_xsltFileUri.LocalPath, settings, resolver);
					}
					catch
					{
						throw XmlDataProviderException.ResourceNotFoundError(_xsltFileUri);
					}
				}

				XmlTextReader srcXmlReader = GetXmlTextReader();

				MemoryStream memStream = new MemoryStream();
				// 文書を変換して、結果を指定したストリームに書き込みます
				myXslTran.Transform(new XPathDocument(srcXmlReader), new XsltArgumentList(), memStream);
				memStream.Seek(0, SeekOrigin.Begin);

				return XmlReader.Create(memStream);
			}
			else
			{
				if (_xsltString != null)
				{
					var resolver = new XmlUrlResolver();
					var settings = XsltSettings.Default;
					var myXslTran = new XslCompiledTransform();

					XmlReader reader = XmlReader.Create(new StringReader(_xsltString));

					myXslTran.Load(reader, settings, resolver);

					XmlTextReader srcXmlReader = GetXmlTextReader();

					MemoryStream memStream = new MemoryStream();
					// 文書を変換して、結果を指定したストリームに書き込みます
					myXslTran.Transform(new XPathDocument(srcXmlReader), new XsltArgumentList(), memStream);
					memStream.Seek(0, SeekOrigin.Begin);

					return XmlReader.Create(memStream);
				}
				else
				{
					return GetXmlTextReader();
				}
			}
		}

		XmlTextReader GetXmlTextReader()
		{
			if (_xmlString != null)
				return new NoNamespaceXmlReader(new StringReader(_xmlString));

			Stream stream;
			try
			{
				// Timeout 0 gives a web source HttpSource's 300-second default rather than
				// CommandTimeout. DataException passes through unchanged so timeout messages reach
				// the caller, while other errors are wrapped.
				stream = HttpSource.OpenStream(new RequestInfo(_uri.OriginalString), 0);
			}
			catch (DataException)
			{
				throw;
			}
			catch (Exception ex)
			{
				throw XmlDataProviderException.DataSourceAccessError(ex);
			}

			if (stream == null)
				throw XmlDataProviderException.ResourceNotFoundError(_uri);

			return new NoNamespaceXmlReader(stream);
		}

		static ParameterContext CreateExprContext(XPathNavigator navigator)
		{
			// Steps to the root's first child and maps each namespace node's prefix to its URI. If
			// no namespace node is found it returns null, and parameters are then never
			// registered. The two MoveToParent calls return the navigator to the root.
			ParameterContext mgr = null;
			if (navigator.HasChildren)
			{
				navigator.MoveToFirstChild();
				if (navigator.MoveToFirstNamespace())
				{
					do
					{
						if (mgr == null)
							mgr = new ParameterContext(navigator.NameTable as NameTable ?? new NameTable());

						mgr.AddNamespace(navigator.LocalName, navigator.Value);
					} while (navigator.MoveToNextNamespace());

					navigator.MoveToParent();
				}

				navigator.MoveToParent();
			}
			return mgr;
		}

		///<summary> 
		///Sends the <see cref="CommandText"/> to the provider ,and builds an <see cref="XmlDataReader"/>.  
		///</summary> 
		protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
		{
			var xmlReader = default(XmlReader);

			if (CommandText.Length == 0)
				throw XmlDataProviderException.CommandTextEmptyException;

			var invoke = LocateDataSource ?? nullData;

			// Data already fetched, for example by CanBeCached, is reused. Otherwise the handler
			// is asked with the URI's original text, or with null for string-built commands, and
			// its answer is stored.
			if (_preloadData != null || (_preloadData = invoke(_uri?.OriginalString)) != null)
			{
				switch (_preloadData)
				{
					case XmlReader directReader:
						xmlReader = directReader;
						break;

					// XmlDocument must be matched before IXPathNavigable, which it also
					// implements, so that it is read directly through XmlNodeReader instead of
					// being reserialised.
					case XmlDocument document:
						xmlReader = new XmlNodeReader(document);
						break;

					case IXPathNavigable navigable:
						var stringReader = new StringReader(navigable.CreateNavigator().InnerXml);
						xmlReader = new NoNamespaceXmlReader(stringReader);
						break;

					case Stream stream:
						xmlReader = new NoNamespaceXmlReader(new StreamReader(stream));
						break;

					default:
						throw new NotSupportedException(string.Format(CultureInfo.InvariantCulture, Resources.UnsupportedUserDataSource, _preloadData.GetType().Name));
				}
			}
			else
			{
				if (_uri == null && string.IsNullOrEmpty(_xmlString))
					throw XmlDataProviderException.InvalidNavigatorStateError;

				xmlReader = GetXmlReader();
			}


			var xmlDoc = new XPathDocument(xmlReader);   // parse the XML document
			XPathNavigator nav = xmlDoc.CreateNavigator();         // create a cursor
			ParameterContext exprContext = CreateExprContext(nav);
			exprContext?.AddParameters(Parameters);

			// Every match of the resource pattern is replaced by a colon. This rewritten text, not
			// CommandText, is what gets compiled and quoted in the error below.
			var xPath = _regexNamespaceRemover.Replace(CommandText, ":");

			XPathExpression expr = nav.Compile(xPath);
			expr.SetContext(exprContext);

			// Expressions yielding a number, string or boolean, such as count(//item), are not
			// node sets, so the cast gives null and an XmlException follows.
			var ni = nav.Evaluate(expr) as XPathNodeIterator;

			if (ni == null)
			{
				var message = Resources.XmlDataProviderCommandTextIsNotValidXPath_Prefix + xPath + Resources.XmlDataProviderCommandTextIsNotValidXPath_Postfix;
				throw new XmlException(message);
			}

			// An empty result gets a null schema. The close callback closes the source XmlReader
			// when the data reader is closed.
			var schema = ni.Count > 0 ? QueryBuilder.CalcSchema(ni, exprContext) : null;
			return new XmlDataReader(ni, exprContext, schema, () => xmlReader.Close());
		}

		Func<string, object> LocateDataSource
		{
			get
			{
				// A missing connection or handler yields null. Otherwise the local function wraps
				// the handler, passing it the source name and the command parameters.
				var invokeHandler = ((XmlDbConnection)Connection)?.LocateDataSource;

				return invokeHandler == null ? default(Func<string, object>) : Invoke;

				object Invoke(string sourceName)
				{
					var args = new LocateDataSourceArgs(sourceName, Parameters);
					invokeHandler(args); // raise event

					if (!args.hasData)
						return null;

					return args.Data;
				}
			}
		}

		/// <summary>
		/// Indicates whether data can be cached.
		/// </summary>
		public bool CanBeCached
		{
			get
			{
				// Reading this property raises the handler and overwrites _preloadData. The
				// command is cacheable only when no data was supplied, and any supplied data is
				// reused by the next execution.
				if (LocateDataSource != null)
					_preloadData = LocateDataSource(_uri?.OriginalString);

				return _preloadData == null;
			}
		}

		static string StringifyUri(Uri uri)
		{
			return uri.IsAbsoluteUri ? uri.AbsoluteUri : uri.OriginalString;
		}

		sealed class ParameterContext : XsltContext
		{
			readonly Dictionary<string, object> _parameters = new Dictionary<string, object>();

			public ParameterContext(NameTable nameTable) : base(nameTable)
			{
			}

			public void AddParameters(DbParameterCollection parameters)
			{
				// Dictionary.Add throws ArgumentException if two parameters share a name.
				foreach (DbParameter parameter in parameters)
					_parameters.Add(parameter.ParameterName, parameter.Value);
			}

			public override IXsltContextFunction ResolveFunction(string prefix, string name, XPathResultType[] argTypes)
			{
				return null;
			}

			public override IXsltContextVariable ResolveVariable(string prefix, string name)
			{
				object value;
				// The prefix is ignored, and an unknown name still resolves, to a variable whose
				// value is null.
				return new ParameterVariable(_parameters.TryGetValue(name, out value) ? value : null);
			}

			public override int CompareDocument(string baseUri, string nextbaseUri)
			{
				return 0;
			}

			public override bool PreserveWhitespace(XPathNavigator node)
			{
				return true;
			}

			public override bool Whitespace
			{
				get { return true; }
			}
		}

		sealed class ParameterVariable : IXsltContextVariable
		{
			readonly object _value;

			public ParameterVariable(object value)
			{
				_value = value;
			}

			public object Evaluate(XsltContext xsltContext)
			{
				return _value;
			}

			public bool IsLocal
			{
				get { return false; }
			}

			public bool IsParam
			{
				get { return false; }
			}

			public XPathResultType VariableType
			{
				get
				{
					// Only int maps to Number and string to String. Doubles, booleans and null all
					// report Any.
					switch (_value)
					{
						case int _:
							return XPathResultType.Number;
						case string _:
							return XPathResultType.String;
						default:
							return XPathResultType.Any;
					}
				}
			}
		}
	}
}
