/*
 * Parses text into ScriptDate values. With no format list it uses
 * EnumHelpers._parseDateByPlatform. With formats, it lazily gets a parser from the
 * DateParserPlugin registry, tries each format in list order and returns the first result that is
 * non-null and not NaN. The shared _dateStringParser has neither formats nor plugins, so it always
 * takes the platform path.
 */
using System;
using System.Collections.Generic;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class DateStringParser: IDateParser2
	{
		private readonly System.Collections.Generic.List<string> _formats;
		private readonly PluginCollection _plugins;
		/// <summary>
		/// SyncRoot is static, so all instances share one lock while each keeps its own cached
		/// _dateParser.
		/// </summary>
		private static readonly object SyncRoot = new object();
		private IDateParser _dateParser;
		public DateStringParser(List<string> formats = null, PluginCollection plugins = null)
		{
			_formats = formats;
			_plugins = plugins;
		}
		private IDateParser GetDateParser ()
		{
			var syncRoot = SyncRoot;
			bool lockTaken = false;
			try
			{
				// Enter with lockTaken plus the finally block is the expanded form of a lock
				// statement and releases only a lock actually taken.
				System.Threading.Monitor.Enter(syncRoot, ref lockTaken);
				// Checked inside the lock so concurrent first calls build the parser once per
				// instance; the configs passed are always an empty list.
				if (_dateParser == null)
				{
					System.Collections.Generic.List<IPluginConfig> configs;
					configs = new System.Collections.Generic.List<IPluginConfig>();
					_dateParser = DateParserPlugin._defaultBuildInDateParserBuilders()._dateParser(TextResources.DecodeText("", 57447), configs, _plugins);
				}
				return _dateParser;
			}
			finally
			{
				if (lockTaken)
				{
					System.Threading.Monitor.Exit(syncRoot);
				}
			}
		}
		public GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.ScriptDate _parseDate(string text)
		{
			if (text != null)
			{
				if (DoubleHelper.TypeOf((AggregateValue)text) == "string")
				{
					if (_formats == null)
					{
						System.Nullable<double> date;
						date = EnumHelpers._parseDateByPlatform(text);
						if (date.HasValue)
						{
							return new GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.ScriptDate(date, (TimeZoneInfo)null);
						}
						return null;
					}
					else
					{
						// Read without the lock to skip locking once cached; a null read falls
						// back to GetDateParser, which checks again under the lock.
						var parser = _dateParser;
						if (parser == null)
						{
							parser = GetDateParser();
						}
						// With no parser from the registry no format is tried and the method
						// returns null.
						if (parser != null)
						{
							foreach (var format in _formats)
							{
								GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.ScriptDate result;
								result = parser.parse(text, format);
								if (result != null)
								{
									// A NaN result counts as a failed format; with formats A and
									// B, a NaN from A moves on to B.
									if (!DoubleHelper.isNaN(result.valueOf()))
									{
										return result;
									}
								}
							}
						}
					}
				}
			}
			// Null or non-string text, a failed platform parse and no matching format all end
			// here.
			return null;
		}
		public static readonly GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.DateStringParser _dateStringParser = new GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.DateStringParser( null, null );
	} // DateStringParser
} // GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
