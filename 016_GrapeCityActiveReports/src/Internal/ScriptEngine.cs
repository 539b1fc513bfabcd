using System;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Collections.Specialized;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using System.CodeDom;
using System.CodeDom.Compiler;
using System.IO;

using GrapeCity.ActiveReports.Core.Scripting;

namespace GrapeCity.ActiveReports.Internal
{
	#region Script
	internal sealed class ScriptEngine : IDisposable
	{
		#region .NET_CORE Feature

		/// <summary>
		/// This is true on any runtime other than .NET Framework. It selects which framework DLLs
		/// are referenced and where they come from.
		/// </summary>
		private static bool IsNetCoreApp = !RuntimeInformation.FrameworkDescription.StartsWith(".NET Framework");
		#endregion

		#region Scripting internals.

		#region Representative class string constants.

		#region class names

		/// <summary>The generated scripting class items container name.</summary>
		private const string ItemsContainerClassName = "ReportItems";

		/// <summary>The generated scripting class name.</summary>
		private const string ScriptClass = "ReportScript";
		#endregion

		#region namespaces

		/// <summary>Generated script namespace.</summary>
		private const string ScriptNamespace = "Script";

		/// <summary>Section controls namespace.</summary>
		private const string ControlsNamespace = "GrapeCity.ActiveReports.SectionReportModel";

		/// <summary>Document namespace.</summary>
		private const string DocumentNamespace = "GrapeCity.ActiveReports.Document.Section";

		/// <summary>DataSource namespace.</summary>
		private const string DataSourcesNamespace = "GrapeCity.ActiveReports.Data";

		/// <summary>ActiveReports name space</summary>
		private const string ActiveReportNamespace = "GrapeCity.ActiveReports";
		#endregion

		#endregion

		#region Scripting data classes

		#region Class CachedScript

		/// <summary>
		/// A compiled script assembly together with the inputs that produced it, used as a cache
		/// entry shared by all engines.
		/// </summary>
		internal sealed class CachedScript
		{
			private readonly string _code;
			private readonly string _type;
			private Assembly _assembly;
			private readonly IList<ScriptEngine.ScriptExpression> _expressions;

			public CachedScript(string code, string type)
			{
				this._code = code;
				this._type = type;
				this._assembly = Assembly;
				this._expressions = null;
			}

			public CachedScript(string code, string type, IEnumerable<ScriptEngine.ScriptExpression> e)
			{
				this._code = code;
				this._type = type;
				this._assembly = Assembly;
				this._expressions = new List<ScriptEngine.ScriptExpression>(e);
			}

			/// <summary>
			/// Gets or sets the System.Reflection.Assembly object of this Compiled code class.
			/// </summary>
			public Assembly Assembly
			{
				get
				{
					return _assembly;
				}

				set
				{
					this._assembly = value;
				}
			}

			/// <summary>
			/// Script code
			/// </summary>
			public IList<ScriptEngine.ScriptExpression> Expressions
			{
				get
				{
					return this._expressions;
				}
			}

			/// <summary>
			/// Gets the code snippet to add to the scripting.
			/// </summary>
			public string GlobalCode
			{
				get
				{
					return this._code;
				}
			}

			/// <summary>
			/// Gets the string representing the type of the parent report (associated with the assembly)
			/// </summary>
			public string ReportType
			{
				get
				{
					return _type;
				}
			}

			/// <summary>
			/// Two null expression lists count as equal, but a null list never equals a non-null
			/// one. Expressions are compared in order.
			/// </summary>
			public override bool Equals(object obj)
			{
				if (obj != null)
				{
					CachedScript other = obj as CachedScript;
					if (other != null)
					{
						if (other._code != this._code)
							return false;
						if (other._type != this._type)
							return false;
						if (other._expressions != null && this._expressions == null)
							return false;
						if (other._expressions == null && this._expressions != null)
							return false;
						if (other._expressions != null && this._expressions != null)
						{
							if (other._expressions.Count != this._expressions.Count)
								return false;
							for (int i = 0; i < this._expressions.Count; i++)
							{
								if (!other._expressions[i].Equals(this._expressions[i]))
									return false;
							}
						}
						return true;
					}
				}
				return false;
			}

			public static explicit operator CachedScript(ScriptData data)
			{
				if (data == null)
					return null;
				CachedScript r = new CachedScript(data.GlobalCode, data.ReportType, data.Expressions);
				return r;
			}
		}
		#endregion

		#region Class ScriptData
		/// <summary>
		/// Everything that goes into one script compilation: expressions, named items, global code,
		/// references, language and the report object.
		/// </summary>
		internal sealed class ScriptData
		{
			private readonly IList<ScriptExpression> _expressions;

			private readonly IList<NamedItem> _namedItems;           // user added items.
			private string _globalCode;                 // c# code.
			private object _thisObject;        // report object
			private readonly IList<string> _externalReferences;      // external reference name list
			private Assembly _compiledAssembly = null;
			private Language _language = Language.CSharp;

