using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Linq;
using System.Xml;
using GrapeCity.ActiveReports.Document;
using GrapeCity.ActiveReports.Document.Section;
using GrapeCity.ActiveReports.Internal;
using DDCssLib;

namespace GrapeCity.ActiveReports
{
	/// <summary>
	/// Represents a report, and serves as the connection point for all reporting applications.
	/// </summary>
	public partial class SectionReport : MarshalByRefObject, IComponent, IDisposable, IStyleSheetProvider, ISupportInitialize, ICloneable
	{
		/// <summary>
		/// Loads the report from the layout.
		/// </summary>
		/// <param name="layoutDoc">the xml document with layout</param>
		/// <param name="checkNames">whether component names should be check for incorrect symbols and replaced</param>
		void LoadXmlLayout(XmlDocument layoutDoc, bool checkNames)
		{
			// set Suspend Layout
			this.IsSerializing = true;

			// immediately before the report deserialization check all component names for they contain any invalid symbols
			if (checkNames)
			{
				// Names are corrected in the XML before deserialization, so components are created
				// with valid names.
				ComponentNameValidator.ValidateAndCorrectComponentNames(layoutDoc);
			}

			XmlElement xeRoot = layoutDoc.DocumentElement;
			XmlAttributeCollection xac = xeRoot.Attributes;
			XmlNode xan;

			//Load GUIDs
			xan = xac.GetNamedItem("GUIDLIB");
			xan = xac.GetNamedItem("GUIDREP");

			// Read Version
			this._xmlPersistVersion = 0;
			// A missing Version leaves 0, which enables the old script method renames below.
			xan = xac.GetNamedItem("Version");
			if (xan != null)
				this._xmlPersistVersion = decimal.Parse(xan.Value, System.Globalization.CultureInfo.InvariantCulture);

			//Load PrintWidth
			PropertyDescriptorCollection props = TypeDescriptor.GetProperties(this);
			xan = xac.GetNamedItem("PrintWidth");
			this.m_printWidth = GetDefaultPrintWidth();

			if (xan != null)
			{
				float lf = float.Parse(xan.Value, System.Globalization.CultureInfo.InvariantCulture);
				// Width is stored in twips, 1440 per inch, so 14400 becomes 10 inches.
				lf = lf / 1440;

				PropertyDescriptor prop = props["PrintWidth"];
				if (prop != null)
					prop.SetValue(this, lf);
			}

			//Load ExprErrMsg
			this.expressionErrorMessage = null;
			xan = xac.GetNamedItem("ExprError");
			if (xan != null)
			{
				this.expressionErrorMessage = xan.Value;
			}

			//Load MaxPages
			this.m_maxPages = 0;
			xan = xac.GetNamedItem("MaxPages");
			if (xan != null)
			{
				long lf = long.Parse(xan.Value);

				PropertyDescriptor prop = props["MaxPages"];
				if (prop != null)
					prop.SetValue(this, lf);
			}

			//Load DocumentName
			this.Document.Name = Resources.DefaultSectionReportDocumentName;
			xan = xac.GetNamedItem("DocumentName");
			if (xan != null)
			{
				this.Document.Name = xan.Value;
			}

			//Load ScriptLang
			this.m_scriptLang = Resources.DefaultSectionReportScriptLanguage;
			xan = xac.GetNamedItem("ScriptLang");
			if (xan != null)
			{
				string lf = xan.Value;

				PropertyDescriptor prop = props["ScriptLanguage"];
				if (prop != null)
					prop.SetValue(this, lf);
			}

			//Load Referenced Report's Uri
			xan = xac.GetNamedItem("ReportServerUri");
			if (xan != null)
				this.ReportServerUri = xan.Value;
			//Load UserData
			this.m_userData = null;

			xan = xac.GetNamedItem("UserData");
			if (xan != null)
				this.m_userData = xan.Value;

			//ShowParamUI	 
			this.m_bShowParamUI = true;
			// Only the attribute's presence is checked; whatever its value, the parameter UI is
			// switched off.
			xan = xac.GetNamedItem("ShowParamUI");
			if (xan != null)
			{
				PropertyDescriptor prop = props["ShowParameterUI"];
				if (prop != null)
					prop.SetValue(this, false);
			}

			xan = xac.GetNamedItem("MasterReport");
			if (xan != null)
			{
				PropertyDescriptor prop = props["MasterReport"];
				if (prop != null)
				{
					// Only the exact string "0" turns MasterReport off; any other value turns it
					// on.
					if (xan.Value == "0")
					{
						prop.SetValue(this, false);
					}
					else
					{
						prop.SetValue(this, true);
					}
				}
			}

			xan = xac.GetNamedItem("culture");
			{
				PropertyDescriptor prop = props["Culture"];
				if (prop != null)
				{
					System.Globalization.CultureInfo ci = null;
					if (xan != null)
					{
						if (!String.IsNullOrEmpty(xan.Value))
						{
							ci = new System.Globalization.CultureInfo(xan.Value);
						}
					}
					// A missing or empty culture attribute sets Culture to null rather than
					// keeping the previous culture.
					prop.SetValue(this, ci);
				}
			}

			xan = xac.GetNamedItem("CompatibilityMode");

			// CompatibilityMode is applied only on Windows; a missing attribute resets it to GDI,
			// and services are rebuilt only when the mode actually changes.
			if (xan != null && PlatformHelper.IsWindows)
			{
				var oldCompatMode = this.Document.CompatibilityMode;
				// Parsing ignores case and throws for a name that is not a CompatibilityModes
				// member.
				this.Document.CompatibilityMode = (CompatibilityModes)Enum.Parse(typeof(CompatibilityModes), xan.Value, true);

				if (oldCompatMode != this.Document.CompatibilityMode)
					InitServices();
			}
			else if (PlatformHelper.IsWindows)
			{
				var oldCompatMode = this.Document.CompatibilityMode;
				this.Document.CompatibilityMode = CompatibilityModes.GDI;

				if (oldCompatMode != this.Document.CompatibilityMode)
					InitServices();
			}

			// Reset everything the layout can set, so reloading into an existing report does not
			// keep styles, controls, data or parameters from the previous layout.
			this._styleSheet.Clear();
			foreach (SectionReportModel.Section sec in this.m_sections) { sec.Controls.Clear(); }

			string scrtxt = string.Empty;
			this.m_pageSettings = null;
			this.m_pageSettings = new PageSettings();
			this.m_watermarkAlignment = SectionReportModel.PictureAlignment.Center;
			this.m_watermarkSizeMode = SectionReportModel.SizeModes.Clip;
			this.m_watermarkPrintOnPages = null;
			if (m_watermark != null)
				m_watermark.Dispose();
			m_watermark = null;
			if (this.m_dataLayer != null)
				this.m_dataLayer.DataMember = null;
			this.DataSource = null;
			if (this.m_dataLayer != null)
				this.m_dataLayer.Close();

			if (this.calculatedFields != null)
			{
				this.calculatedFields.DestroyComponents();
				this.calculatedFields.Clear();
			}
			if (m_parameters != null)
			{
				this.m_parameters.DestroyComponents();
				this.m_parameters.Clear();
			}


			bool bStyleSheetFromFileRead = false;
			// Existing sections are destroyed before reading, so a Sections element replaces them
			// instead of adding to them.
			this.m_sections.DestroyComponents();
			for (int i = 0; i < xeRoot.ChildNodes.Count; i++)
			{
				XmlNode xn = xeRoot.ChildNodes[i];
				// Elements with unknown names are skipped without error.
				if (xn.NodeType != XmlNodeType.Element) continue;

				switch (((XmlElement)xn).Name)
				{
					case "StyleSheet":
						XMLReadStyleSheet(xn);
						bStyleSheetFromFileRead = true;
						break;
					case "Sections":
						if (this.m_sections == null)
							this.m_sections = new SectionCollection(this);
						this.m_sections.ReadXml(xn);
						break;
					case "Script":
						scrtxt = XMLReadScript(xn);
						break;
					case "PageSettings":
						this.m_pageSettings.XMLRead(xn);
						break;
					case "Watermark3":
						XMLReadWatermark(xn);
						break;
					case "DataSources":
						XMLReadDataSources(xn);
						break;
					case "CalculatedFields":
						this.calculatedFields.XMLRead(xn);
						break;
					case "Parameters":
						if (m_parameters == null)
							m_parameters = CreateParameterCollection();
						m_parameters.ReadXml(xn);
						break;
					case "ReportComponentTray":
						XMLReadComponentTray(xn);
						break;
				}
			}

			// old report - version 0
			// fixes method names in script to the new one (since 3.0 RC1)
			if (this._xmlPersistVersion == 0 && !string.IsNullOrEmpty(scrtxt))
			{
				// Renames run only for a layout with Version 0 or no Version attribute, and only
				// on a non-empty script.
				scrtxt = scrtxt.Replace("OnReportStart", "ActiveReport_ReportStart");
				scrtxt = scrtxt.Replace("OnReportEnd", "ActiveReport_ReportEnd");
				scrtxt = scrtxt.Replace("OnPageStart", "ActiveReport_PageStart");
				scrtxt = scrtxt.Replace("OnPageEnd", "ActiveReport_PageEnd");
				scrtxt = scrtxt.Replace("OnDataInitialize", "ActiveReport_DataInitialize");
				scrtxt = scrtxt.Replace("OnFetchData", "ActiveReport_FetchData");
				scrtxt = scrtxt.Replace("OnNoData", "ActiveReport_NoData");
			}

			scrtxt = ScriptFixer.FixScript(scrtxt);
			// set Script so that script is compiled after all controls are loaded
			{
				PropertyDescriptor prop = props["Script"];
				if (prop != null)
					prop.SetValue(this, scrtxt);
			}

			// A layout without a StyleSheet element gets the default style sheet.
			if (!bStyleSheetFromFileRead)
				this._styleSheet = new StyleSheet(true);

			// turn on Layout
			this.IsSerializing = false;

		}

