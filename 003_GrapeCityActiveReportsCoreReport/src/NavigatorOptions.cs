/*
 * Holds the placement, visibility and look of a chart's zoom navigator buttons, as an IZoomButtons
 * that ZoomOptions.zoomButtons can hold. The constructor fills every field except margin and space
 * with loader-supplied defaults and only then applies any JSON, so values read from JSON replace
 * the defaults rather than being overwritten by them. Each property setter stores its input as
 * given, with two exceptions: space first goes through a validator, and style swaps null for a
 * fresh style object.
 */
using System.Text.Json;
using GrapeCity.DataVisualization.Options;
using GrapeCity.DataVisualization.Chart;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class NavigatorOptions : OptionBase, IChartOption, global::IZoomButtons
	{
		/// <summary>
		/// The base gets a null JSON element, so nothing is loaded before the default assignments
		/// below; the json argument is used only at the end of this constructor.
		/// </summary>
		public NavigatorOptions(JsonElement? json = null, bool? strictMode = null) : base(default(JsonElement?), strictMode)
		{
			_hAlign = (HAlign)ChartDataLoader.GetIntValue(3);
			_vAlign = (VAlign)ChartDataLoader.GetIntValue(3);
			_style = new ShapeStyleOptions(null, null);
			// Each of these flags is true when the loader's integer is nonzero.
			_showButtons = ChartDataLoader.GetIntValue(1) != 0;
			_showZoomInButton = ChartDataLoader.GetIntValue(1) != 0;
			_showZoomOutButton = ChartDataLoader.GetIntValue(1) != 0;
			_showZoomResetButton = ChartDataLoader.GetIntValue(1) != 0;
			_orientation = (Orientation)ChartDataLoader.GetIntValue(1);
			if (json.HasValue)
			{
				OptionHelper.LoadOptions<NavigatorOptions>(this, json, strictMode);
			}
		}

		private HAlign _hAlign;
		private VAlign _vAlign;
		private IBackgroundStyle _style;
		private bool _showButtons;
		private bool _showZoomInButton;
		private bool _showZoomOutButton;
		private bool _showZoomResetButton;
		/// <summary>
		/// margin and space get no default here, so they stay null until JSON or a caller sets
		/// them.
		/// </summary>
		private Margin _margin;
		private double? _space;
		private Orientation _orientation;

		[ValueConverter(typeof(NullableIntJsonConverter), true, typeof(Orientation), Orientation.Vertical)]
		public Orientation orientation
		{
			get
			{
				return _orientation;
			}
			set
			{
				if (_orientation != value)
				{
					_orientation = value;
				}
			}
		}

		[ValueConverter(typeof(NullableDoubleConverter), true), Validator(typeof(NullableDoubleValidator), true, 0)]
		public double? space
		{
			get
			{
				return _space;
			}
			set
			{
				// A new validator is built on every assignment, and the stored value is whatever
				// validate returns, which is not necessarily the raw input.
				value = new NullableDoubleValidator(ChartDataLoader.GetIntValue(1) != 0, ChartDataLoader.GetDoubleValue(0), null, ChartDataLoader.GetIntValue(0) != 0, ChartDataLoader.GetIntValue(0) != 0, ChartDataLoader.GetIntValue(0) != 0, ChartDataLoader.GetIntValue(0) != 0).validate(value, TextResources.DecodeText("", 63186), this);
				if (_space != value)
				{
					_space = value;
				}
			}
		}

		[ValueConverter(typeof(PaddingConverter), false)]
		public Margin margin
		{
			get
			{
				return _margin;
			}
			set
			{
				if (!ReferenceEquals(_margin, value))
				{
					_margin = value;
				}
			}
		}

		[ValueConverter(typeof(NullableBoolJsonConverter), true, true)]
		public bool showZoomResetButton
		{
			get
			{
				return _showZoomResetButton;
			}
			set
			{
				if (_showZoomResetButton != value)
				{
					_showZoomResetButton = value;
				}
			}
		}

		[ValueConverter(typeof(NullableBoolJsonConverter), true, true)]
		public bool showZoomOutButton
		{
			get
			{
				return _showZoomOutButton;
			}
			set
			{
				if (_showZoomOutButton != value)
				{
					_showZoomOutButton = value;
				}
			}
		}

		[ValueConverter(typeof(NullableBoolJsonConverter), true, true)]
		public bool showZoomInButton
		{
			get
			{
				return _showZoomInButton;
			}
			set
			{
				if (_showZoomInButton != value)
				{
					_showZoomInButton = value;
				}
			}
		}

		[ValueConverter(typeof(NullableBoolJsonConverter), true, true)]
		public bool showButtons
		{
			get
			{
				return _showButtons;
			}
			set
			{
				if (_showButtons != value)
				{
					_showButtons = value;
				}
			}
		}

		[ValueConverter(typeof(NullableIntJsonConverter), true, typeof(HAlign), HAlign.Right)]
		public HAlign hAlign
		{
			get
			{
				return _hAlign;
			}
			set
			{
				if (_hAlign != value)
				{
					_hAlign = value;
				}
			}
		}

		[ValueConverter(typeof(NullableIntJsonConverter), true, typeof(VAlign), VAlign.Bottom)]
		public VAlign vAlign
		{
			get
			{
				return _vAlign;
			}
			set
			{
				if (_vAlign != value)
				{
					_vAlign = value;
				}
			}
		}

		[ValueConverter(typeof(ObjectConverter), true, "_ButtonStyleOption")]
		public IBackgroundStyle style
		{
			get
			{
				return _style;
			}
			set
			{
				if (!ReferenceEquals(_style, value))
				{
					// A null assignment becomes a new ShapeStyleOptions(null, null), which,
					// together with the constructor's default, keeps style non-null through this
					// setter. Assigning null while _style is already null would skip this branch,
					// but the constructor rules that out.
					if (value == null)
					{
						value = new ShapeStyleOptions(null, null);
					}
					_style = value;
				}
			}
		}
	}
}
