using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Data;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using System.Collections;
using System.Reflection;
using GrapeCity.ActiveReports.Chart.Designer;
using GrapeCity.ActiveReports.Data;
using GrapeCity.ActiveReports.Data.Internal;
using GrapeCity.ActiveReports.Internal;
using PublicAPI = GrapeCity.ActiveReports.SectionReportModel;
using ChartDesigner = GrapeCity.ActiveReports.Chart.Designer;
using DataInternal = GrapeCity.ActiveReports.Data.Internal;
using System.Linq;
using System.Collections.Generic;

namespace GrapeCity.ActiveReports
{
	public partial class SectionReport
	{
        #region Methods

        private static string GetPublicKeyToken(Assembly assembly)
	    {
	        // Returns the last comma-separated segment of the assembly's full name as written,
	        // including its leading space and any key prefix; Split never returns null or an empty
	        // array, so the guard falls through.
	        var p = assembly.FullName.Split(',');
	        if (p == null || p.Length == 0)
	            return String.Empty;
	        return p[p.Length - 1];
	    }
        internal FieldCollection AllFieldsInternal()
        {
            // Calculated fields are appended to a clone so the data layer's own collection is
            // never changed; with none, the data layer's collection is returned as is.
            if (this.calculatedFields.Count > 0)
            {
                FieldCollection fc = this.m_dataLayer.GetFields(null, null).Clone();
                for (int i = 0; i < this.calculatedFields.Count; i++)
                    fc.Add(this.calculatedFields[i]);
                return fc;
            }
            return this.m_dataLayer.GetFields(null, null);
        }

	    /// <summary>
        /// Returns the fields of the report.
        /// </summary>
        /// <returns>FieldCollection type</returns>
        /// <param name="userid">User name to retrieve report fields. Work with database only</param>
        /// <param name="password">Password to retrieve report fields. Work with database only</param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public FieldCollection GetFields(string userid = null, string password = null)
        {
            // Returns null when no data layer is set, rather than throwing.
            return m_dataLayer?.GetFields(userid, password);
        }
	    internal bool TryGetCredentials(object dataSource, string origin, out string userId, out string password)
	    {
	        // Only DbDataSource can ask for credentials; any other source, or null, ends with both
	        // values null and false.
	        switch (dataSource)
	        {
                case DbDataSource dbDataSource:
                    // With NoCredentials the host is never asked.
                    if (dbDataSource.CredentialsMode == CredentialsMode.NoCredentials)
                    {
                        userId = null;
                        password = null;
                        return false;
                    }
                    // FromDataSource asks the host only when the source reports it still needs
                    // credentials.
                    if (dbDataSource.CredentialsMode == CredentialsMode.FromDataSource &&
                        !dbDataSource.NeedsToSetCredentials())
                    {
                        userId = null;
                        password = null;
                        return false;
                    }
                    bool result = false;
                    userId = null;
                    password = null;
                    // The chart handler wins over the data handler; only one of them is raised,
                    // and with neither set the result is false with null values.
                    if (this.chartLocateCredentialsHandler != null)
                    {
                        ChartDesigner.LocateCredentialsEventArgs args = new ChartDesigner.LocateCredentialsEventArgs(dataSource, String.Empty,
                            Resources.DefaultCredentialsPrompt, origin);
                        this.chartLocateCredentialsHandler(this, args);
                        // The result is true whenever a handler ran, even if it left the name and
                        // password empty.
                        userId = args.UserName;
                        password = args.Password;
                        result = true;
                    }
                    else if (this.dataLocateCredentialsHandler != null)
                    {
                        // The data handler fills a fresh ConnectionCredentials object, so the
                        // values are read back from it rather than from the event args.
                        ConnectionCredentials conProp = new ConnectionCredentials(dbDataSource.ProviderName, dbDataSource.ConnectionString);
                        DataInternal.LocateCredentialsEventArgs args = new DataInternal.LocateCredentialsEventArgs(conProp, String.Empty,
                            Resources.DefaultCredentialsPrompt, origin);
                        this.dataLocateCredentialsHandler(this, args);
                        userId = conProp.UserName;
                        password = conProp.Password;
                        result = true;
                    }
                    return result;
            }
	        userId = null;
	        password = null;
	        return false;
	    }