		private void XMLReadDataSources(XmlNode node)
		{
			XmlNode xnDM = node.Attributes.GetNamedItem("DataMember");
			if (xnDM != null)
			{
				this.m_dataLayer.DataMember = node.Attributes.GetNamedItem("DataMember").Value;
			}
			else
			{
				this.m_dataLayer.DataMember = null;
			}
			this.DataSource = null;
			this.m_dataLayer.Close();
			// A named data source refers to an existing component: in the designer it is looked up
			// in the host container, otherwise in the report's own Components. An empty name
			// leaves DataSource null.
			XmlNode xn = node.Attributes.GetNamedItem("Name");
			if (xn != null)
			{
				string name = xn.Value;
				if (name == null || name == string.Empty)
					return;

				var site = ((IComponent)this).Site;
				if (site == null)
				{
					this.DataSource = this.Components.Components[name];
					return;
				}
				var host = (site.GetService(typeof(IDesignerHost)) as IDesignerHost);
				if (host == null)
					return;
				this.DataSource = host.Container.Components[name];
				return;
			}
			if (node.ChildNodes.Count == 0)
				return;
			// Without a Name attribute, the first child node holds a serialized provider.
			XmlNode archiveNode = node.ChildNodes[0];
			this.DataSource = Data.ProviderSerializer.Deserialize(archiveNode);
			this.m_dataLayer.Close();
		}