			public ScriptData()
			{
				_expressions = new List<ScriptExpression>();
				_globalCode = null;
				_externalReferences = new List<string>();
				_language = Language.CSharp;
				_namedItems = new List<NamedItem>();
			}


			/// <summary>
			/// Gets or sets the System.Reflection.Assembly object of this Compiled code class.
			/// </summary>
			public Assembly CompiledAssembly
			{
				get
				{
					return _compiledAssembly;
				}
				set
				{
					_compiledAssembly = value;
				}
			}

			/// <summary>
			/// expression list
			/// </summary>
			public IList<ScriptExpression> Expressions
			{
				get
				{
					return _expressions;
				}
			}

			/// <summary>
			/// reference name list
			/// </summary>
			public IList<string> ExternalReferences
			{
				get
				{
					return this._externalReferences;
				}
			}

			/// <summary>
			/// Global code
			/// </summary>
			public string GlobalCode
			{
				get
				{
					return _globalCode;
				}
				set
				{
					_globalCode = value;
				}
			}

			/// <summary>
			/// The Language to use for script compilation.
			/// </summary>
			public Language Language
			{
				get
				{
					return _language;
				}
				set
				{
					_language = value;
				}
			}

			/// <summary>
			/// named item list
			/// </summary>
			public IList<NamedItem> NamedItems
			{
				get
				{
					return _namedItems;
				}
			}

			/// <summary>
			/// instance object
			/// </summary>
			public Object ThisObject
			{
				get
				{
					return _thisObject;
				}
				set
				{
					this._thisObject = value;
				}
			}

			/// <summary>
			/// Gets the string representing the type of the report object.
			/// </summary>
			public string ReportType
			{
				get
				{
					// With no report object set, ReportType is null, and the compare string then
					// simply has nothing appended for it.
					if (ThisObject != null)
						return ThisObject.GetType().ToString();
					return null;
				}
			}

			/// <summary>
			/// This function builds a string that contains the information that needs to be cached
			/// in order to look up the compiled script.
			/// </summary>
			/// <returns>The string built for compare</returns>
			public string GetCompareString()
			{
				StringBuilder sb = new StringBuilder();
				if (this._globalCode != null)
				{
					// Only the length of the global code is recorded, so two modules of the same
					// length give the same key.
					sb.Append(this.GlobalCode.Length.ToString());
				}
				foreach (ScriptExpression e in _expressions)
				{
					sb.Append(e.Value);
				}
				foreach (NamedItem item in this._namedItems)
				{
					sb.Append(item.Name);
				}
				if (_externalReferences.Count > 0)
				{
					sb.Append(this._externalReferences.Count);
				}
				sb.Append(this.ReportType);
				return sb.ToString();
			}
		}
		#endregion

		#region Class ScriptExpression
		internal sealed class ScriptExpression
		{
			private readonly string _name;
			private readonly string _value;

			public ScriptExpression(string name, string value)
			{
				_name = name;
				_value = value;
			}

			public override bool Equals(object obj)
			{
				ScriptExpression e = obj as ScriptExpression;
				if (e == null)
					return false;
				if (e.Name != Name)
					return false;
				if (e.Value != Value)
					return false;
				return true;
			}

			public string Name
			{
				get
				{
					return _name;
				}
			}

			public string Value
			{
				get
				{
					return _value;
				}
			}
		}
		#endregion

		#region Class NamedItem
		internal sealed class NamedItem
		{
			private readonly string _name;
			private readonly Type _type;
			private readonly object _value;

			public NamedItem(string name, Type type, object value)
			{
				_name = name;
				_type = type;
				_value = value;
			}

			public string Name
			{
				get
				{
					return _name;
				}
			}

			public Type SysType
			{
				get
				{
					return _type;
				}
			}

			public object Value
			{
				get
				{
					return _value;
				}
			}
		}
		#endregion

		#region Class ScriptCodeBuilder
		/// <summary>
		/// Builds the script source: a ReportItems class holding the named-item fields, and a
		/// ReportScript subclass holding the expression methods and the global code. It also
		/// records marker line numbers so compile errors can be mapped back.
		/// </summary>
		internal sealed class ScriptCodeBuilder
		{
			#region members
			private readonly ScriptEngine.ScriptData _scriptData;
			private readonly CodeDomProvider _provider;
			private readonly ScriptReferences _refs;
			private readonly string _namespaces;
			private int? _globalCodeStartLine;
			private int? _namedItemStartLine;
			private List<int> _expressionLineList;
			#endregion

			#region Constructor

			internal ScriptCodeBuilder(ScriptEngine.ScriptData scriptData, Language language)
			{
				if (scriptData == null) throw new ArgumentNullException(nameof(scriptData));

				_scriptData = scriptData;
				// Any language other than CSharp gets the VB provider.
				_provider = (language != Language.CSharp) ? (CodeDomProvider)new Microsoft.VisualBasic.VBCodeProvider() : new Microsoft.CSharp.CSharpCodeProvider();

				// Only SectionReport roots are supported, because the script references come from
				// the report.
				var report = _scriptData.ThisObject as SectionReport;
				if (report == null)
					throw new InvalidCastException("_scriptData.ThisObject should be SectionReport type");
				_refs = report.ScriptReferences;
			}
			#endregion

