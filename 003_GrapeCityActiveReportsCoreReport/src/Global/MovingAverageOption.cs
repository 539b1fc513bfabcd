// Declared in the global namespace: its callers name it as global::MovingAverageOption, beside a class of the same name in the part.
internal interface MovingAverageOption
{
    double? period { get; }
}