		private string XMLReadScript(XmlNode node)
		{
			return PlatformHelper.ReadCDataUTF8(node) ?? string.Empty;
		}

		private void XMLReadStyleSheet(XmlNode node)
		{
			StyleSheet styleSheet = _styleSheet;
			styleSheet.Clear();
			StyleSheetRule normalRule = null;
			StyleSheetRule rule = null;

			bool containsOldCss = false;

			foreach (XmlNode nodeChild in node.ChildNodes)
			{
				XmlAttribute xa = nodeChild.Attributes["Name"];
				string name = null;
				if (xa != null)
					name = xa.Value;
				string style = null;
				xa = nodeChild.Attributes["Value"];
				if (xa != null)
					style = xa.Value;

				// A Normal rule with an empty value gets the default Normal CSS text.
				if ("Normal".Equals(name, StringComparison.InvariantCultureIgnoreCase) && String.IsNullOrEmpty(style))
					style = new StyleSheet(true).GetRuleByClassName("Normal").CSSText;

				string parent = null;
				xa = nodeChild.Attributes["Parent"];
				if (xa != null)
					parent = xa.Value;

				if (name != null)
					rule = _styleSheet.Add(name, style, parent);

				// The first rule read must be "Normal"; any other first rule marks the sheet as
				// old CSS, stops reading and replaces the whole sheet with the default one.
				if (normalRule == null)
				{
					if (string.Compare("Normal", name, true, System.Globalization.CultureInfo.InvariantCulture) == 0)
					{
						normalRule = rule;
						// Color equality compares more than the ARGB value, so the ToArgb check
						// also catches an opaque white (0xFFFFFFFF, which is -1) that was not
						// created as Color.White.
						if (normalRule.BackColor == Color.White || normalRule.BackColor.ToArgb() == -1)
							normalRule.BackColor = Color.Transparent;
					}
					else
						containsOldCss = true;
				}
				else
				{
					// Restore parent rule
					rule.ParentStyleSheetRule = _styleSheet.GetRuleByClassNameOrNull(parent);

					// A style that lacks any of the base style strings and names no parent
					// inherits from Normal so the missing attributes still resolve.
					if (!String.IsNullOrEmpty(style) && !IsFullyQualifiedStyle(style) && parent == null)
						rule.ParentStyleSheetRule = _styleSheet.GetRuleByClassName("Normal");
				}
				if (containsOldCss) break;
			}

			if (containsOldCss)
			{
				_styleSheet = new StyleSheet(true);
			}

		}