			#region GetLine
			internal int? GlobalCodeLine
			{
				get { return _globalCodeStartLine; }
			}

			internal int? NamedItemStartLine
			{
				get { return _namedItemStartLine; }
			}

			internal IList<int> MethodLineList
			{
				get { return _expressionLineList; }
			}
			#endregion

			#region GenerateCodeType

			/// <summary>
			/// Generates a public field for each named item.
			/// </summary>
			internal static CodeTypeMember[] GenerateNamedItems(IList<NamedItem> items, string namedItemStartMarker)
			{
				if (items == null)
					throw new ArgumentNullException(nameof(items));
				List<CodeTypeMember> list = new List<CodeTypeMember>();
				int idx = 0;
				foreach (NamedItem item in items)
				{
					if (item == null)
						continue;
					// Every type goes to the default branch, so each non-null item becomes a
					// public field. A null SysType throws here.
					switch (item.SysType.FullName)
					{
						default:
							CodeMemberField field = new CodeMemberField(item.SysType, item.Name);
							// idx counts skipped null items too, so if the first item is null, no
							// field receives the marker.
							if (idx == 0 && !string.IsNullOrEmpty(namedItemStartMarker))
								field.Comments.Add(new CodeCommentStatement(namedItemStartMarker));
							field.Attributes = MemberAttributes.Public;
							list.Add((CodeTypeMember)field);
							break;
					}
					++idx;
				}
				return list.ToArray();
			}

			/// <summary>
			/// This function generates the CodeTypeMembers list needed to add the Expressions to the code
			/// </summary>
			/// <returns></returns>
			internal static CodeTypeMember[] GenerateExpressions(IList<ScriptExpression> expressions, string methodStartMarker)
			{
				if (expressions == null)
					throw new ArgumentNullException(nameof(expressions));
				List<CodeTypeMember> list = new List<CodeTypeMember>();
				foreach (ScriptExpression i in expressions)
				{
					if (i != null)
					{
						CodeMemberMethod method = new CodeMemberMethod();

						if (!string.IsNullOrEmpty(methodStartMarker))
							method.Comments.Add(new CodeCommentStatement(methodStartMarker));

						method.Attributes = MemberAttributes.Public | MemberAttributes.Final;
						method.Name = i.Name;
						method.ReturnType = new CodeTypeReference(typeof(object));

						CodeMethodReturnStatement mrs = new CodeMethodReturnStatement();
						// The expression text is put in verbatim as the method's return value, so
						// it must be a valid expression in the chosen language.
						mrs.Expression = new CodeSnippetExpression(i.Value);
						method.Statements.Add(mrs);

						list.Add(method);
					}
				}
				return list.ToArray();
			}

			/// <summary>
			/// generate using namespaces
			/// </summary>
			/// <returns></returns>
			internal static CodeNamespaceImport[] GenerateNamespaces(ScriptReferences references)
			{
				if (references == null)
					throw new ArgumentNullException(nameof(references));

				List<CodeNamespaceImport> list = new List<CodeNamespaceImport>();
				foreach (string ns in references.DefaultNamespaces)
				{
					list.Add(new CodeNamespaceImport(ns));
				}

				foreach (string ns in references.CustomNamespaces)
				{
					list.Add(new CodeNamespaceImport(ns));
				}

				return list.ToArray();
			}

			/// <summary>
			/// Generates the global code snippet
			/// </summary>
			/// <returns>A CodeSnippetTypeMember containing the global code snippet</returns>
			internal static CodeTypeMember GenerateGlobalCode(ScriptReferences refs, string code, out CodeNamespaceImport[] namespaces)
			{
				if (refs == null)
					throw new ArgumentNullException(nameof(refs));

				StringCollection col;
				// Parse strips import directives out of the user code and returns them in col, so
				// they can be added at namespace level.
				string pcode = refs.Parse(code, out col);
				List<CodeNamespaceImport> l = new List<CodeNamespaceImport>();
				foreach (string s in col)
				{
					l.Add(new CodeNamespaceImport(s));
				}
				namespaces = l.ToArray();
				return new CodeSnippetTypeMember(pcode);
			}