        internal void OnSubreportLocateCredentials(object sender, ChartDesigner.LocateCredentialsEventArgs args)
        {
            // Null args or args without a data source are ignored, and the handlers are not
            // raised.
            if (args == null)
                return;
            if (args.DataSource != null)
            {
                // The chart handler takes the original args and sender unchanged, so whatever it
                // writes reaches the subreport directly.
                if (this.chartLocateCredentialsHandler != null)
                {
                    this.chartLocateCredentialsHandler(sender, args);
                    return;
                }
                if (this.dataLocateCredentialsHandler != null)
                {
                    // A data source without connection properties cannot be passed to the data
                    // handler, so the args stay untouched.
                    IDbConnectionProperties conProp = args.DataSource as IDbConnectionProperties;
                    if (conProp == null)
                        return;
                    var tmpConProp = new ConnectionCredentials(conProp.ProviderName, conProp.ConnectionString);
                    // The prompt fields are copied across and the answer is copied back into the
                    // chart args afterwards, bridging the two event types.
                    var tmpArgs = new DataInternal.LocateCredentialsEventArgs(tmpConProp, args.ReportPath, args.PromptText, args.Name);
                    this.dataLocateCredentialsHandler(this, tmpArgs);
                    args.UserName = tmpConProp.UserName;
					args.Password = tmpConProp.Password;
               }
            }
        }

        internal bool OnCheckNamedItem(string name)
        {
            // An XML data source answers by itself; report fields and parameters are not consulted
            // for it.
            if (this.DataSource is XMLDataSource)
                return ((XMLDataSource)this.DataSource).FieldExists(name);
            FieldCollection fc = this.AllFieldsInternal();
            if (null == fc)
                return false;
            if (fc.Contains(name))
                return true;
            // A name that is not a field counts as known when a parameter with that name exists.
            PublicAPI.Parameter p = this.Parameters[name];
            if (null == p)
                return false;
            return true;
        }

        /// <summary>
        /// Lookup order: XML source, JSON source, report fields, then parameters; a name found
        /// nowhere gives null.
        /// </summary>
        internal void OnGetNamedValue(string name, out object result)
        {
            result = null;

            var xmlDataSource = DataSource as XMLDataSource;
            if (xmlDataSource != null)
            {
                result = xmlDataSource.Field(name, false);
                return;
            }

            var jsonDataSource = DataSource as JsonDataSource;
            if (jsonDataSource != null)
            {
                result = jsonDataSource.Field(name);
                return;
            }

            FieldCollection fc = this.AllFieldsInternal();
            // This early return leaves the result null when there are neither fields nor
            // parameters.
            if (null == fc && Parameters.Count == 0)
                return;
            Field f = fc?[name];
            if (null != f)
            {
                // Only unbound fields fall back to their default value when empty; bound fields
                // return their value even if it is null.
                result = f.type == Field.Type.Unbound ? (f.Value ?? f.DefaultValue) : f.Value;
            }
            else
            {
                PublicAPI.Parameter p = Parameters[name];
                result = p?.Value;
                // A parameter with a null value gives its default value instead.
                if (result == null && p != null)
                    result = p.DefaultValue;
            }
            // DBNull is turned into null so expressions see one empty value.
            if (result is DBNull)
                result = null; //equals to empty value
        }
		#endregion Methods

		#region Private Methods

