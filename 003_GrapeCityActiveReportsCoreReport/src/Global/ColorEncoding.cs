// Declared in the global namespace: its callers name it as global::ColorEncoding, beside a class of the same name in the part.
internal interface ColorEncoding
{
}