			/// <summary>
			/// Gets the final code snippet from all the CodeTypeMember items
			/// </summary>
			/// <returns>String containing all the compiled snippets</returns>
			public override string ToString()
			{
				// Create GUIDs to be our line reference markers
				Guid guid = Guid.NewGuid();

				string globalCodeStartMarker = guid.ToString();

				guid = Guid.NewGuid();
				string namedItemStartMarker = guid.ToString();

				guid = Guid.NewGuid();
				string methodStartMarker = guid.ToString();


				StringBuilder sb = new StringBuilder();
				using (StringWriter textWriter = new StringWriter(sb))
				{
					using (IndentedTextWriter tw = new IndentedTextWriter(textWriter))
					{
						CodeGeneratorOptions options = new CodeGeneratorOptions();

						CodeNamespace cns = new CodeNamespace(ScriptNamespace);
						cns.Imports.Add(new CodeNamespaceImport(ActiveReportNamespace));
						cns.Imports.Add(new CodeNamespaceImport(ControlsNamespace));
						cns.Imports.Add(new CodeNamespaceImport(DataSourcesNamespace));
						cns.Imports.Add(new CodeNamespaceImport(DocumentNamespace));
						cns.Imports.Add(new CodeNamespaceImport(typeof(GrapeCity.ActiveReports.Document.Section.VerticalTextAlignment).Namespace));

						CodeTypeDeclaration typeItemsContainer = new CodeTypeDeclaration(ItemsContainerClassName);
						typeItemsContainer.Attributes = MemberAttributes.Public;
						typeItemsContainer.IsClass = true;
						typeItemsContainer.TypeAttributes = TypeAttributes.Public;
						typeItemsContainer.Members.AddRange(GenerateNamedItems(_scriptData.NamedItems, namedItemStartMarker));
						cns.Types.Add(typeItemsContainer);

						CodeTypeDeclaration type = new CodeTypeDeclaration(ScriptClass);
						type.BaseTypes.Add(ItemsContainerClassName);
						type.IsClass = true;
						type.TypeAttributes = TypeAttributes.Public;
						type.Members.AddRange(GenerateExpressions(_scriptData.Expressions, methodStartMarker));

						// This raw GUID line sits just ahead of the global code and records where
						// that code starts in the generated text. It has to come after the
						// expression methods, or the line ranges used by CheckErrors break.
						type.Members.Add(new CodeSnippetTypeMember(globalCodeStartMarker));


						CodeNamespaceImport[] nsa;
						type.Members.Add(GenerateGlobalCode(_refs, _scriptData.GlobalCode, out nsa));
						cns.Imports.AddRange(nsa);
						cns.Imports.AddRange(GenerateNamespaces(_refs));
						cns.Types.Add(type);

						_provider.GenerateCodeFromNamespace(cns, tw, options);



						// The markers are written as comments, so the text to search for has to
						// include the language's comment prefix before GetSpecificLineNumber can
						// match the trimmed line. The global-code marker is not prefixed because
						// it was emitted as a raw snippet line.
						if (_provider.GetType().Name == "CSharpCodeProvider")
						{
							namedItemStartMarker = "// " + namedItemStartMarker;
							methodStartMarker = "// " + methodStartMarker;
						}
						else//VBCodeProvider
						{
							namedItemStartMarker = "'" + namedItemStartMarker;
							methodStartMarker = "'" + methodStartMarker;
						}
					}
				}

				string result = sb.ToString();
				// A null result means the marker was not found, for example when there are no
				// named items.
				_namedItemStartLine = GetSpecificLineNumber(result, namedItemStartMarker);

				_globalCodeStartLine = GetSpecificLineNumber(result, globalCodeStartMarker);

				if (_scriptData.Expressions.Count > 0)
				{
					_expressionLineList = GetExpressionLineList(result, methodStartMarker);

					_expressionLineList.Sort();
					// Every marker is blanked out of the source, but the lines themselves stay, so
					// the line numbers captured above still match what the compiler reports.
					result = result.Replace(namedItemStartMarker, "").Replace(globalCodeStartMarker, "").Replace(methodStartMarker, "");
				}
				else
				{
					result = result.Replace(namedItemStartMarker, "").Replace(globalCodeStartMarker, "");
				}
				return result;
			}
			#endregion

			/// <summary>
			/// get code highlight number
			/// </summary>
			internal static int? GetSpecificLineNumber(string text, string specificLine)
			{
				if (text == null)
					throw new ArgumentNullException(nameof(text));

				using (StringReader reader = new StringReader(text))
				{
					int lineNumber = 1;
					string ls;
					while ((ls = reader.ReadLine()) != null)
					{
						// Lines are counted from 1 to match compiler line numbers, and compared
						// after Trim to ignore indentation.
						if (ls.Trim() == specificLine)
							return lineNumber;
						++lineNumber;
					}
				}
				return null;
			}

			/// <summary>
			/// get method list
			/// </summary>
			internal static List<int> GetExpressionLineList(string text, string expressionStartMarker)
			{
				List<int> list = new List<int>();
				if (text == null)
					throw new ArgumentNullException(nameof(text));

				using (StringReader reader = new StringReader(text))
				{
					int lineNumber = 1;
					string ls;
					while ((ls = reader.ReadLine()) != null)
					{
						if (ls.Trim() == expressionStartMarker)
							list.Add(lineNumber);
						++lineNumber;
					}
				}
				return list;
			}
		}
		#endregion
		#endregion
		#endregion

		#region Member variables

		/// <summary>
		/// The script data to be compiled.
		/// </summary>
		private ScriptData _scriptData;

