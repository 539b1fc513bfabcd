// Declared in the global namespace: its callers name it as global::CartesianGroupView2, beside a class of the same name in the part.
// The group view of a cartesian plot, whatever its plot and series types (the generic class CartesianGroupView2<,> implements it).
internal interface CartesianGroupView2 : GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.ICartesianGroupView
{
}