		private bool IsFullyQualifiedStyle(string styleValue)
		{
			// True only when every base style string occurs in the value.
			return baseStyles.All(x => styleValue.Contains(x));
		}

		private void XMLReadComponentTray(XmlNode node)
		{
			IDesignerHost host = null;
			IComponent c = this;
			if (c.Site != null)
			{
				host = c.Site.GetService(typeof(IDesignerHost)) as IDesignerHost;
			}
			SerializationManager srlManager = new SerializationManager(host);
			srlManager.ReadComponentTray(this, node);
		}

		private void WriteXMLComponentTray(XmlDocument layoutDoc)
		{
			IComponent c = this;
			// The tray is written only inside a designer host.
			if (c.Site == null)
				return;
			IDesignerHost host = c.Site.GetService(typeof(IDesignerHost)) as IDesignerHost;
			if (host == null)
				return;

			XmlElement reportComponentTray = layoutDoc.CreateElement("ReportComponentTray");

			SerializationManager srlManager = new SerializationManager(host);
			srlManager.NameTable = new Hashtable(host.Container.Components.Count);

			foreach (IComponent component in host.Container.Components)
			{
				// Reports, sections, controls, parameters and fields are only recorded in the name
				// table so references to them can be resolved; they are not written into the tray.
				if (component is SectionReport ||
					component is SectionReportModel.Section ||
					component is SectionReportModel.ARControl ||
					component is SectionReportModel.Parameter ||
					component is Data.Field)
				{
					if (srlManager.NameTable.ContainsKey(component) || component.Site == null)
						continue;
					srlManager.NameTable[component] = component.Site.Name;
				}

				else
				{
					VerifyReportComponentName(component);
					XmlNode node = srlManager.WriteComponentTray(layoutDoc, component);
					if (node != null)
						reportComponentTray.AppendChild(node);
				}
			}
			layoutDoc.DocumentElement.AppendChild(reportComponentTray);
		}


