using System.Collections.Generic;
using VELROVEX.ActiveReports.Chart.Win.I;

namespace GrapeCity.ActiveReports.Chart.Win.Wizard
{
	/// <summary>
	/// A chart type as the wizard offers it: an entry of the chart type table (ChartTypeInfo), with
	/// its gallery group (Category), its 3D side (SubId 1, flat 0) and whether it draws candles.
	/// </summary>
	internal sealed class ChartTypeDesc
	{
		private readonly ChartTypeInfo info;

		public ChartTypeDesc(ChartTypeInfo info)
		{
			this.info = info;
		}

		public WizardChartType Type
		{
			get { return info.WizardType; }
		}

		public ChartTypeGroup Category
		{
			get { return info.Group; }
		}

		public int SubId
		{
			get { return info.Is3D ? 1 : 0; }
		}

		public bool IsCandle
		{
			get { return info.WizardType == WizardChartType.CandleStick; }
		}

		/// <summary>The types of the category on the same side (3D or flat); candles only with candles.</summary>
		public static IEnumerable<ChartTypeDesc> GetDescs(ChartTypeGroup category, int subId, bool isCandle)
		{
			foreach (ChartTypeImageItem item in ChartTypeInfo.GetByGroup(category, subId == 1))
			{
				var desc = new ChartTypeDesc(item.Info);
				if (desc.IsCandle == isCandle)
					yield return desc;
			}
		}

		public static ChartTypeDesc FromSeries(Series series)
		{
			return new ChartTypeDesc(ChartTypeInfo.FromSeries(series));
		}

		/// <summary>Gives the series this type and the custom properties the type needs.</summary>
		public void SetType(Series series)
		{
			info.ApplyTo(series);
		}

		public override bool Equals(object obj)
		{
			var other = obj as ChartTypeDesc;
			return other != null && other.Type == Type && other.Category == Category;
		}

		public override int GetHashCode()
		{
			return (int)Type;
		}

		public override string ToString()
		{
			return info.ToString();
		}
	}
}
