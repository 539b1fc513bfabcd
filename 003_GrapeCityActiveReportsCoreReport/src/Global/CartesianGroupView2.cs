// Declared in the global namespace: its callers name it as global::CartesianGroupView2, beside a class of the same name in the part.
internal interface CartesianGroupView2
{
}