		/// <summary>
		/// Gets the name of DataMember of DataSource.
		/// </summary>
		/// <returns>A string containing the name of a DataMember of DataSource.</returns>
		private string GetDataMember()
		{
			return m_dataLayer == null ? string.Empty : m_dataLayer.DataMember;
		}

		/// <summary>
		/// Sets the name of DataMember of DataSource.
		/// </summary>
		/// <param name="value"></param>
		private void SetDataMember(string value)
		{
			if (m_dataLayer.DataMember != value)
			{
				m_dataLayer.DataMember = value;
				IsDirty = true;
				dataSourceChangedHandler?.Invoke(this, null);
			}
		}


		/// <summary>
		/// Gets the object specifing the data to bind report to.
		/// </summary>
		/// <returns>An object specifing the data to bind report to.</returns>
		private object GetDataSource()
		{
			return m_dataLayer == null ? null : m_dataLayer.DataSource;
		}

		/// <summary>
		/// Sets the object specifying the data to bind report to
		/// </summary>
		/// <param name="value">Report data source</param>
		private void SetDataSource(object value)
		{
			// Reference comparison, so assigning the same object again does not mark the report
			// dirty, raise the change event or reset the field cache.
			if (!ReferenceEquals(m_dataLayer.DataSource, value))
			{
				m_dataLayer.DataSource = value;
				IsDirty = true;
				dataSourceChangedHandler?.Invoke(this, null);

				if (_fieldsCache != null)
					_fieldsCache.Reset();
			}
		}

		/// <summary>
		/// Runs the report and generates the document.
		/// </summary>
		private void RunImpl(bool syncDocument)
		{
			runDateTime = DateTime.Now;

			delayedPages = new DelayedPageList(Document.Pages);

			// A report that has already produced its output is not run again.
			if (m_bReportOutputReady) // no run for already completed report
				return;

			if (((IComponent)this).Site != null)
			{
				ResetControlInfo();
			}

			ProcessInit(false);

			while (m_state == ReportState.InProgress && !m_bCancelFlag)
			{
				// Pumping window messages between pages keeps a synchronous run from freezing the
				// UI.
				if (syncDocument)
					WinFormsService?.DoEvents();

				ProcessPage();
			}
			// Close runs after a cancel as well as after normal completion.
			ProcessClose();
			if (syncDocument)
				WinFormsService?.DoEvents();
		}

		/// <summary>
		/// This resets up the HasMoreDetail flags on all Page Resident Controls
		/// </summary>
		internal void ResetControlInfo()
		{
			for (var ir = 0; ir < Sections.Count; ir++)
			{
				SectionReportModel.Section sec = this.Sections[ir];
				for (int ic = 0; ic < sec.Controls.Count; ic++)
				{
					SectionReportModel.ReportInfo ri = sec.Controls[ic] as SectionReportModel.ReportInfo;
					if (ri != null)
					{
						ri.Reset();
					}
				}
			}
		}

		/// <summary>
		/// Verify that the report object is not corrupted..
		/// </summary>
		internal void VerifyReportIntegrity()
		{
			Boolean bHasReportHeader = false;
			Boolean bHasPageHeader = false;
			int nGroupHeaderCount = 0;

			int nItemCount = m_sections.Count;
			int i = 0;

			if (nItemCount > 0 && m_sections[i].Type == SectionType.ReportHeader)
			{
				bHasReportHeader = true;
				i++;
			}
			if (i < nItemCount && m_sections[i].Type == SectionType.PageHeader)
			{
				bHasPageHeader = true;
				i++;
			}
			while (i < nItemCount && m_sections[i].Type == SectionType.GroupHeader)
			{
				nGroupHeaderCount++;
				i++;
			}
			// Sections must nest symmetrically: optional ReportHeader, optional PageHeader, any
			// number of GroupHeaders, one Detail, then one GroupFooter per GroupHeader, PageFooter
			// only if PageHeader, ReportFooter only if ReportHeader, and nothing after. For
			// example RH, PH, GH, GH, Detail, GF, GF, PF, RF leaves i at 9, equal to the count.
			bool bValid = nItemCount == 0 || m_sections[i].Type == SectionType.Detail;
			i++;
			for (int ihs = 0; bValid && ihs < nGroupHeaderCount; ihs++)
			{
				bValid = i < nItemCount && m_sections[i].Type == SectionType.GroupFooter;
				i++;
			}
			if (bValid && bHasPageHeader)
			{
				bValid = i < nItemCount && m_sections[i].Type == SectionType.PageFooter;
				i++;
			}
			if (bValid && bHasReportHeader)
			{
				bValid = i < nItemCount && m_sections[i].Type == SectionType.ReportFooter;
				i++;
			}
			if (bValid && i == nItemCount)	// we have processed all the sections.
				return;
			throw new ReportException(Resources.ARException4) { ErrorCode = ReportProcessingError.InvalidReport };
		}

