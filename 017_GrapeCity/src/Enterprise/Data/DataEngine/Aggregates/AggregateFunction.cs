namespace GrapeCity.Enterprise.Data.DataEngine.Aggregates
{
    /// <summary>
    /// The aggregate functions of the expression language, by the names expressions call them; None for an
    /// expression that is no aggregate call.
    /// </summary>
    public enum AggregateFunction
    {
        None,
        Sum,
        Avg,
        Count,
        CountDistinct,
        CountRows,
        Min,
        Max,
        First,
        Last,
        StDev,
        StDevP,
        Var,
        VarP
    }
}
