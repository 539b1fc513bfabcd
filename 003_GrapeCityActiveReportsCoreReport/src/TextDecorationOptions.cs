/*
 * Holds three optional text decoration flags (overline, line-through and underline), where null
 * means not specified, and loads them from JSON when given.
 */
using System.Text.Json;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	/// <summary>
	/// The global qualifier is needed because this class has the same name as the interface it
	/// implements.
	/// </summary>
	internal class TextDecorationOptions : OptionBase, global::TextDecorationOptions, IChartOption
	{
		private bool? _overline;
		[ValueConverter(typeof(NullableBoolJsonConverter), true)]
		public bool? overline
		{
			get
			{
				return _overline;
			}
			set
			{
				// Assigns when no flag is stored yet or the new value differs, and the other two
				// setters follow the same rule.
				if(false == _overline.HasValue || _overline != value)
				{
					_overline = value;
				}
			}
		}
		private bool? _lineThrough;
		[ValueConverter(typeof(NullableBoolJsonConverter), true)]
		public bool? lineThrough
		{
			get
			{
				return _lineThrough;
			}
			set
			{
				if(false == _lineThrough.HasValue || _lineThrough != value)
				{
					_lineThrough = value;
				}
			}
		}
		private bool? _underline;
		[ValueConverter(typeof(NullableBoolJsonConverter), true)]
		public bool? underline
		{
			get
			{
				return _underline;
			}
			set
			{
				if(false == _underline.HasValue || _underline != value)
				{
					_underline = value;
				}
			}
		}
		public TextDecorationOptions(System.Text.Json.JsonElement? json = null, bool? strict = null) : base(null, strict)
		{
			_overline = null;
			_lineThrough = null;
			_underline = null;
			if(json != null)
			{
				OptionHelper.LoadOptions(this, json, strict);
			}
		}
	}
}
