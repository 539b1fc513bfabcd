namespace GrapeCity . ActiveReports . Core . ReportItems . Chart . Legends { internal
class NaNChecker { public static bool IsNaN ( AggregateValue value ) { return
DataValueConverter . IsNumberValue ( value ) && DoubleHelper . isNaN ( DataValueConverter .
ToDouble ( value ) ) ; } } }