		private void SetScriptLanguage(string value)
		{
			// Setting the same name again keeps the existing script references.
			if (m_scriptLang == value) return;

            // "VBScript" is stored as "VB.NET"; every value kept is either "C#" or "VB.NET".
            m_scriptLang = value == "VBScript" ? "VB.NET" : value;
            if (m_scriptLang != "C#" && m_scriptLang != "VB.NET")
            {
                // Without a site an unknown language is an error for an invalid report; inside a
                // designer it falls back to "C#" instead.
                if (null == site)
                    throw new ReportScriptException(String.Format(Resources.ARException7, m_scriptLang)) { ErrorCode = ReportProcessingError.InvalidReport };
                m_scriptLang = "C#";
            }
            // References are recreated for the language that was actually stored, which may differ
            // from the value passed in.
            _scriptReferences = ScriptReferences.Create(m_scriptLang);
		}
		#endregion Private Methods

		#region Obsolete

		/// <summary>
		/// Has no effect; kept for compatibility.
		/// </summary>
		[Obsolete("This method has been deprecated.")]
		[LocalizedDescription("Desc_ActiveReport_AddControlLicense")]
		public void AddControlLicense(string className, string license)
		{
		}

		/// <summary>
		/// Used to specify a custom error message for expression errors in a report.
		/// </summary>
		[Browsable(true)]
		[DefaultValue(null)]
		[LocalizedDescription("Desc_ActiveReport_ExpressionErrorMessage")]
		[Obsolete("This method has been deprecated.")]
		public string ExpressionErrorMessage
		{
			get
			{
				return expressionErrorMessage;
			}
			set
			{
				expressionErrorMessage = value;
				// Any assignment marks the report as changed, even when the value is the same.
				IsDirty = true;
			}
		}
		/// <summary>
		/// Gets or sets the value that indicates whether a report uses a evidence policy (required for report obfuscating).
		/// </summary>
		[Obsolete("Not used anymore")]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool UseEvidence { get; set; }
		#endregion

		#region StyleSheet serialization

		/// <summary>
		/// Gets xml document, containing styles.
		/// </summary>
		/// <returns>Returns XmlDocument object.</returns>
		private XmlDocument GetXMLStyleSheet()
		{
			XmlDocument xmlDoc = new XmlDocument();

			// Styles are written into the base document, so the saved sheet always starts from
			// ACTIVEREPORTSSTYLES.
			xmlDoc.LoadXml(ACTIVEREPORTSSTYLES);
			WriteXMLStyleSheet(xmlDoc);

			return xmlDoc;
		}

		/// <summary>
		/// Saves styles.
		/// </summary>
		/// <param name="writer">XmlWriter that is to receive the XML data.</param>
		[LocalizedDescription("Desc_ActiveReport_SaveStyles")]
		internal void SaveStyles(XmlWriter writer)
		{
			if (writer == null)
				throw new ReportException(Resources.Desc_ActiveReport_WriteIsNull);

			GetXMLStyleSheet().Save(writer);
		}

		/// <summary>
		/// Loads styles.
		/// </summary>
		/// <param name="reader">XmlReader that provides fast, non-cached, forward-only access to XML data.</param>
		[LocalizedDescription("Desc_ActiveReport_LoadStyles")]
		internal void LoadStyles(XmlReader reader)
		{
			var xmlDoc = new XmlDocument();
			xmlDoc.Load(reader);
			XmlElement styleRoot = xmlDoc.DocumentElement;
			// Only the first child of the root is read as the style sheet; a root with no children
			// is rejected.
			if (styleRoot.ChildNodes.Count < 1)
				throw new Exception(Resources.Desc_ActiveReport_LoadStyleError);
			XMLReadStyleSheet(styleRoot.ChildNodes[0]);
			// The public StyleSheet is rebuilt after the internal sheet is read, so it reflects
			// the loaded styles.
			StyleSheet = new PublicAPI.StyleSheet(_styleSheet);
		}
		#endregion StyleSheet serialization

		#region Save/Load layout methods