		/// <summary>
		/// Determines if is a Subreport
		/// </summary>
		internal bool IsSubReport()
		{
			return m_bIsSubReport;
		}


		/// <summary>
		/// Gets the internal report execution engine for processing report.
		/// </summary>
		internal ReportProcess Process
		{
			get { return this.m_process; }
		}

		/// <summary>
		/// Gets the page size excluding borders.
		/// </summary>
		internal RectangleF PageRect
		{
			get { return this.m_pageRect; }
		}

		/// <summary>
		/// Gets the page size excluding borders and the detail margin frame.
		/// </summary>
		internal RectangleF MarginRect
		{
			get { return this.m_margRect; }
		}

		/// <summary>
		/// Gets the report size in inches.
		/// </summary>
		internal SizeF CanvasSize
		{
			get { return this.m_canvasSize; }
		}

		/// <summary>
		/// Gets the current # of pages that is layouted so far...
		/// </summary>
		internal int GetRunningPageNo()
		{
			return this.m_nCurPage;
		}

		/// <summary>
		/// Initialize the report and make it ready for page publish...
		/// </summary>
		private void ProcessInit(bool bDelayedInit)
		{
			SectionDocument doc = Document;
			doc.InProgress = true;

			//	Indicate where the Detail Section is.
			foreach (SectionReportModel.Section sec in Sections)
			{
				if (sec.Type == SectionType.Detail)
				{
					m_detailSection = sec;
					break;
				}
			}

			m_state = ReportState.InProgress;

			if (m_process == null)
			{
				m_process = new ReportProcess(this);
			}
			else
			{
				m_process.ClearDrawingLog();
			}

			delayedPages.PageAdded += m_process.m_pageLayout.RenderCrossSectionControls;

			// Delayed init stops here and leaves the rest of the setup to the caller.
			if (bDelayedInit)
			{
				m_process.m_bDelayedInit = true;
				return;
			}

			m_process.InitStep1();

			m_bCancelFlag = false;
			RaiseReportStart();

			InitializeScriptEngine();
			_scriptUpdated = false;
			this.RaiseReportStartScript();
			// ReportStart script may change the script, in which case the engine is rebuilt before
			// continuing.
			if (_scriptUpdated)
				InitializeScriptEngine();

			// setup printer settings.
			if (!IsSubReport())
			{
				try
				{
					// If the printer service fails for any reason, the default printer service is
					// used instead.
					PrinterPageSettings = PrinterService.ApplyPrinterSettings(PageSettings);
				}
				catch
				{
					PrinterPageSettings = DefaultPrinterService.Instance.ApplyPrinterSettings(PageSettings);
				}
			}


			// check the integrity of the object model/ 
			// used when the model is built dynamically...
			VerifyReportIntegrity();

			this.FillCrossSectionControlList(this.Sections,false);

			// Lock all sections and its controls
			LockShape(true);

			if (m_bCancelFlag == false)
			{
				// DataInitialize fires only once per ReportProcess, even if ProcessInit runs
				// again.
				if (m_process.m_bDataInitializeFired == false)
				{
					m_process.m_bDataInitializeFired = true;
					_scriptUpdated = false;
					RaiseDataInitialize();
					if (_scriptUpdated)
						InitializeScriptEngine();
				}

				if (m_bCancelFlag == false)
				{
					string username;
					string password;
					try
					{
						TryGetCredentials(DataSource, String.IsNullOrEmpty(Name) ? "Report" : Name, out username, out password);
						m_dataLayer.Open(username, password);

						//	get section level script block here...
						//	needs to get compiled after the engine is being loaded...
						InitializeSectionScripts();

						// if there were missing parameter - cause the user prompt if he/she didn't specify value yet.
						if (Parameters.NeedsPrompt)
						{
							ParamQuery.Build(this, string.Empty, false);
						}
						Parameters.NeedsPrompt = false;
					}
					catch
					{
						// Close the data source and mark the report failed before rethrowing, so a
						// failed open does not leave the report in progress.
						m_dataLayer.Close();
						ProcessFailure();
						throw;
					}
					CalcBoundaries();

					if (!m_bIsSubReport)
					{
						// A page whose margins leave negative height cannot be laid out;
						// subreports skip this check.
						if (m_pageRect.Bottom - m_pageRect.Top < 0f)
						{
							this.ProcessFailure();
							throw new ReportException(Resources.ARException5) { ErrorCode = ReportProcessingError.InvalidReport };
						}
					}

					//	Initialize script interface to be able to run "Script Editor Script"
					//	Before we get started
					((LayoutProcess)m_process).SE_Initialize(null, username, password, m_pageRect.X, m_pageRect.Y,
						Math.Max(m_pageRect.Right, m_pageRect.Left + m_process.BaseWidth), m_pageRect.Bottom);

					m_nCurPage = 0;
					m_nProcessedPageCount = 0;

					return;
				} //m_bCancelFlag == false
			} // m_bCancelFlag == false
			// Reached only when cancelled: undo the locking and data opening and mark the report
			// completed.
			doc.InProgress = false;
			m_dataLayer.Close();
			LockShape(false);
			Abort();
		}

