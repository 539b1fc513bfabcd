/*
 * Describes a text annotation whose type name is fixed at construction. On top of the inherited
 * data-label options it adds a group name, a group alignment, horizontal and vertical alignment,
 * and a marker symbol. The constructor sets defaults first and then lets OptionHelper.LoadOptions
 * overwrite them from JSON when one is passed.
 */
using System;
using System.Text.Json;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class CustomLabelAnnotation : DataLabelOptions, IAnnotationGroup, IAnnotationItem, IAnnotation2, ConditionOption, IChartOption
	{
		[ValueConverter(typeof(StringConverter), true)]
		public override string type
		{
			get
			{
				return typeName;
			}
			// The setter discards its argument, so type always reports the typeName assigned in
			// the constructor.
			set
			{
			}
		}
		[ValueConverter(typeof(StringConverter), true)]
		public string groupName
		{
			get
			{
				return _groupName;
			}
			set
			{
				if(_groupName != value)
				{
					_groupName = value;
				}
			}
		}
		[ValueConverter(typeof(ObjectConverter), false, "_TextPlotTextSymbolOption")]
		public IMarkerOptions symbol
		{
			get
			{
				return _symbol;
			}
			set
			{
				if(_symbol != value)
				{
					// Null is swapped for a fresh MarkerOptions2, so together with the constructor
					// default, symbol never reads as null.
					if(null == value)
					{
						value = new MarkerOptions2(null, null);
					}
					_symbol = value;
				}
			}
		}
		[ValueConverter(typeof(NullableIntJsonConverter), true, typeof(GrapeCity.DataVisualization.Options.AnnotationAlign))]
		public GrapeCity.DataVisualization.Options.AnnotationAlign? groupAlign
		{
			get
			{
				return _groupAlign;
			}
			set
			{
				// This is an inequality test on nullable values: two nulls count as equal, while
				// null against any alignment counts as a change.
				if((_groupAlign == value ? 1 : 0) == 0)
				{
					_groupAlign = value;
				}
			}
		}
		[ValueConverter(typeof(NullableIntJsonConverter), true, typeof(GrapeCity.DataVisualization.Options.AnnotationAlign), GrapeCity.DataVisualization.Options.AnnotationAlign.Center)]
		public GrapeCity.DataVisualization.Options.AnnotationAlign hAlign
		{
			get
			{
				return _hAlign;
			}
			set
			{
				if(_hAlign != value)
				{
					_hAlign = value;
				}
			}
		}
		[ValueConverter(typeof(NullableIntJsonConverter), true, typeof(GrapeCity.DataVisualization.Options.AnnotationAlign), GrapeCity.DataVisualization.Options.AnnotationAlign.Middle)]
		public GrapeCity.DataVisualization.Options.AnnotationAlign vAlign
		{
			get
			{
				return _vAlign;
			}
			set
			{
				if(_vAlign != value)
				{
					_vAlign = value;
				}
			}
		}
		private GrapeCity.DataVisualization.Options.AnnotationAlign _hAlign;
		private GrapeCity.DataVisualization.Options.AnnotationAlign _vAlign;
		private GrapeCity.DataVisualization.Options.AnnotationAlign? _groupAlign;
		private IMarkerOptions _symbol;
		private string _groupName;
		/// <summary>
		/// The base receives null instead of json, so loading runs only after the defaults below;
		/// if it ran earlier, these assignments would overwrite the loaded values.
		/// </summary>
		public CustomLabelAnnotation(System.Text.Json.JsonElement? json = null, bool? strict = null) : base(null, strict)
		{
			typeName = "TextPlot";
			_hAlign = GrapeCity.DataVisualization.Options.AnnotationAlign.Center;
			_vAlign = GrapeCity.DataVisualization.Options.AnnotationAlign.Middle;
			_groupAlign = null;
			_symbol = new MarkerOptions2(null, null);
			_groupName = null;
			if(json != null)
			{
				OptionHelper.LoadOptions(this, json, strict);
			}
		}
	}
}