		private static readonly IDictionary<string, int> __scriptCacheHashtable = new Dictionary<string, int>();
		private static readonly IList<CachedScript> __scriptCache = new List<CachedScript>();

		private bool _isCompiled;

		/// <summary>
		/// Holds the current instance of the dynamically loaded script class most commonly 
		///	compiled during execution.  This value is set by the <see cref="Compile"/> routine.
		/// </summary>
		private object _compiledClassInstance;

		/// <summary>
		/// Indicates whether Dispose has already been called.
		/// </summary>
		private bool _disposed;
		private bool _enabledebug;
		#endregion

		#region Constructor & Disposing

		/// <summary>
		/// The compiler passed in here carries out the actual compilation in Compile.
		/// </summary>
		public ScriptEngine(ScriptCompilerBase compiler)
		{
			_compiler = compiler;
			_isCompiled = false;
			_scriptData = new ScriptData();
		}

		public void Dispose()
		{
			// Dispose leaves the shared static cache as it is.
			if (!_disposed)
			{
				_scriptData = null;

				_disposed = true;
			}

			GC.SuppressFinalize(this);
		}

		#endregion

		public void AddReferences(IList<string> references)
		{
			if (references == null)
				return;
			for (int i = 0; i < references.Count; i++)
			{
				this._scriptData.ExternalReferences.Add(references[i]);
			}

		}

		/// <summary>
		/// Used to add items to the global private section of the compiled script.
		/// </summary>
		/// <param name="name">Name of the item that is expected to be used in the scripting.</param>
		/// <param name="type">The type of the field to add.  This is used to determine the public property definition.</param>
		/// <param name="value">The value associated with the field.</param>
		/// <remarks>This method can be used to insert things in the script engine that aren't native to the standard script model
		/// such as the instance of an object or some other value that the script needs to know about.</remarks>
		public void AddNamedItem(string name, Type type, object value)
		{
			if (name == null)
				throw new ArgumentNullException(nameof(name));

			_scriptData.NamedItems.Add(new NamedItem(name, type, value));
		}

		/// <summary>
		/// Used to add code snippets to the global space of the script being compiled.
		/// </summary>
		/// <param name="code">The global code snippet to be added.</param>
		public void AddModule(string code)
		{
			if (_scriptData.GlobalCode == null)
				_scriptData.GlobalCode = code;
			else
				_scriptData.GlobalCode = _scriptData.GlobalCode + "\n\r" + code;
		}


		/// <summary>
		/// The selected language for the scripting engine.
		/// </summary>
		/// <remarks>Warning changing this value will require a recompile.</remarks>
		public Language Language
		{
			get
			{
				return _scriptData.Language;
			}
			set
			{
				if (_scriptData.Language != value)
				{
					// A language change marks the script stale, so the next execution recompiles.
					_isCompiled = false;
					_scriptData.Language = value;
				}
			}
		}

		/// <summary>
		/// Sets the object that the compiled script refers to as "This".
		/// </summary>
		public void SetRootComponent(object obj)
		{
			_scriptData.ThisObject = obj;
		}

		/// <summary>
		/// Sets whether the script is compiled with debug information.
		/// </summary>
		/// <param name="enable"></param>
		public void SetEnableDebug(bool enable)
		{
			_enabledebug = enable;
		}

		/// <summary>
		/// Adds an expression and returns its index.
		/// </summary>
		public int AddExpression(string name, string expression)
		{
			if (name == null)
				throw new ArgumentNullException(nameof(name));
			if (expression == null)
				throw new ArgumentNullException(nameof(expression));

			var e = new ScriptExpression(name, expression);
			this._scriptData.Expressions.Add(e);
			// IndexOf relies on ScriptExpression.Equals. If an identical name and value were added
			// earlier, that earlier index comes back.
			return _scriptData.Expressions.IndexOf(e);
		}

		/// <summary>
		/// Evaluates the expression at the specified index.
		/// </summary>
		public object ExecuteExpression(int index)
		{
			if (!_isCompiled)
				Compile();