		/// <summary>
		/// Saves the layout of the report to a file as an XML document.
		/// </summary>
		/// <param name="fileName">The name of the file. It is a  <see cref="T:System.String"></see> containing the name of the file to where you want to save the layout of the report</param>
		[LocalizedDescription("Desc_ActiveReport_SaveLayout")]
		[Obsolete("This method has been deprecated. Please, use SaveLayout(XmlWriter) method instead")]
		public void SaveLayout(string fileName)
		{
			this.SaveLayout(fileName, RpxFormat.Arnet);
		}

		/// <summary>
		/// Saves the layout of the report to a file as an XML document.
		/// </summary>
		/// <param name="fileName">The name of the file. It is a  <see cref="T:System.String"></see> containing the name of the file to where you want to save the layout of the report</param>
		/// <param name="rpxFormat">Format to save report. <see cref="GrapeCity.ActiveReports.SectionReport.RpxFormat"/></param>
		[LocalizedDescription("Desc_ActiveReport_SaveLayout")]
		[Obsolete("This method has been deprecated.  RpxFormat.Arnet3 format has been deprecated.  Report will be saved to Arnet Format.")]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void SaveLayout(string fileName, RpxFormat rpxFormat)
		{
			if (string.IsNullOrEmpty(fileName))
				throw new ReportException("Can't save report layout. Output file name is not specified");

			switch (rpxFormat)
			{
				case RpxFormat.Arnet:
				// Arnet3 is accepted but written in the same form as Arnet.
				case RpxFormat.Arnet3:
					XmlDocument xmlDocument = new XmlDocument();
					SaveXmlLayout(xmlDocument);
					xmlDocument.Save(fileName);

					// After saving, resources are looked up relative to the folder of the saved
					// file.
					string directory = new FileInfo(fileName).DirectoryName;
					SetResourceLocatorUri(directory, Path.IsPathRooted(directory));

					break;
				default:
					throw new InvalidEnumArgumentException("rpxFormat");
			};
		}

		/// <summary>
		/// Saves the layout of the report to a stream.
		/// </summary>
		/// <param name="stream">Stream to save to.</param>
		/// <example>This shows how to save a layout of the report to a stream.
		/// This example assumes that you have a Stream object named stream.
		/// <code>
		/// SectionReport r = new SectionReport();
		/// r.LoadLayout("SampleReport.rdlx");
		/// r.SaveLayout(stream);
		/// </code>
		/// </example>
		[LocalizedDescription("Desc_ActiveReport_SaveLayout")]
		[Obsolete("This method has been deprecated. Please, use SaveLayout(XmlWriter) method instead")]
		public void SaveLayout(Stream stream)
		{
			SaveLayout(stream, RpxFormat.Arnet);
		}

		/// <summary>
		/// Saves the layout of the report to a stream.
		/// </summary>
		/// <param name="stream">Stream to save to.</param>
		/// <param name="rpxFormat">Format of the exported layout. <see cref="GrapeCity.ActiveReports.SectionReport.RpxFormat"/></param>
		[LocalizedDescription("Desc_ActiveReport_SaveLayout")]
		[Obsolete("This method has been deprecated.  RpxFormat.Arnet3 has been deprecated.  Report will be saved to Arnet Format.")]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void SaveLayout(Stream stream, RpxFormat rpxFormat)
		{
			if (stream == null)
				throw new ReportException("Can't save report layout. Output file stream is null");

			switch (rpxFormat)
			{
				case RpxFormat.Arnet:
				case RpxFormat.Arnet3:
					XmlDocument xmlDocument = new XmlDocument();
					SaveXmlLayout(xmlDocument);
					// The stream is written as UTF-16; the writer is not disposed, so the caller's
					// stream stays open.
					xmlDocument.Save(new XmlTextWriter(stream, Encoding.Unicode));
					break;
				default:
					throw new InvalidEnumArgumentException("rpxFormat");
			};
		}

