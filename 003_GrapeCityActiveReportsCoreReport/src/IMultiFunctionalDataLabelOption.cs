namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    // The multi-functional data label option (DataLabelOption): where the label stands against its point and the
    // shape and connecting line it is drawn with.
    internal interface IMultiFunctionalDataLabelOption : ILabelBase
    {
        GrapeCity.DataVisualization.Options.AnnotationPosition position { get; set; }
        double? angle { get; set; }
        GrapeCity.DataVisualization.Options.Placement placement { get; set; }
        string offset { get; set; }
        double? relativeAngle { get; set; }
        GrapeCity.DataVisualization.Options.DataLabelShapeType? shape { get; set; }
        BackgroundStyle connectingLineStyle { get; set; }
    }
}
