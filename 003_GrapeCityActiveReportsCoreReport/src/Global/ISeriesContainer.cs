// Declared in the global namespace: its callers name it as global::ISeriesContainer, beside a class of the same name in the part.
internal interface ISeriesContainer
{
}