			if (_isCompiled)
			{
				String methodName = _scriptData.Expressions[index].Name;
				// This assumes index is in range and the method exists. An unknown name makes
				// GetMethod return null and the Invoke call fail.
				return _compiledClassInstance.GetType().GetMethod(methodName).Invoke(_compiledClassInstance, null);
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		///	 Runs the specified method in the compiled scripting.
		/// </summary>
		public object ExecuteMethod(string methodName)
		{
			return ExecuteMethod(methodName, null);
		}

		/// <summary>
		///	 Runs the specified method in the compiled scripting.
		/// </summary>
		public object ExecuteMethod(string methodName, object[] parameters)
		{
			bool success;
			return ExecuteMethod(methodName, parameters, out success);
		}

		/// <summary>
		///	 Runs the specified method in the compiled scripting.
		/// </summary>
		///	 <param name="methodName">The name of the method to execute.</param>
		///	 <param name="parameters">An array of objects that contain the parameters to pass to the method.</param>
		/// <param name="success">True if the method was run without an Exception.</param>
		/// <returns>The return value of the called method.</returns>
		public object ExecuteMethod(string methodName, object[] parameters, out bool success)
		{
			success = false;
			if (!_isCompiled)
				Compile();

			// Compile can leave this false when it fails without throwing. The caller then gets
			// null, with success still false.
			if (!_isCompiled)
				return null;

			MethodInfo method = _compiledClassInstance.GetType().GetMethod(methodName);

			// A missing method is not an error: null is returned and success stays false.
			if (method == null)
				return null;

			try
			{
				object tmp = method.Invoke(_compiledClassInstance, parameters);
				success = true;
				return tmp;
			}
			catch (Exception)
			{
				success = false;
				throw;
			}
		}

		/// <summary>
		/// Clears all members so that the calling program can reuse the script object for a different report
		/// If you call Clear you are responsible for calling init and setting the globalcode yourself.
		/// </summary>
		public void Clear()
		{
			// Language and the debug flag are kept, and cached assemblies stay in the global
			// cache.
			_scriptData.NamedItems.Clear();
			_scriptData.Expressions.Clear();
			_scriptData.ExternalReferences.Clear();
			_scriptData.GlobalCode = null;
			_scriptData.ThisObject = null;
			_isCompiled = false;
			_compiledClassInstance = null;
		}


		// First search for the code in the global cache (one time load of external assemblies)
		private static CachedScript SearchScriptCache(ScriptData data)
		{
			// The cache fields are static readonly and initialized inline, so this check is always
			// false.
			if (__scriptCache == null)
				return null;
			int idx;

			lock (__scriptCacheHashtable)
			{
				// The compare string is only a coarse key: it holds the length of the global code,
				// not its text, and the count of references, not their names. A key hit is
				// therefore confirmed with a full Equals against the candidate.
				if (!__scriptCacheHashtable.TryGetValue(data.GetCompareString(), out idx))
					return null;
			}

			CachedScript r;
			lock (__scriptCache)
			{
				r = __scriptCache[idx];
				CachedScript t = (CachedScript)data;
				// Equals checks code, report type and expressions, but not named items or
				// references. A match can still have different field types, which CheckCachedData
				// catches for the fields it finds.
				if (!r.Equals(t))
					r = null;
			}
			return r;
		}

		/// <summary>
		/// This function sees if the Assembly has already been compiled and loads it if it exists.
		/// </summary>
		/// <returns>Returns false if the code needs to compiled otherwise, the assembly has been loaded and it returns true.</returns>
		internal bool CheckCachedData()
		{
			if (__scriptCache != null)
			{
				CachedScript r = SearchScriptCache(_scriptData);
				if (r != null)
				{
					_scriptData.CompiledAssembly = r.Assembly;
					// An entry cached from a failed compile has no assembly, so CreateInstance is
					// skipped and this falls through to a recompile.
					_compiledClassInstance = _scriptData.CompiledAssembly?.CreateInstance(ScriptNamespace + "." + ScriptClass);
					if (_compiledClassInstance != null)
					{
						foreach (NamedItem item in _scriptData.NamedItems)
						{
							FieldInfo fi = _compiledClassInstance.GetType().GetField(item.Name);
							if (fi != null)
							{
								// A named item whose type differs from the cached field type
								// cannot reuse the assembly. Returning false makes Compile build a
								// fresh one, but fields already set on this instance stay set.
								if (fi.FieldType != item.SysType)
									return false;
								fi.SetValue(_compiledClassInstance, item.Value);
							}
						}
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		///Loads compiled scripting object to _compiledClassInstance
		///	 first search cached code and assembly, second recompiled. 
		/// </summary>
		internal void Compile()
		{
			// This insures the code is "loaded" into the assembly for us
			_isCompiled = CheckCachedData();

			if (_isCompiled)
				return;

			ScriptCodeBuilder fsb = new ScriptCodeBuilder(_scriptData, Language);
			string code = fsb.ToString();

			int? globalcodeline = fsb.GlobalCodeLine;
			int? namedItemLine = fsb.NamedItemStartLine;
			IList<int> expressionLineList = fsb.MethodLineList;

			HashSet<string> references = new HashSet<string>(StringComparer.InvariantCultureIgnoreCase);

			// If a bin folder is set, all assemblies in it are referenced.
			var report = (SectionReport)_scriptData.ThisObject;
			var assemblyFolder = report.BinPath;
			// When a bin folder exists, every DLL in it is referenced in place of the report
			// assembly and its dependencies.
			if (!string.IsNullOrEmpty(assemblyFolder) && Directory.Exists(assemblyFolder))
			{
				var filesInFolder = Directory.GetFiles(assemblyFolder);
				foreach (var fileInFolder in filesInFolder)
				{
					var fileInFolderExtension = Path.GetExtension(fileInFolder);
					if (fileInFolderExtension != null && fileInFolderExtension.ToLowerInvariant() == ".dll")
						references.Add(Path.Combine(fileInFolder));
				}
			}
			else
			{
				var thisReportAsm = _scriptData.ThisObject.GetType().Assembly;
				references.Add(thisReportAsm.Location);
				references.UnionWith(GetReferenceAssemblies(thisReportAsm));
				references.UnionWith(GetMainArAssemblies());
			}

			if (_scriptData.ExternalReferences != null)
			{
				references.UnionWith(_scriptData.ExternalReferences);
			}

			//Add NamedItem reference
			var namedItemList = _scriptData.NamedItems
				.Select(item => item.SysType.Assembly.Location);
			references.UnionWith(namedItemList);

			// netstandard.dll is taken from the runtime directory so that assemblies built against
			// .NET Standard can be resolved.
			references.Add(Path.Combine(Path.GetDirectoryName(typeof(object).GetTypeInfo().Assembly.Location), "netstandard.dll"));

			var externalAssemblyList = ((SectionReport)_scriptData.ThisObject).ExternalAssemblyList.Select(asm => asm.Location);
			references.UnionWith(externalAssemblyList);

			var extraReferences = GetExtraAssemblies(references);
			references.UnionWith(extraReferences);

			Assembly result;

			// Compile with appropriate Compiler
			bool compiled = _compiler.TryCompile(Language, code, references.ToArray(), out result, out var results, _enabledebug);

			// CheckErrors throws ReportScriptException when errors can be mapped. Otherwise
			// execution goes on with whatever assembly the compiler returned.
			CheckErrors(code, results, globalcodeline, namedItemLine, expressionLineList);

			// keep track of the modules needed to link to the compiled code
			_scriptData.CompiledAssembly = result;
			_compiledClassInstance = _scriptData.CompiledAssembly?.CreateInstance(ScriptNamespace + "." + ScriptClass);
			// Add the cached results to the global cache
			lock (__scriptCache)
			{
				// The cache entry is added even when compilation failed and result is null. A
				// later lookup then finds no assembly and CheckCachedData returns false.
				CachedScript ccr = (CachedScript)_scriptData;
				ccr.Assembly = result;

				__scriptCache.Add(ccr);

				lock (__scriptCacheHashtable)
				{
					var strKey = _scriptData.GetCompareString();
					// A later entry with the same key overwrites the index, so the older cache
					// entry is never reached through the lookup again. The list only ever grows.
					__scriptCacheHashtable[strKey] = __scriptCache.Count - 1;
				}
			}

			foreach (NamedItem item in _scriptData.NamedItems)
			{
				var fi = _compiledClassInstance?.GetType().GetField(item.Name);
				if (fi != null)
				{
					fi.SetValue(_compiledClassInstance, item.Value);
				}
			}

			// _isCompiled is set last, from the compiler's own result. If that is false, the next
			// Execute call tries to compile again.
			_isCompiled = compiled;
		}

		private static IEnumerable<string> GetExtraAssemblies(HashSet<string> assemblies)
		{
			if (!IsNetCoreApp)
			{
				return new[]
				{
					"mscorlib.dll",
					"system.dll",
					"system.core.dll",
					"system.drawing.dll",
					"system.xml.dll",
					"system.data.dll"
				}.Where(r => !assemblies.Any(e => e.IndexOf(r, StringComparison.OrdinalIgnoreCase) >= 0));
			}

			var coreDir = Path.GetDirectoryName(typeof(object).GetTypeInfo().Assembly.Location) ?? string.Empty;
			return new[]
				{
					"mscorlib.dll",
					"system.dll",
					"system.core.dll",
					"system.drawing.dll",
					"system.drawing.primitives.dll",
					"system.xml.dll",
					"system.data.dll",
					"netstandard.dll",

					"system.xml.readerwriter.dll",
					"system.private.xml.dll",
					"System.Private.Uri.dll",
					"system.data.common.dll",
					"system.collections.nongeneric.dll",
					"System.ComponentModel.TypeConverter.dll"
				}
				.Where(r => !assemblies.Any(e => e.IndexOf(r, StringComparison.OrdinalIgnoreCase) >= 0))
				.Select(r => Path.Combine(coreDir, r));
		}

		internal static IEnumerable<string> GetMainArAssemblies()
		{
			var coreAssemblies = new[]
			{
				typeof(Document.SectionDocument),
				typeof(SectionReport),
			}
			.Select(t => t.Assembly.Location);

			IEnumerable<string> netCoreAssemblies = Array.Empty<string>();
			if (IsNetCoreApp)
			{
				var location = Path.GetDirectoryName(typeof(SectionReport).Assembly.Location) ?? string.Empty;
				var dlls = new[]
				{
					"System.CodeDom.dll",
					"System.Data.Odbc.dll",
					"System.Data.OleDb.dll",
					"System.Data.SqlClient.dll"
				}
				.Select(r => Path.Combine(location, r))
				.Where(File.Exists)
				.ToArray();

				netCoreAssemblies = netCoreAssemblies.Union(dlls);
			}

			var asmDlls = GetReferenceAssemblies(typeof(SectionReport).Assembly);
			if (IsNetCoreApp)
			{
				asmDlls = asmDlls.Union(netCoreAssemblies);
			}

			return coreAssemblies.Union(asmDlls);
		}

		/// <summary>
		/// Gets the locations of the assemblies referenced by the passed assembly.
		/// </summary>
		/// <param name="assembly"></param>
		/// <returns></returns>
		private static IEnumerable<string> GetReferenceAssemblies(Assembly assembly)
		{
			return assembly.GetReferencedAssemblies()
				.Select(asmName =>
				{
					try
					{
						// References that cannot be loaded are dropped quietly instead of failing
						// the whole compile.
						var asm = AppDomain.CurrentDomain.Load(asmName);
						return asm.Location;
					}
					catch
					{
						return null;
					}
				})
				.Where(location => !string.IsNullOrEmpty(location));
		}

		private void CheckErrors(string source, IEnumerable<CompilationResult> results, int? globalcodeline, int? namedItemLine, IList<int> expressionLineList)
		{
			CompilationResult[] errors = results?.Where(r => r.Severity >= Severity.Error).ToArray();
			// Errors are only mapped and thrown when the global-code marker was found. Without
			// that line number no error can be placed, so nothing is thrown here and the caller
			// gets compiled == false.
			if (errors?.Length > 0 && globalcodeline.HasValue)
			{
				StringBuilder sb = new StringBuilder();
				foreach (GrapeCity.ActiveReports.Core.Scripting.CompilationResult error in errors)
				{
					if (error.Message != null && (error.Severity == Severity.Error))
					{
						// Named items and expression methods come before the global-code marker in
						// the generated text. So any error above that marker is reported as a
						// named-item error or as a whole-source error, never as a global-code
						// error.
						if (error.LineNumber < globalcodeline.Value)
						{
							//Report item name.
							if (namedItemLine.HasValue && error.LineNumber >= namedItemLine.Value)
							{
								// Each named item is a public field and only the first one carries
								// the marker comment, so the field for item N is taken to sit two
								// lines after the one for item N-1. With the marker on line 40, an
								// error on line 44 gives (44 - 40) / 2 = 2, which is the third
								// named item. If items are skipped as null or the generator lays
								// fields out differently, this index points at the wrong item.
								var error_line = (error.LineNumber - namedItemLine.Value) / 2;
								if (error_line < _scriptData.NamedItems.Count)
								{
									var namedItem = _scriptData.NamedItems[error_line];

									sb.AppendFormat(Resources.ScriptCompileErrorInAddedItemFormat, namedItem.Name, namedItem.Value, Environment.NewLine);
								}
								sb.AppendFormat("\t {0}{1}{1}", error.Message, Environment.NewLine);
							}
							else
							{
								sb.AppendFormat(Resources.ReportScriptCompileErrorDetailedFormat, error.LineNumber, error.Message, source, Environment.NewLine);
							}

							continue;
						}

						// Errors at or below the global-code marker that come before the first
						// expression marker are reported against the global code. The line is
						// given relative to the marker, so line 57 with the marker on 50 is
						// reported as line 7.
						if (expressionLineList == null || expressionLineList.Count == 0 || error.LineNumber < expressionLineList[0])
						{
							sb.AppendFormat(Resources.ReportScriptCompileErrorFormat, error.LineNumber - globalcodeline.Value, error.Message, Environment.NewLine);
							continue;
						}

						// An error past the last expression marker is put down to the last
						// expression. This relies on the sorted marker lines being in the same
						// order as _scriptData.Expressions, which holds only if no expression
						// entry was null when the methods were generated.
						int idx = expressionLineList.Count - 1;
						if (error.LineNumber > expressionLineList[idx])
						{
							sb.AppendFormat(Resources.ScriptCompileErrorInControlExpressionFormat, _scriptData.Expressions[idx].Name, _scriptData.Expressions[idx].Value, Environment.NewLine);
						}
						else
						{
							for (int i = 0; i < expressionLineList.Count - 1; i++)
							{
								if (error.LineNumber >= expressionLineList[i] && error.LineNumber < expressionLineList[i + 1])
								{
									sb.AppendFormat(Resources.ScriptCompileErrorInControlExpressionFormat, _scriptData.Expressions[i].Name, _scriptData.Expressions[i].Value, Environment.NewLine);
									break;
								}
							}
						}
						sb.AppendFormat("\t {0}{1}", error.Message, Environment.NewLine);
					}
				}
				// ErrorData lists the message of every result, warnings included, while the
				// formatted text holds only errors.
				throw new ReportScriptException(sb.ToString())
				{
					ErrorCode = ReportProcessingError.ScriptCompilationFailed,
					ErrorData = results.Select(e => e.Message).ToArray()
				};
			}
		}

		#region Public accessor methods

		/// <summary>
		/// Gets the ScriptData object which tell the which language, expression and any named items are to be compiled.
		/// </summary>
		internal ScriptData Data
		{
			get
			{
				return _scriptData;
			}
		}
		#endregion

		#region Compiler
		private readonly ScriptCompilerBase _compiler;
		#endregion
	}
	#endregion
}