		/// <summary>
		/// Uninitialize the report and make it ready for page publish...
		/// </summary>
		private void ProcessFailure()
		{
			m_dataLayer.Close();
			LockShape(false);
			Abort();
			Document.InProgress = false;
		}


		internal LayoutProcess GetIExecReport()
		{
			// Creating the process here marks the report as a subreport with delayed init.
			if (m_process == null)
			{
				m_process = new ReportProcess(this);
				m_process.m_sections = Sections;
				m_process.m_bDelayedInit = true;
				m_bIsSubReport = true;
				delayedPages.PageAdded += m_process.m_pageLayout.RenderCrossSectionControls;
			}
			return m_process;
		}

		/// <summary>
		/// aborts report processing.
		/// </summary>
		private void Abort()
		{
			m_state = ReportState.Completed;
		}

		/// <summary>
		/// Collects margin values depending on the global MirrorMargins and Gutter properties and the
		/// current page number
		/// </summary>
		internal Margins GetCurrentPageMargins()
		{
			// Copy the margins so that adding the gutter does not change PageSettings itself.
			Margins margins = new Margins(this.PageSettings.Margins.Left, this.PageSettings.Margins.Top,
				this.PageSettings.Margins.Right, this.PageSettings.Margins.Bottom);

			float gutter = m_pageSettings.Gutter;
			if (gutter != 0f)
			{
				// The gutter goes on the right only when margins are mirrored and m_nCurPage is
				// odd, otherwise on the left. For example, Left 1, Right 1, Gutter 0.5, mirrored,
				// m_nCurPage 3 gives Left 1, Right 1.5.
				if (m_pageSettings.MirrorMargins && (m_nCurPage & 1) != 0)
					margins.Right += gutter;
				else
					margins.Left += gutter;
			}
			return margins;
		}
	}
}
