/*
 * Exposes a section report's members through reflection handles that the constructor looks up once
 * on the wrapped object's runtime type. The typed members forward to the cached PropertyInfo and
 * MethodInfo handles, including non-public methods for parameters, page settings and the resource
 * base URI. If the object has a credentials event, the wrapper subscribes to it. It relays each
 * request through its own LocateCredentials event and copies the answer back to the data source.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using GrapeCity.ActiveReports.Data.Internal;
using GrapeCity.ActiveReports.SectionReportModel;

namespace GrapeCity.ActiveReports.Viewer.Common.Internal
{
	/// <summary>
	/// Wraps Section Report that may be either a local object or its proxy class from another domain.
	/// </summary>
	internal class SectionReportWrapper : MarshalByRefObject, IDisposable
	{
		private readonly object _obj;
		private readonly PropertyInfo _maxPagesProp;
		private readonly PropertyInfo _binPathProp;
		private readonly MethodInfo _saveMethod;
		private readonly PropertyInfo _printerSettingsProp;
		private readonly MethodInfo _loadLayout;
		private readonly PropertyInfo _parameters;
		private readonly PropertyInfo _showParametersUI;
		private readonly MethodInfo _saveParams;
		private readonly MethodInfo _savePage;
		private readonly MethodInfo _setBaseUri;
		private readonly MethodInfo _setParam;

		public static SectionReportWrapper FromObject(object obj)
		{
			return new SectionReportWrapper(obj as SectionReport ?? obj);
		}

		private SectionReportWrapper(object obj)
		{
			_obj = obj;
			var type = obj.GetType();
			_maxPagesProp = type.GetProperty(nameof(SectionReport.MaxPages));
			_binPathProp = type.GetProperty(nameof(SectionReport.BinPath));
			// Only the overloads that take a single Stream are bound, for both saving and layout
			// loading.
			_saveMethod = type.GetMethod(nameof(SectionReport.RunAndSaveDocument), new []{typeof(Stream)});
			_printerSettingsProp = type.GetProperty(nameof(SectionReport.PrinterSettings));
			_loadLayout = type.GetMethod(nameof(SectionReport.LoadLayout), new []{typeof(Stream)});
			_parameters = type.GetProperty(nameof(SectionReport.Parameters));
			_showParametersUI = type.GetProperty(nameof(SectionReport.ShowParameterUI));
			// These four are non-public instance methods, found by their name strings.
			_setParam = type.GetMethod("SetParameter", BindingFlags.Instance | BindingFlags.NonPublic);
			_saveParams = type.GetMethod("SaveParametersAsXml", BindingFlags.Instance | BindingFlags.NonPublic);
			_savePage = type.GetMethod("SavePageSettingsAsXml", BindingFlags.Instance | BindingFlags.NonPublic);
			_setBaseUri = type.GetMethod("SetResourceLocatorBaseUri", BindingFlags.Instance | BindingFlags.NonPublic);
			// Credential forwarding is optional: any error during subscription is swallowed, and
			// the wrapper works without it.
			try
			{
				SubscribeLocateCredentials(type);
			}
			catch(Exception)
			{
			}
		}
		/// <summary>
		/// Keeps this method compiled separately, so a failure to resolve the types it references
		/// is raised at the call inside the constructor's try block and caught there.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void SubscribeLocateCredentials(Type type)
		{
			var eventInfo = type.GetEvent(nameof(SectionReport.LocateDataSourceCredentials), BindingFlags.Instance | BindingFlags.Public);
			// An object without the event gets no subscription.
			if (eventInfo == null)
				return;
			// AddEventHandler needs a delegate of the event's own handler type, so
			// OnLocateCredentials is rebound to this wrapper under that type.
			var handler = Delegate.CreateDelegate(eventInfo.EventHandlerType, this, ((LocateCredentialsEventHandler) OnLocateCredentials).Method);
			eventInfo.AddEventHandler(_obj, handler);
		}

		public event Chart.Designer.LocateCredentialsEventHandler LocateCredentials;

		private void OnLocateCredentials(object sender, LocateCredentialsEventArgs args)
		{
			// With no subscriber, the data source's credentials are left unchanged.
			if (LocateCredentials == null) return;

			var eventArgs = new Chart.Designer.LocateCredentialsEventArgs(
				args.DataSource,
				args.ReportPath,
				args.PromptText,
				args.Name);

			// Subscribers fill UserName and Password on the copied arguments, with the wrapped
			// report as sender, and those values are then written to the data source.
			LocateCredentials(_obj, eventArgs);
			args.DataSource.SetCredentials(eventArgs.UserName, eventArgs.Password);
		}

		public void SetParameter(string key, string value)
		{
			_setParam.Invoke(_obj, new object[]{key, value});
		}

		public string SaveParametersAsXml()
		{
			return (string)_saveParams.Invoke(_obj, Array.Empty<object>());
		}

		public string SavePageSettingsAsXml()
		{
			return (string)_savePage.Invoke(_obj, Array.Empty<object>());
		}

		public bool ShowParametersUi
		{
			get
			{
				return (bool)_showParametersUI.GetValue(_obj);
			}
			set
			{
				_showParametersUI.SetValue(_obj, value);
			}
		}

		public void LoadLayout(Stream stream)
		{
			_loadLayout.Invoke(_obj, new object[]{stream});
		}

		public long MaxPages
		{
			// Because of the null-conditional calls, MaxPages, BinPath and RunAndSaveDocument do
			// nothing, and PrinterSettings returns null, when the member is absent.
			set { _maxPagesProp?.SetValue(_obj, value); }
		}

		public string BinPath
		{
			set { _binPathProp?.SetValue(_obj, value); }
		}

		public void SetResourceLocatorBaseUri(string path)
		{
			_setBaseUri.Invoke(_obj, new object[]{path});
		}

		public void RunAndSaveDocument(Stream stream)
		{
			_saveMethod?.Invoke(_obj, new object[]{stream});
		}

		public byte[] PrinterSettings => _printerSettingsProp?.GetValue(_obj) as byte[];

		/// <summary>
		/// Returns null when the property value is not a ParameterCollection.
		/// </summary>
		public ParameterCollection Parameters => _parameters.GetValue(_obj) as ParameterCollection;

		public void Dispose()
		{
			// Only a wrapped object that implements IDisposable is disposed.
			if (_obj is IDisposable disposable) disposable.Dispose();
		}
	}
}
