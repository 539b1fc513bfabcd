// Declared in the global namespace: its callers name it as global::IZoomButtons (the zoom buttons option), beside the view interface of the same name in the part.
internal interface IZoomButtons
{
}
