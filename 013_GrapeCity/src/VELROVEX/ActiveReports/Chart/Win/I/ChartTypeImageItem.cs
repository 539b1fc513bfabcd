namespace VELROVEX.ActiveReports.Chart.Win.I
{
	/// <summary>A chart type description paired with its image in the gallery's image list.</summary>
	internal sealed class ChartTypeImageItem
	{
		public readonly ChartTypeInfo Info;
		public readonly int ImageIndex;

		public ChartTypeImageItem(ChartTypeInfo info, int imageIndex)
		{
			Info = info;
			ImageIndex = imageIndex;
		}

		public override string ToString()
		{
			return Info.ToString();
		}
	}
}
