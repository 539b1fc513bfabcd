/*
 * Describes each chart type offered by the chart wizard and translates between those wizard types
 * and the report's ChartType plus series custom properties. A static constructor builds four
 * shared tables in order: the wizard-to-report map, an image list loaded from resources, the
 * ordered description array, and a lookup from wizard type to description. Every static method
 * reads those tables. ApplyTo writes a description's report type and default properties into a
 * Series, and FromSeries reverses that by inspecting the series type and selected properties.
 * GetByGroup, GetMatching and ToggleFlat pick descriptions for the wizard pane, and a sentinel
 * Empty value stands for no match.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Drawing;

using GrapeCity.ActiveReports.Chart;
using GrapeCity.ActiveReports.Chart.Graphics;
using GrapeCity.ActiveReports.Chart.Win.Wizard;


namespace VELROVEX.ActiveReports.Chart.Win.I
{
	// Chart type description
	//------------------------------------------------------------------------
	internal struct ChartTypeInfo
	{
        /// <summary>
        /// ApplyTo writes these values under the SaturationFactor and Radius properties for
        /// doughnut types. FromSeries reads SaturationFactor back with a 0.5 threshold, so 0.3 maps
        /// to Doughnut and 0.9 to Ring.
        /// </summary>
        private const float CHOLESIZE_DOUGHNUT = 0.3F;
        private const float CRADIUS_DOUGHNUT = 1F;
		private const float CHOLESIZE_RING = 0.9F;
		private const string FlatSuffix = "Flat";
		/// <summary>
		/// Key into both static tables; if two descriptions shared a WizardType, the later array
		/// entry would win in wizardTypeToDescMap.
		/// </summary>
		public readonly WizardChartType WizardType;		// wizard type (key)
		public readonly string Description;				// description
		public readonly ChartTypeGroup Group;	    // group category on wizard pane
		public readonly int ImageIndex;						// image index in the toolbar image list
		public readonly bool UsesCategoryAxis;					// whether the x axis holds categories rather than values
		/// <summary>
		/// The short constructor sets 1; entries such as BubbleXY use 3 and HiLo uses 2.
		/// </summary>
		public readonly int ValueCount;					// number of values per data point
		/// <summary>
		/// GetByGroup and GetMatching both filter on exact equality with this flag, so a 3D variant
		/// and its flat variant never appear in the same result list.
		/// </summary>
		public readonly bool Is3D;					// whether the type is drawn in 3d

		// map wizard type to report type
		public ChartType ReportType { get { return (ChartType)mapChartType[WizardType]; } }
		/// <summary>
		/// Derived from Group rather than stored, so every entry in the Doughnut group, which also
		/// holds the pyramid and funnel types, reports false. GetMatching compares against this
		/// value.
		/// </summary>
		public bool HasAxes { get { return Group != ChartTypeGroup.Doughnut; } }

		// ctor
		//--------------------------------------------------------------------
		public ChartTypeInfo(WizardChartType wizardType, ChartTypeGroup group, int imageIndex, bool usesCategoryAxis, int valueCount, bool is3D)
		{
			WizardType = wizardType;
			// Enum.GetName returns null for an undefined value, so Description, and with it
			// ToString, would then be null.
			Description = Enum.GetName(typeof(WizardChartType), wizardType);
			Group = group;
			ImageIndex = imageIndex;
			UsesCategoryAxis = usesCategoryAxis;
			ValueCount = valueCount;
			Is3D = is3D;
		}

		/// <summary>
		/// Shorthand for a flat type whose x axis holds categories and which takes one value per
		/// point.
		/// </summary>
		public ChartTypeInfo(WizardChartType wizardType, ChartTypeGroup group, int imageIndex) : this(wizardType, group, imageIndex, true, 1, false) {}

		// compound functionality
		//--------------------------------------------------------------------
		public ChartTypeInfo Clone()
		{
			// Boxes the struct and copies its fields; all fields are value types or a string, so
			// the copy shares nothing mutable with the source.
			return (ChartTypeInfo)MemberwiseClone();
		}

		/// <summary>
		/// Hands out a copy of the shared sentinel, built with group All and image index -1, which
		/// no table entry uses.
		/// </summary>
		public static ChartTypeInfo Empty { get { return empty.Clone(); } }

		public bool IsEmpty()
		{
			// Uses the struct's field-by-field Equals, so a value counts as empty only if every
			// field matches the sentinel, including Is3D and ValueCount. The real Bar entry
			// differs because its Group is Bar and Is3D is true.
			return empty.Equals(this);
		}

        public override string ToString()
        {
            return Description;
        }

		// update settings for the associated series
		//--------------------------------------------------------------------
		public void ApplyTo(Series series)
		{
			// Guards the type assignment so an unmapped wizard type leaves series.Type unchanged
			// while the custom properties below are still applied.
			if (mapChartType.Contains(WizardType))
			{
				series.Type = (ChartType)mapChartType[WizardType];
			}

			// The switch only adds or overwrites properties. Types with no case, such as the line
			// and area types, get only their Type set, and properties written earlier for another
			// type stay on the series.
			switch (WizardType)
			{
				case WizardChartType.Bar:
				case WizardChartType.BarFlat:
				case WizardChartType.HorizontalBar3D:
				case WizardChartType.ClusteredBar:
				case WizardChartType.StackedBar:
				case WizardChartType.StackedBar100:
				case WizardChartType.StackedBarFlat:
				case WizardChartType.StackedBar100Flat:
				case WizardChartType.Gantt:
					// Several wizard types share report type XYBar, so BarType is what FromSeries
					// later reads to tell Bar, BarCylinder and BarPyramid apart.
					series.Properties[CustomPropertyType.BarType.ToString()] = BarType.Bar;
					break;
				case WizardChartType.BarCylinder:
					series.Properties[CustomPropertyType.BarType.ToString()] = BarType.Cylinder;
					break;
				case WizardChartType.BarPyramid:
					series.Properties[CustomPropertyType.BarType.ToString()] = BarType.Pyramid;
					break;

				case WizardChartType.Doughnut:
				case WizardChartType.DoughnutFlat:
					// Doughnut and DoughnutFlat both store 0.3 and a radius of 1. For Doughnut,
					// which maps to Gauge, this value is what FromSeries uses to tell it from Pie
					// and Ring.
					series.Properties[CustomPropertyType.SaturationFactor.ToString()] = CHOLESIZE_DOUGHNUT;
					series.Properties[CustomPropertyType.Radius.ToString()] = CRADIUS_DOUGHNUT;
					break;
				case WizardChartType.Pie:
					// Pie stores exactly 0, the value FromSeries tests for when it separates the
					// three circular types that share report type Gauge.
					series.Properties[CustomPropertyType.SaturationFactor.ToString()] = 0F;
					break;
				case WizardChartType.Ring:
					// 0.9 is above the 0.5 threshold in FromSeries, so the series maps back to
					// Ring.
					series.Properties[CustomPropertyType.SaturationFactor.ToString()] = CHOLESIZE_RING;
					break;

				case WizardChartType.HiLo:
					// Defaults are written only when the property is null, so lines already
					// configured on the series survive a repeated ApplyTo.
					if (series.Properties[CustomPropertyType.HiLoLine.ToString()] == null)
						series.Properties[CustomPropertyType.HiLoLine.ToString()] = new Line(Color.Black);
					break;
				case WizardChartType.HiLoOpenClose:
				case WizardChartType.HiLoOpen:
				case WizardChartType.HiLoClose:
					if (series.Properties[CustomPropertyType.HiLoLine.ToString()] == null)
						series.Properties[CustomPropertyType.HiLoLine.ToString()] = new Line(Color.Black);
					if (series.Properties[CustomPropertyType.HiLoOpenLine.ToString()] == null)
						series.Properties[CustomPropertyType.HiLoOpenLine.ToString()] = new Line(Color.Black);
					if (series.Properties[CustomPropertyType.HiLoCloseLine.ToString()] == null)
						series.Properties[CustomPropertyType.HiLoCloseLine.ToString()] = new Line(Color.Black);
					// OpenClosePrecent gets 5 when unset; the key is built from the
					// CustomPropertyType member name exactly as spelled.
					if (series.Properties[CustomPropertyType.OpenClosePrecent.ToString()] == null)
						series.Properties[CustomPropertyType.OpenClosePrecent.ToString()] = 5f;
					// Clearing runs after the defaults are filled, so HiLoOpen always ends with no
					// HiLoCloseLine and HiLoClose with no HiLoOpenLine, even if they were set
					// before. All three types still use report type HiLoOpenClose.
					if (WizardType == WizardChartType.HiLoOpen)
						series.Properties[CustomPropertyType.HiLoCloseLine.ToString()] = null;
					if (WizardType == WizardChartType.HiLoClose)
						series.Properties[CustomPropertyType.HiLoOpenLine.ToString()] = null;
					break;

				case WizardChartType.CandleStick:
					// Candle defaults are a width of 10, a green increasing backdrop, a red
					// decreasing backdrop, and black shadow and border lines. Each is applied only
					// where the property is absent.
					if (series.Properties[CustomPropertyType.CandleWidth.ToString()] == null)
						series.Properties[CustomPropertyType.CandleWidth.ToString()] = 10f;
					if (series.Properties[CustomPropertyType.IncreasingCandleBackdrop.ToString()] == null)
						series.Properties[CustomPropertyType.IncreasingCandleBackdrop.ToString()] = new Backdrop(Color.Green);
					if (series.Properties[CustomPropertyType.DecreasingCandleBackdrop.ToString()] == null)
						series.Properties[CustomPropertyType.DecreasingCandleBackdrop.ToString()] = new Backdrop(Color.Red);
					if (series.Properties[CustomPropertyType.ShadowLine.ToString()] == null)
						series.Properties[CustomPropertyType.ShadowLine.ToString()] = new Line(Color.Black);
					if (series.Properties[CustomPropertyType.BorderLine.ToString()] == null)
						series.Properties[CustomPropertyType.BorderLine.ToString()] = new Line(Color.Black);
					break;
			}
		}

		// define description based on settings for series (derive wizard chart type)
		//--------------------------------------------------------------------
		public static ChartTypeInfo FromSeries(Series series)
		{
			// Any exception inside is swallowed and the method falls through to Empty. An example
			// is the float unboxing below on a missing or non-float property.
			try
			{
				// Starting value for the XYBar branch: a missing or non-BarType property, or
				// BarType.Bar, leaves Bar.
				WizardChartType wizardType = WizardChartType.Bar;

				switch (series.Type)
				{
					case ChartType.XYBar:
						object barType = series.Properties[CustomPropertyType.BarType.ToString()];
						if (barType is BarType)
							switch ((BarType)barType)
							{
								case BarType.Pyramid:
									wizardType = WizardChartType.BarPyramid;
									break;
								case BarType.Cylinder:
									wizardType = WizardChartType.BarCylinder;
									break;
							}

						// Looks up the stored entry by the chosen wizard type; the struct returned
						// is a copy of the table value.
						return (ChartTypeInfo)wizardTypeToDescMap[wizardType];

					default:
						// Pie, Doughnut and Ring all map to Gauge, so the type alone cannot
						// identify them and SaturationFactor decides instead.
						if (ChartType.Gauge == series.Type)
						{
							float cholesize = (float)series.Properties[CustomPropertyType.SaturationFactor.ToString()];
							// Examples: 0 gives Pie, 0.3 gives Doughnut and 0.9 gives Ring.
							// Anything above 0.5 counts as Ring, and any other nonzero value,
							// negatives included, counts as Doughnut.
							WizardChartType gaugeType = cholesize == 0 ? WizardChartType.Pie : cholesize > 0.5F ? WizardChartType.Ring : WizardChartType.Doughnut;
							return (ChartTypeInfo)wizardTypeToDescMap[gaugeType];
						}
						// Linear scan in array order returns the first entry whose mapped report
						// type matches. For HiLoOpenClose that is the HiLoOpenClose entry, because
						// HiLoOpen and HiLoClose come after it in chartDesc.
						foreach (ChartTypeInfo item in chartDesc)
							if ((ChartType)mapChartType[item.WizardType] == series.Type)
								return item;
						// No match leaves the switch and reaches the Empty return below.
						break;
				}
			}
			catch {}

			return Empty;
		}

		// retrieves the images of the toolbar image list
		//--------------------------------------------------------------------
		public static ArrayList Images { get { return imageListChartTypes; } }

		// retrieves a list of descriptions and their associated indexes into the toolbar image list
		//--------------------------------------------------------------------
		public static ArrayList GetByGroup(ChartTypeGroup group, bool is3D)
		{
			// ChartTypeGroup.All matches every group, but Is3D is still filtered. Items keep array
			// order, and each wraps a copy together with its image index.
			ArrayList list = new ArrayList();

			foreach (ChartTypeInfo item in chartDesc)
				if ((item.Group == group || group == ChartTypeGroup.All) && item.Is3D == is3D)
				{
					ChartTypeInfo copy = item.Clone();
					list.Add(new ChartTypeImageItem(copy, copy.ImageIndex));
				}

			return list;
		}

		// retrieves a list of descriptions matching the given traits
		//--------------------------------------------------------------------
		public static ArrayList GetMatching(bool usesCategoryAxis, bool hasAxes, bool is3D)
		{
			ArrayList list = new ArrayList();

			// All three traits must match exactly. hasAxes is compared with the derived HasAxes,
			// so passing false selects only Doughnut-group entries.
			foreach (ChartTypeInfo item in chartDesc)
				if (item.UsesCategoryAxis == usesCategoryAxis && item.Is3D == is3D && hasAxes == item.HasAxes)
					list.Add(item.Clone());

			return list;
		}

		// obtain the flat or non-flat counterpart of a description
		//--------------------------------------------------------------------
		public static ChartTypeInfo ToggleFlat(ChartTypeInfo description)
		{
			// Empty input skips the lookup and is returned unchanged.
			if (!description.IsEmpty())
			{
				WizardChartType wizardType = description.WizardType;
				// Uses the invariant-culture name so the string matches the enum member name used
				// by Enum.IsDefined and Enum.Parse.
				string name = wizardType.ToString(CultureInfo.InvariantCulture);
				// Strips the suffix if the name ends with it and appends it otherwise, so one call
				// maps in either direction between a paired 3D and flat member.
				if (name.EndsWith(bq.atj(6057)))
					name = name.Substring(0, name.Length - bq.atj(6057).Length);
				else
					name += bq.atj(6057);
				// Resetting first makes a name with no matching enum member yield Empty instead of
				// the input.
				description = Empty;
				// The IsDefined check keeps Enum.Parse from throwing on an unknown name.
				if (Enum.IsDefined(typeof(WizardChartType), name))
				{
					WizardChartType to = (WizardChartType)Enum.Parse(typeof(WizardChartType), name);
					// The counterpart comes from wizardTypeToDescMap, so its group, image and
					// traits are those stored in chartDesc.
					description = (ChartTypeInfo)wizardTypeToDescMap[to];
				}
			}
			return description;
		}

		// type descriptions
		//--------------------------------------------------------------------
		private static ChartTypeInfo empty = new ChartTypeInfo(WizardChartType.Bar, ChartTypeGroup.All, -1);
		/// <summary>
		/// Read by ReportType, ApplyTo and FromSeries. Several keys share one value, so the map
		/// cannot be inverted without extra series properties.
		/// </summary>
		private static Hashtable mapChartType;		// holds a table of chart type mapping (wizard to report)
		private static Hashtable wizardTypeToDescMap; // holds a table of (wizard types) -> (type descriptions)
		/// <summary>
		/// Master list in display order. GetByGroup, GetMatching and the FromSeries scan all
		/// iterate it, and its order decides ties in FromSeries.
		/// </summary>
		private static ChartTypeInfo[] chartDesc;
		/// <summary>
		/// The same list instance is returned by Images; positions in it are the ImageIndex values.
		/// </summary>
		private static ArrayList imageListChartTypes;

		//--------------------------------------------------------------------
		static ChartTypeInfo()
		{
			// Tables are built in dependency order: the wizard-to-report map first, then the image
			// list, then chartDesc, which needs the image indexes, and finally the lookup built
			// from chartDesc. Static field initializers such as empty run before this body.
			mapChartType = new Hashtable();
			// XYBar, Gauge and HiLoOpenClose each receive several wizard types, which ApplyTo then
			// separates through custom properties.
			mapChartType[WizardChartType.Bar] = ChartType.XYBar;
			mapChartType[WizardChartType.BarFlat] = ChartType.Bar;
			mapChartType[WizardChartType.HorizontalBar2D] = ChartType.HorizontalBar;
			mapChartType[WizardChartType.HorizontalBar3D] = ChartType.HorizontalBar3D;
			mapChartType[WizardChartType.ClusteredBar] = ChartType.ClientizedBar;
			mapChartType[WizardChartType.StackedBar] = ChartType.StackedXYBar;
			mapChartType[WizardChartType.StackedBar100] = ChartType.StackedXYBar100;
			mapChartType[WizardChartType.StackedBarFlat] = ChartType.StackedBar;
			mapChartType[WizardChartType.StackedBar100Flat] = ChartType.StackedBar100;
			mapChartType[WizardChartType.BarCylinder] = ChartType.XYBar;
			mapChartType[WizardChartType.BarPyramid] = ChartType.XYBar;
			mapChartType[WizardChartType.Area] = ChartType.XYArea;
			mapChartType[WizardChartType.AreaFlat] = ChartType.Area;
			mapChartType[WizardChartType.StackedArea] = ChartType.StackedXYArea;
			mapChartType[WizardChartType.StackedArea100] = ChartType.StackedXYArea100;
			mapChartType[WizardChartType.StackedAreaFlat] = ChartType.StackedArea;
			mapChartType[WizardChartType.StackedArea100Flat] = ChartType.StackedArea100;
			mapChartType[WizardChartType.Line] = ChartType.XYPlot;
			mapChartType[WizardChartType.LineFlat] = ChartType.Plot;
			mapChartType[WizardChartType.LineXY] = ChartType.PlotXY;
			mapChartType[WizardChartType.BezierFlat] = ChartType.BezierPlot;
			mapChartType[WizardChartType.Bezier] = ChartType.XYBezierPlot;
			mapChartType[WizardChartType.BezierFlatXY] = ChartType.BezierPlotXY;
			mapChartType[WizardChartType.Bubble] = ChartType.Bubble;
			mapChartType[WizardChartType.BubbleXY] = ChartType.BubbleXY;
			mapChartType[WizardChartType.Scatter] = ChartType.Scatter;
			mapChartType[WizardChartType.PlotXY] = ChartType.ScatterPlotXY;
			mapChartType[WizardChartType.Doughnut] = ChartType.Gauge;
			mapChartType[WizardChartType.DoughnutFlat] = ChartType.Doughnut;
			mapChartType[WizardChartType.Pie] = ChartType.Gauge;
			mapChartType[WizardChartType.Ring] = ChartType.Gauge;
			mapChartType[WizardChartType.Pyramid] = ChartType.Pyramid;
			mapChartType[WizardChartType.PyramidFlat] = ChartType.FlatPyramid;
			mapChartType[WizardChartType.Funnel] = ChartType.Funnel;
			mapChartType[WizardChartType.FunnelFlat] = ChartType.FlatFunnel;
			mapChartType[WizardChartType.CandleStick] = ChartType.CandleStick;
			mapChartType[WizardChartType.HiLo] = ChartType.HiLo;
			mapChartType[WizardChartType.HiLoOpenClose] = ChartType.HiLoOpenClose;
			mapChartType[WizardChartType.HiLoOpen] = ChartType.HiLoOpenClose;
			mapChartType[WizardChartType.HiLoClose] = ChartType.HiLoOpenClose;
			mapChartType[WizardChartType.Gantt] = ChartType.Gantt;
			mapChartType[WizardChartType.GanttFlat] = ChartType.FlatGantt;
			mapChartType[WizardChartType.Renko] = ChartType.Renko;
			mapChartType[WizardChartType.RenkoFlat] = ChartType.FlatRenko;
			mapChartType[WizardChartType.Kagi] = ChartType.Kagi;
			mapChartType[WizardChartType.KagiFlat] = ChartType.FlatKagi;
			mapChartType[WizardChartType.ThreeLineBreak] = ChartType.ThreeLineBreak;
			mapChartType[WizardChartType.ThreeLineBreakFlat] = ChartType.FlatThreeLineBreak;
			mapChartType[WizardChartType.PointAndFigure] = ChartType.PointAndFigure;

			// Local map from each image name to its position in imageListChartTypes, used only
			// while building chartDesc.
			Hashtable hashtable = new Hashtable();
			imageListChartTypes = new ArrayList();
			// load images for wizard pane - define index numbers in the image list
			string[] chartImageList = new string[] {bq.atj(5941), bq.atj(5920), bq.atj(4317), bq.atj(4337), bq.atj(4243), bq.atj(4287), bq.atj(4182), bq.atj(4169), bq.atj(4193), bq.atj(4122), bq.atj(4153), bq.atj(4569), bq.atj(4582), bq.atj(4481), bq.atj(4539), bq.atj(4440), bq.atj(4472), bq.atj(4382), bq.atj(4363), bq.atj(4386), bq.atj(4394), bq.atj(4830), bq.atj(4813), bq.atj(4846), bq.atj(4741), bq.atj(4785), bq.atj(4701), bq.atj(4683), bq.atj(4712), bq.atj(4612), bq.atj(4671), bq.atj(4642), bq.atj(4649), bq.atj(5073), bq.atj(5063), bq.atj(5104), bq.atj(5100), bq.atj(4994), bq.atj(5028), bq.atj(4953), bq.atj(4980), bq.atj(4960), bq.atj(4887), bq.atj(4872), bq.atj(4901), bq.atj(7388), bq.atj(7368), bq.atj(7421), bq.atj(7313), bq.atj(7327)};
			for (int index = 0; index < chartImageList.Length; index++)
			{
				// ArrayList.Add returns the new item's index, which becomes that name's image
				// index. The resource key is built by formatting the image name into a pattern
				// string.
				hashtable[chartImageList[index]] = imageListChartTypes.Add(GrapeCity.ActiveReports.Chart.Win.Resources.ResourceManager.GetObject(string.Format(bq.atj(7323), chartImageList[index])));
			}
			// Each entry looks up its image by name. A name missing from the list above makes the
			// int cast unbox null, which throws during type initialization.
			chartDesc = new ChartTypeInfo[] {
									// bar
									//------------------------------------------------
									new ChartTypeInfo(WizardChartType.Bar, ChartTypeGroup.Bar, (int)hashtable[bq.atj(5920)], true, 1, true),
									new ChartTypeInfo(WizardChartType.BarFlat, ChartTypeGroup.Bar, (int)hashtable[bq.atj(4317)]), 
									new ChartTypeInfo(WizardChartType.HorizontalBar2D, ChartTypeGroup.Bar, (int)hashtable[bq.atj(4337)]), 
									new ChartTypeInfo(WizardChartType.HorizontalBar3D, ChartTypeGroup.Bar, (int)hashtable[bq.atj(4243)], true, 1, true), 
									new ChartTypeInfo(WizardChartType.BarCylinder, ChartTypeGroup.Bar, (int)hashtable[bq.atj(4612)], true, 1, true), 
									new ChartTypeInfo(WizardChartType.BarPyramid, ChartTypeGroup.Bar, (int)hashtable[bq.atj(4671)], true, 1, true), 
									new ChartTypeInfo(WizardChartType.StackedBar, ChartTypeGroup.Bar, (int)hashtable[bq.atj(4741)], true, 1, true), 
									new ChartTypeInfo(WizardChartType.StackedBar100, ChartTypeGroup.Bar, (int)hashtable[bq.atj(4712)], true, 1, true), 
									new ChartTypeInfo(WizardChartType.StackedBarFlat, ChartTypeGroup.Bar, (int)hashtable[bq.atj(4701)]), 
									new ChartTypeInfo(WizardChartType.StackedBar100Flat, ChartTypeGroup.Bar, (int)hashtable[bq.atj(4785)]), 
									new ChartTypeInfo(WizardChartType.ClusteredBar, ChartTypeGroup.Bar, (int)hashtable[bq.atj(4683)], true, 1, true), 
									new ChartTypeInfo(WizardChartType.Gantt, ChartTypeGroup.Bar, (int)hashtable[bq.atj(4960)], true, 2, true), 
									new ChartTypeInfo(WizardChartType.GanttFlat, ChartTypeGroup.Bar, (int)hashtable[bq.atj(4887)], true, 2, false), 
									// line
									//------------------------------------------------
									new ChartTypeInfo(WizardChartType.Line, ChartTypeGroup.Line, (int)hashtable[bq.atj(4440)], true, 1, true), 
									new ChartTypeInfo(WizardChartType.LineFlat, ChartTypeGroup.Line, (int)hashtable[bq.atj(4472)]), 
									new ChartTypeInfo(WizardChartType.LineXY, ChartTypeGroup.Line, (int)hashtable[bq.atj(4382)], false, 2, false), 
									new ChartTypeInfo(WizardChartType.BezierFlat, ChartTypeGroup.Line, (int)hashtable[bq.atj(4287)]), 
									new ChartTypeInfo(WizardChartType.BezierFlatXY, ChartTypeGroup.Line, (int)hashtable[bq.atj(4169)], false, 2, false), 
									new ChartTypeInfo(WizardChartType.Bezier, ChartTypeGroup.Line, (int)hashtable[bq.atj(4182)], true, 1, true), 
									// area
									//------------------------------------------------
									new ChartTypeInfo(WizardChartType.Area, ChartTypeGroup.Area, (int)hashtable[bq.atj(5941)], true, 1, true),
									new ChartTypeInfo(WizardChartType.AreaFlat, ChartTypeGroup.Area, (int)hashtable[bq.atj(4642)]),
									new ChartTypeInfo(WizardChartType.StackedArea, ChartTypeGroup.Area, (int)hashtable[bq.atj(4394)], true, 1, true), 
									new ChartTypeInfo(WizardChartType.StackedArea100, ChartTypeGroup.Area, (int)hashtable[bq.atj(4830)], true, 1, true), 
									new ChartTypeInfo(WizardChartType.StackedAreaFlat, ChartTypeGroup.Area, (int)hashtable[bq.atj(4846)]), 
									new ChartTypeInfo(WizardChartType.StackedArea100Flat, ChartTypeGroup.Area, (int)hashtable[bq.atj(4813)]), 
									// point & bubble
									//------------------------------------------------
									new ChartTypeInfo(WizardChartType.Scatter, ChartTypeGroup.PointBubble, (int)hashtable[bq.atj(4386)]), 
									new ChartTypeInfo(WizardChartType.PlotXY, ChartTypeGroup.PointBubble, (int)hashtable[bq.atj(4363)], false, 2, false), 
									new ChartTypeInfo(WizardChartType.Bubble, ChartTypeGroup.PointBubble, (int)hashtable[bq.atj(4193)], true, 2, false), 
									new ChartTypeInfo(WizardChartType.BubbleXY, ChartTypeGroup.PointBubble, (int)hashtable[bq.atj(4122)], false, 3, false),
									// circular
									//------------------------------------------------ 
									new ChartTypeInfo(WizardChartType.Pie, ChartTypeGroup.Doughnut, (int)hashtable[bq.atj(4649)], true, 1, true), 
									new ChartTypeInfo(WizardChartType.Doughnut, ChartTypeGroup.Doughnut, (int)hashtable[bq.atj(4569)], true, 1, true), 
									new ChartTypeInfo(WizardChartType.DoughnutFlat, ChartTypeGroup.Doughnut, (int)hashtable[bq.atj(4582)]), 
									new ChartTypeInfo(WizardChartType.Ring, ChartTypeGroup.Doughnut, (int)hashtable[bq.atj(5073)], true, 1, true), 
									new ChartTypeInfo(WizardChartType.Pyramid, ChartTypeGroup.Doughnut, (int)hashtable[bq.atj(4994)], true, 1, true), 
									new ChartTypeInfo(WizardChartType.PyramidFlat, ChartTypeGroup.Doughnut, (int)hashtable[bq.atj(5028)]), 
									new ChartTypeInfo(WizardChartType.Funnel, ChartTypeGroup.Doughnut, (int)hashtable[bq.atj(4953)], true, 1, true), 
									new ChartTypeInfo(WizardChartType.FunnelFlat, ChartTypeGroup.Doughnut, (int)hashtable[bq.atj(4980)]), 
									// financial
									//------------------------------------------------
									new ChartTypeInfo(WizardChartType.HiLo, ChartTypeGroup.Financial, (int)hashtable[bq.atj(4481)], true, 2, false), 
									new ChartTypeInfo(WizardChartType.HiLoOpenClose, ChartTypeGroup.Financial, (int)hashtable[bq.atj(4539)], true, 3, false), 
									new ChartTypeInfo(WizardChartType.HiLoOpen, ChartTypeGroup.Financial, (int)hashtable[bq.atj(5063)], true, 3, false), 
									new ChartTypeInfo(WizardChartType.HiLoClose, ChartTypeGroup.Financial, (int)hashtable[bq.atj(5104)], true, 3, false), 
									new ChartTypeInfo(WizardChartType.CandleStick, ChartTypeGroup.Financial, (int)hashtable[bq.atj(4153)], true, 2, false), 
									new ChartTypeInfo(WizardChartType.Kagi, ChartTypeGroup.Financial, (int)hashtable[bq.atj(7388)], true, 1, true), 
									new ChartTypeInfo(WizardChartType.KagiFlat, ChartTypeGroup.Financial, (int)hashtable[bq.atj(7368)], true, 1, false), 
									new ChartTypeInfo(WizardChartType.Renko, ChartTypeGroup.Financial, (int)hashtable[bq.atj(4872)], true, 1, true), 
									new ChartTypeInfo(WizardChartType.RenkoFlat, ChartTypeGroup.Financial, (int)hashtable[bq.atj(4901)], true, 1, false), 
									new ChartTypeInfo(WizardChartType.ThreeLineBreak, ChartTypeGroup.Financial, (int)hashtable[bq.atj(7421)], true, 1, true), 
									new ChartTypeInfo(WizardChartType.ThreeLineBreakFlat, ChartTypeGroup.Financial, (int)hashtable[bq.atj(7313)], true, 1, false), 
									new ChartTypeInfo(WizardChartType.PointAndFigure, ChartTypeGroup.Financial, (int)hashtable[bq.atj(7327)], true, 2, false), 
								};

			// Filled last so every lookup key reflects the final array; an entry with a repeated
			// WizardType would overwrite an earlier one.
			wizardTypeToDescMap = new Hashtable();
			foreach (ChartTypeInfo item in chartDesc)
				wizardTypeToDescMap[item.WizardType] = item;
		}
	}
}