		/// <summary>
		/// Occurs when the report layout is loaded.
		/// </summary>
		[Browsable(false)]
		[LocalizedDescription("Desc_ActiveReport_LayoutLoaded")]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public event EventHandler LayoutLoaded
		{
			add
			{
				// Lock-free add: retry until no other thread has replaced the delegate between the
				// read and the swap.
				EventHandler d = layoutLoadedHandler;
				EventHandler c;
				do
				{
					c = d;
					d = System.Threading.Interlocked.CompareExchange(ref layoutLoadedHandler, (EventHandler)Delegate.Combine(c, value), c);
				} while (d != c);
			}
			remove
			{
				// Same compare-and-swap loop as add, using Delegate.Remove.
				EventHandler d = layoutLoadedHandler;
				EventHandler c;
				do
				{
					c = d;
					d = System.Threading.Interlocked.CompareExchange(ref layoutLoadedHandler, (EventHandler)Delegate.Remove(c, value), c);
				} while (d != c);
			}
		}

		/// <summary>
		/// Occurs when the report layout is loading.
		/// </summary>
		[Browsable(false)]
		[LocalizedDescription("Desc_ActiveReport_LayoutLoading")]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public event EventHandler LayoutLoading
		{
			add
			{
				EventHandler d = layoutLoadingHandler;
				EventHandler c;
				do
				{
					c = d;
					d = System.Threading.Interlocked.CompareExchange(ref layoutLoadingHandler, (EventHandler)Delegate.Combine(c, value), c);
				} while (d != c);
			}
			remove
			{
				EventHandler d = layoutLoadingHandler;
				EventHandler c;
				do
				{
					c = d;
					d = System.Threading.Interlocked.CompareExchange(ref layoutLoadingHandler, (EventHandler)Delegate.Remove(c, value), c);
				} while (d != c);
			}
		}

		private bool NeedsNameCheck
		{
		    // Layouts saved by versions below 3.1, including files with no Version attribute (read
		    // as 0), need their names checked while loading.
		    get { return 3.1M > _xmlPersistVersion; }
		}

		/// <summary>
		/// Loads layout from specified file.
		/// </summary>
		/// <param name="fileName">Path to report layout file</param>
		[LocalizedDescription("Desc_ActiveReport_LoadLayout")]
		[Obsolete("This method has been deprecated. Please, use LoadLayout(XmlReader) method instead")]
		public void LoadLayout(string fileName)
		{
			ArrayList unused;
			LoadLayout(fileName, out unused);
		}

		/// <summary>
		/// Loads layout from specified file.
		/// </summary>
		/// <param name="fileName">Path to report layout file</param>
		/// <param name="errors">Array that receives errors while loading layout</param>
		[LocalizedDescription("Desc_ActiveReport_LoadLayout")]
		[Obsolete("This method has been deprecated. Please, use LoadLayout(XmlReader) method instead")]
		public void LoadLayout(string fileName, out ArrayList errors)
		{
			// Raised before the file is opened, so handlers run even when the file fails to load.
			OnLayoutLoading(EventArgs.Empty);

			if (((IComponent)this).Site == null)
				((IComponent)this).Site = null;
			string directory = Path.GetDirectoryName(fileName);
			// Resource paths are set before loading so that the layout can resolve files relative
			// to its own folder.
			SetResourceLocatorUri(directory, Path.IsPathRooted(directory));

			using (XmlTextReader xr = new XmlTextReader(fileName))
			{
				// With no resolver, external entities and DTDs in the layout are not fetched.
				xr.XmlResolver = null;
				XmlDocument xmlDoc = LoadXmlDoc(xr);

				// Layouts below version 4.0 use the old loader followed by validation; 4.0 and
				// above go through the serialization manager, which returns its own errors.
				if (_xmlPersistVersion < 4.0M)
				{
					LoadXmlLayout(xmlDoc, NeedsNameCheck);
					errors = Validate();
				}
				else
					errors = LoadLayout2(xmlDoc);

				// Raised only after a load that succeeded; an exception skips it.
				OnLayoutLoaded(EventArgs.Empty);
			}
		}

