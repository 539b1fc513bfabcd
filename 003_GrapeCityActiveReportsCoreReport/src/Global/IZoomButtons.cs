// Declared in the global namespace: its callers name it as global::IZoomButtons, beside a class of the same name in the part.
internal interface IZoomButtons
{
}
