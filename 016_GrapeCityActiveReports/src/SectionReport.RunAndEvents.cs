/*
 * Controls a report run and publishes its lifecycle events. Run rethrows any stored license error
 * before handing off to RunImpl. Restart and Cancel both stop the run and discard the generated
 * pages, and Restart also resets data, printer and parameter state so Run can be called again.
 * Every event keeps its handlers in a backing delegate field and updates it with a lock-free
 * compare-and-swap loop. The static constructor and InitServices pick platform services only on
 * fully trusted Windows and otherwise fall back to defaults, and a lazily built, cached set
 * collects the assemblies of configured data providers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using GrapeCity.ActiveReports.Configuration;
using GrapeCity.ActiveReports.Document.Section;
using GrapeCity.ActiveReports.Internal;
using GrapeCity.ActiveReports.Tools;

namespace GrapeCity.ActiveReports
{
	public partial class SectionReport : MarshalByRefObject, IComponent, IDisposable, IStyleSheetProvider, ISupportInitialize, ICloneable
	{
		#region Private Members

		/// <summary>
		/// Runs once for the type. Resources are injected on every platform, but the platform
		/// services are fetched only on Windows under full trust; elsewhere this constructor leaves
		/// those static service fields unset.
		/// </summary>
		static SectionReport()
		{
			EmbeddedResourceManager.InjectTo(typeof(Resources));
			// Returning early here skips the GetServices call entirely rather than filling the
			// fields with fallbacks.
			if (!PlatformHelper.IsWindows || !AppDomain.CurrentDomain.IsFullyTrusted)
			{
				return;
			}
			WinCoreTools.GetServices(
				out UiService,
				out WinFormsService,
				out RichTextService,
				out GdiChartRenderer,
				out OleRenderer,
				out CustomControlRenderer);
		}

		#endregion

		#region Properties

		[Browsable(false)]
		[LocalizedDescription("Desc_ActiveReport_DataSourceChanged")]
		public event EventHandler DataSourceChanged
		{
			// Builds the combined delegate from a snapshot and stores it only if the field still
			// holds that snapshot. CompareExchange returns the value it actually found, so if
			// another thread changed the field in between, the loop retries with the newer list
			// and no subscription is lost.
			add
			{
				var sub = dataSourceChangedHandler;
				EventHandler tmp;
				do
				{
					tmp = sub;
					sub = Interlocked.CompareExchange(ref dataSourceChangedHandler, tmp + value, tmp);
				}
				while ((object)sub != (object)tmp);
			}
			// Same loop as add, using delegate removal. If value is not subscribed, tmp - value
			// equals tmp, the exchange succeeds unchanged and the loop ends after one pass.
			remove
			{
				var sub = dataSourceChangedHandler;
				EventHandler tmp;
				do
				{
					tmp = sub;
					sub = Interlocked.CompareExchange(ref dataSourceChangedHandler, tmp - value, tmp);
				}
				while ((object)sub != (object)tmp);
			}
		}

		[LocalizedDescription("Desc_ChartControl_DataSource")]
		[Category("Data")]
		[Editor("GrapeCity.ActiveReports.Design.ArDesigner.TypeEditors.DataSourceUIEditor, VELROVEX.ActiveReports.Design.Win, Version=19.0.1.0, Culture=neutral, PublicKeyToken=cc4967777c49a3ff", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
		[TypeConverter(typeof(DataSourceConverter))]
		public object DataSource
		{
			get
			{
				return GetDataSource();
			}
			set
			{
				SetDataSource(value);
			}
		}

		/// <summary>
		/// Start report output. Writes data into <see cref="Document"/>.
		/// </summary>
		/// <exception cref="LicenseException"></exception>
		[LocalizedDescription("Desc_ActiveReport_Run")]
		public void Run(bool syncDocument)
		{
			// The license error is stored earlier and rethrown on every call, so no output is
			// produced while it is set.
			if (_licenseError != null)
				throw _licenseError;
			RunImpl(syncDocument);
		}

		/// <summary>
		/// Clear old output. Client needs to call <see cref="Run(bool)"/> after this method.
		/// </summary>
		[LocalizedDescription("Desc_ChartControl_Restart")]
		public void Restart()
		{
			// Stop runs first, so the document is no longer marked in progress and the state is
			// Idle before the output is torn down.
			Stop();
			m_bReportOutputReady = false;
			if (m_process != null)
				m_process.m_bDataInitializeFired = false;
			if (m_dataLayer != null)
				m_dataLayer.Close();
			// Discards the pages already generated; the next Run writes into an empty document.
			this.Document.Pages.Clear();
			// Printer settings are reapplied only for a top-level report; subreports skip this
			// step.
			if (!IsSubReport())
			{
				// If the configured printer service throws, the default printer service is used
				// instead. The fallback call is not guarded, so an exception from it propagates to
				// the caller.
				try
				{
					this.PrinterPageSettings = PrinterService.ApplyPrinterSettings(this.PageSettings);
				}
				catch
				{
					this.PrinterPageSettings = DefaultPrinterService.Instance.ApplyPrinterSettings(this.PageSettings);
				}
			}
			// Marks the parameters as needing a prompt so they are asked for again on the next
			// run.
			if (Parameters != null)
				Parameters.NeedsPrompt = true;
		}

		/// <summary>
		/// Stop the task.
		/// </summary>
		[LocalizedDescription("Desc_ActiveReport_Stop")]
		public void Stop()
		{
			if (this.Document != null)
				this.Document.InProgress = false;
			m_state = ReportState.Idle;
			ResetControlInfo();
		}

		/// <summary>
		/// Cancels the running task.
		/// </summary>
		[LocalizedDescription("Desc_ActiveReport_Cancel")]
		public void Cancel()
		{
			// The cancel flag is set before Stop and before the callback, so it is already true
			// while both run.
			m_bCancelFlag = true;
			Stop();
			m_bReportOutputReady = false;
			// Like Restart, Cancel discards the generated pages, but it leaves the data layer,
			// printer settings and parameters untouched.
			this.Document.Pages.Clear();
			
			// The callback is optional and is invoked only when one has been assigned.
			if (cancelCallback != null)
				cancelCallback();
		}

		/// <summary>
		/// Gets current page number that is being rendered.
		/// </summary>
		[LocalizedDescription("Desc_ActiveReport_PageNumber")]
		[Browsable(false)]
		public int PageNumber
		{
			// The stored page index is zero-based and the property is one-based, so an index of 0
			// reports page 1.
			get { return m_nCurPage + 1; }
		}

		/// <summary>
		/// Gets/Sets the layout action of the report.
		/// </summary>
		[Browsable(false)]
		[LocalizedDescription("Desc_ActiveReport_LayoutAction")]
		public LayoutAction LayoutAction
		{
			// The value is kept in a single byte and cast back to the enum, so it round-trips enum
			// values that fit in a byte.
			get { return (LayoutAction)m_layoutAction; }
			set { m_layoutAction = (byte)value; }
		}

		/// <summary>
		/// Gets the state of the report.
		/// </summary>
		[LocalizedDescription("Desc_ActiveReport_State")]
		[Browsable(false)]
		public ReportState State
		{
			get { return m_state; }
		}

		/// <summary>
		/// Gets the report page that is being rendered.
		/// </summary>
		[LocalizedDescription("Desc_ActiveReport_CurrentPage")]
		[Browsable(false)]
		public Page CurrentPage
		{
			get { return m_currentPage; }
		}

		#region *** Event Handlers ***

		/// <summary>
		/// Occurs when the report requires new data (rendering is in progress).
		/// </summary>
		[LocalizedDescription("Desc_ActiveReport_FetchData")]
		public event FetchEventHandler FetchData
		{
			add
			{
				var sub = fetchDataHandler;
				FetchEventHandler tmp;
				do
				{
					tmp = sub;
					sub = Interlocked.CompareExchange(ref fetchDataHandler, tmp + value, tmp);
				}
				while ((object)sub != (object)tmp);
			}
			remove
			{
				var sub = fetchDataHandler;
				FetchEventHandler tmp;
				do
				{
					tmp = sub;
					sub = Interlocked.CompareExchange(ref fetchDataHandler, tmp - value, tmp);
				}
				while ((object)sub != (object)tmp);
			}
		}

		/// <summary>
		/// Occurs when report generation is started.
		/// </summary>
		[LocalizedDescription("Desc_ActiveReport_ReportStart")]
		public event EventHandler ReportStart
		{
			add
			{
				var sub = reportStartHandler;
				EventHandler tmp;
				do
				{
					tmp = sub;
					sub = Interlocked.CompareExchange(ref reportStartHandler, tmp + value, tmp);
				}
				while ((object)sub != (object)tmp);
			}
			remove
			{
				var sub = reportStartHandler;
				EventHandler tmp;
				do
				{
					tmp = sub;
					sub = Interlocked.CompareExchange(ref reportStartHandler, tmp - value, tmp);
				}
				while ((object)sub != (object)tmp);
			}
		}

		/// <summary>
		/// Occurs when report generation is completed.
		/// </summary>
		[LocalizedDescription("Desc_ActiveReport_ReportEnd")]
		public event EventHandler ReportEnd
		{
			add
			{
				var sub = reportEndHandler;
				EventHandler tmp;
				do
				{
					tmp = sub;
					sub = Interlocked.CompareExchange(ref reportEndHandler, tmp + value, tmp);
				}
				while ((object)sub != (object)tmp);
			}
			remove
			{
				var sub = reportEndHandler;
				EventHandler tmp;
				do
				{
					tmp = sub;
					sub = Interlocked.CompareExchange(ref reportEndHandler, tmp - value, tmp);
				}
				while ((object)sub != (object)tmp);
			}
		}

		/// <summary>
		/// Occurs when report generation is started for a new page.
		/// </summary>
		[LocalizedDescription("Desc_ActiveReport_PageStart")]
		public event EventHandler PageStart
		{
			add
			{
				var sub = pageStartHandler;
				EventHandler tmp;
				do
				{
					tmp = sub;
					sub = Interlocked.CompareExchange(ref pageStartHandler, tmp + value, tmp);
				}
				while ((object)sub != (object)tmp);
			}
			remove
			{
				var sub = pageStartHandler;
				EventHandler tmp;
				do
				{
					tmp = sub;
					sub = Interlocked.CompareExchange(ref pageStartHandler, tmp - value, tmp);
				}
				while ((object)sub != (object)tmp);
			}
		}

		/// <summary>
		/// Occurs when report generation is completed for a new page.
		/// </summary>
		[LocalizedDescription("Desc_ActiveReport_PageEnd")]
		public event EventHandler PageEnd
		{
			add
			{
				var sub = pageEndHandler;
				EventHandler tmp;
				do
				{
					tmp = sub;
					sub = Interlocked.CompareExchange(ref pageEndHandler, tmp + value, tmp);
				}
				while ((object)sub != (object)tmp);
			}
			remove
			{
				var sub = pageEndHandler;
				EventHandler tmp;
				do
				{
					tmp = sub;
					sub = Interlocked.CompareExchange(ref pageEndHandler, tmp - value, tmp);
				}
				while ((object)sub != (object)tmp);
			}
		}

		/// <summary>
		/// Occurs when report processing is started.
		/// </summary>
		[LocalizedDescription("Desc_ActiveReport_DataInitialize")]
		public event EventHandler DataInitialize
		{
			add
			{
				var sub = dataInitializeHandler;
				EventHandler tmp;
				do
				{
					tmp = sub;
					sub = Interlocked.CompareExchange(ref dataInitializeHandler, tmp + value, tmp);
				}
				while ((object)sub != (object)tmp);
			}
			remove
			{
				var sub = dataInitializeHandler;
				EventHandler tmp;
				do
				{
					tmp = sub;
					sub = Interlocked.CompareExchange(ref dataInitializeHandler, tmp - value, tmp);
				}
				while ((object)sub != (object)tmp);
			}
		}

		/// <summary>
		/// Occurs when report pages are processed.
		/// </summary>
		[LocalizedDescription("Desc_ActiveReport_PrintProgress")]
		public event EventHandler PrintProgress
		{
			add
			{
				var sub = printProgressHandler;
				EventHandler tmp;
				do
				{
					tmp = sub;
					sub = Interlocked.CompareExchange(ref printProgressHandler, tmp + value, tmp);
				}
				while ((object)sub != (object)tmp);
			}
			remove
			{
				var sub = printProgressHandler;
				EventHandler tmp;
				do
				{
					tmp = sub;
					sub = Interlocked.CompareExchange(ref printProgressHandler, tmp - value, tmp);
				}
				while ((object)sub != (object)tmp);
			}
		}

		/// <summary>
		/// Occurs when report processing is stopped.
		/// </summary>
		[LocalizedDescription("Desc_ActiveReport_PrintAborted")]
		public event EventHandler PrintAborted
		{
			add
			{
				var sub = printAbortedHandler;
				EventHandler tmp;
				do
				{
					tmp = sub;
					sub = Interlocked.CompareExchange(ref printAbortedHandler, tmp + value, tmp);
				}
				while ((object)sub != (object)tmp);
			}
			remove
			{
				var sub = printAbortedHandler;
				EventHandler tmp;
				do
				{
					tmp = sub;
					sub = Interlocked.CompareExchange(ref printAbortedHandler, tmp - value, tmp);
				}
				while ((object)sub != (object)tmp);
			}
		}

		/// <summary>
		/// Occurs when no data is available to process.
		/// </summary>
		[LocalizedDescription("Desc_ActiveReport_NoData")]
		public event EventHandler NoData
		{
			add
			{
				var sub = noDataHandler;
				EventHandler tmp;
				do
				{
					tmp = sub;
					sub = Interlocked.CompareExchange(ref noDataHandler, tmp + value, tmp);
				}
				while ((object)sub != (object)tmp);
			}
			remove
			{
				var sub = noDataHandler;
				EventHandler tmp;
				do
				{
					tmp = sub;
					sub = Interlocked.CompareExchange(ref noDataHandler, tmp - value, tmp);
				}
				while ((object)sub != (object)tmp);
			}
		}

		#endregion

		internal FieldsCache FieldsCache
		{
			// Created on first access and reused afterwards; until then the backing field stays
			// empty.
			get { return _fieldsCache ?? (_fieldsCache = new SectionFieldsCache(this));	}
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Chooses the printer service by the same platform and trust test as the static
		/// constructor. A null result from WinCoreTools also falls back to
		/// DefaultPrinterService.Instance.
		/// </summary>
		private void InitServices()
		{
			IPrinterService printerService;
			if (PlatformHelper.IsWindows && AppDomain.CurrentDomain.IsFullyTrusted)
			{
				printerService = WinCoreTools.GetPrinterService() ?? DefaultPrinterService.Instance;
			}
			else
			{
				printerService = DefaultPrinterService.Instance;
			}
			PrinterService = printerService;

			// The native printer is passed on only when the document has one and the chosen
			// service implements IWinPrinterService; otherwise this step is skipped.
			if (this.Document.Printer.WinPrinter != null)
			{
				var winPrinterService = PrinterService as IWinPrinterService;
				if (winPrinterService != null)
					winPrinterService.Init(this.Document.Printer.WinPrinter);
			}

			InitMetricsProvider();
		}

		/// <summary>
		/// Gets or sets a value indicating whether the <see cref="SectionReport"/> should be considered dirty.
		/// </summary>
		[Browsable(false)]
		[LocalizedDescription("Desc_ActiveReport_IsDirty")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IsDirty
		{
			get { return _isDirty; }
			// The handler is raised on every assignment, even when the new value equals the old
			// one.
			set
			{
				_isDirty = value;
				if (dirtyChangedHandler != null)
					dirtyChangedHandler(this, EventArgs.Empty);
			}
		}

		/// <summary>Gets or sets a value indicating whether to show the parameter UI.</summary>
		[DefaultValue(true)]
		[LocalizedDescription("Desc_ActiveReport_ShowParameterUI")]
		[Category("Appearance")]
		public bool ShowParameterUI
		{
			get { return m_bShowParamUI; }
			// Any change to this setting marks the report dirty, which in turn raises the
			// dirty-changed handler.
			set { m_bShowParamUI = value; IsDirty = true; }
		}

		/// <summary>
		/// Occurs when parameter UI is closed.
		/// </summary>
		[LocalizedDescription("Desc_ActiveReport_ParameterUIClosed")]
		public event ParameterUIClosedHandler ParameterUIClosed
		{
			add
			{
				var sub = parameterUIClosedHandler;
				ParameterUIClosedHandler tmp;
				do
				{
					tmp = sub;
					sub = Interlocked.CompareExchange(ref parameterUIClosedHandler, tmp + value, tmp);
				}
				while ((object)sub != (object)tmp);
			}
			remove
			{
				var sub = parameterUIClosedHandler;
				ParameterUIClosedHandler tmp;
				do
				{
					tmp = sub;
					sub = Interlocked.CompareExchange(ref parameterUIClosedHandler, tmp - value, tmp);
				}
				while ((object)sub != (object)tmp);
			}
		}

		/// <summary>
		/// Passes the cancelled flag straight to the subscribers; with no subscribers nothing
		/// happens.
		/// </summary>
		public void RaiseParameterUIClosed(bool cancelled)
		{
			if (parameterUIClosedHandler != null)
				parameterUIClosedHandler(this, cancelled);
		}

		/// <summary>
		/// Gets the collection of report parameters.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public GrapeCity.ActiveReports.SectionReportModel.ParameterCollection Parameters
		{
			get { return GetParameters(); }
		}

		public void AddAssembly(Assembly assembly)
		{
			// Appends the assembly; this method does not check for duplicates.
			_externalAssemblyList.Add(assembly);
		}
		#endregion

		#region Culture

		[TypeConverter(typeof(CultureConverter))]
		[DefaultValue((string)null)]
		[LocalizedDescription("CulturePropertyDescription")]
		[Category("Data")]
		[Localizable(true)]

		public CultureInfo Culture
		{
			get { return _cultureInfo; }
			set
			{
				// CultureInfo does not overload ==, so this compares references. Assigning the
				// same instance returns early, while an equal but distinct instance is still
				// validated and stored.
				if (value == _cultureInfo)
					return;
				// Null is accepted, and so is any specific culture such as en-US. A neutral
				// culture such as en is rejected with an ArgumentException and leaves the current
				// value unchanged.
				if (value is null || !value.IsNeutralCulture)
					_cultureInfo = value;
				else
					throw new ArgumentException(Resources.ERROR_INVALID_CULTURE);
			}
		}

		#endregion Culture

		#region Internals

		/// <summary>
		/// Lazily builds a set shared by all reports. The field is read once without locking, and
		/// only a missing set takes the lock, where it is checked again so only one thread builds
		/// it.
		/// </summary>
		private static HashSet<Assembly> AssembliesFromConfig
		{
			get
			{
				var cached = _assembliesFromConfig;
				if (cached != null)
					return cached;
				lock (_lock)
				{
					if (_assembliesFromConfig != null)
						return _assembliesFromConfig;
					// A HashSet is used so that several providers living in the same assembly add
					// that assembly only once.
					var res = new HashSet<Assembly>();
					try
					{
						var cfg = new ReportingConfiguration();
						// Reads the assembly-qualified type name of each configured data provider;
						// entries with a null name are skipped below.
						var expressionProviderTypeNames = cfg.DataProviders.Select(x => x.AssemblyQualifiedName).ToList();
						foreach (var expressionProviderTypeName in expressionProviderTypeNames)
						{
							if (expressionProviderTypeName == null)
								continue;
							// Each name is resolved on its own and any exception is swallowed, so
							// one unresolvable entry does not stop the others. Type.GetType
							// returns null for a type it cannot find, and that case is skipped as
							// well.
							try
							{
								var t = Type.GetType(expressionProviderTypeName);
								var asm = t?.Assembly;
								if (asm != null)
									res.Add(asm);
							}
							catch
							{
								//no op
							}
						}
					}
					catch
					{
						//no op
					}
					// The set is cached even when reading the configuration failed and it is
					// empty, so a failed read is not retried for the lifetime of the process.
					_assembliesFromConfig = res;
					return _assembliesFromConfig;
				}
			}
		}

		#endregion
	}
}