		/// <summary>
		/// Loads layout from specified stream.
		/// </summary>
		/// <param name="stream">Stream with report layout</param>
		/// <example> This shows how to load a layout of the report from a stream 
		/// that corresponds to a report document (.rdlx). This example assumes that
		/// you have a MemoryStream object named stream. 
		/// <code>
		/// SectionReport r = new SectionReport(); 
		/// r.LoadLayout(stream);
		/// </code>
		/// </example>
		[LocalizedDescription("Desc_ActiveReport_LoadLayout")]
        [Obsolete("This method has been deprecated. Please, use LoadLayout(XmlReader) method instead")]
		public void LoadLayout(Stream stream)
		{
			ArrayList unused;
			LoadLayout(stream, out unused);
		}

		/// <summary>
		/// Loads layout from specified stream.
		/// </summary>
		/// <param name="stream">Stream with report layout</param>
		/// <param name="errors">Array that receives errors while loading layout</param>
		[LocalizedDescription("Desc_ActiveReport_LoadLayout")]
        [Obsolete("This method has been deprecated. Please, use LoadLayout(XmlReader) method instead")]
		public void LoadLayout(Stream stream, out ArrayList errors)
		{
			if (stream == null)
				throw new ReportException("Can't load report layout - IO stream is null.");

			OnLayoutLoading(EventArgs.Empty);

		    // The encoding is detected from the byte order mark, UTF-16 otherwise, and leaveOpen
		    // keeps the caller's stream open after the reader is disposed.
		    using (XmlTextReader xr = new XmlTextReader(new StreamReader(stream, Encoding.Unicode, true, 4096, true)))
		    {
		        xr.XmlResolver = null;
		        XmlDocument xmlDoc = LoadXmlDoc(xr);

		        if (_xmlPersistVersion < 4.0M)
		        {
		            LoadXmlLayout(xmlDoc, NeedsNameCheck);
		            errors = Validate();
		        }
		        else
		            errors = LoadLayout2(xmlDoc);

		        OnLayoutLoaded(EventArgs.Empty);
		    }
		}



		private XmlDocument LoadXmlDoc(XmlReader reader)
		{
			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.Load(reader);

		    if (((IComponent)this).Site == null)
		        ((IComponent)this).Site = null;
		    
			XmlAttributeCollection atrVersion = xmlDoc.DocumentElement.Attributes;
			// read version
			_xmlPersistVersion = 0;
			XmlNode node = atrVersion.GetNamedItem("Version");
			if (node != null)
				_xmlPersistVersion = decimal.Parse(node.Value, System.Globalization.CultureInfo.InvariantCulture);

			return xmlDoc;
		}

		protected virtual void OnLayoutLoading(EventArgs args)
		{
			EventHandler eh = layoutLoadingHandler;
			if (eh != null)
				eh(this, args);
		}

        protected virtual void OnLayoutLoaded(EventArgs args)
        {
            // Exceptions from LayoutLoaded handlers are swallowed so a failing handler cannot make
            // a finished load fail.
            try
            {
                EventHandler eh = layoutLoadedHandler;
				if (eh != null)
					eh(this, args);
			}
			catch
			{
			}
		}

		private ArrayList LoadLayout2(XmlDocument xmlDoc)
		{
			// Outside a designer the page settings are reset before the layout fills them in.
			if (site == null)
				this.m_pageSettings = new PageSettings();

            var sm = new SerializationManager();
		    var ret = sm.Deserialize(this, xmlDoc);
            // The script is adjusted after loading and before change notifications, so listeners
            // see the adjusted script.
            Script = ScriptFixer.FixScript(Script);
            if(Sections != null)
		        Sections.FireChanged();
            // Load-complete notices are sent only after the whole document has been read, so
            // handlers see every parameter and calculated field.
            if (m_parameters != null) Parameters.FireLoadComplete();
		    if (this.CalculatedFields != null) CalculatedFields.FireLoadComplete();
            return ret;
        }

		#endregion Save/Load layout methods
    }
}
