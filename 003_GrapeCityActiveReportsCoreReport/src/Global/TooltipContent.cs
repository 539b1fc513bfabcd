// Declared in the global namespace: its callers name it as global::TooltipContent, beside a class of the same name in the part.
internal interface TooltipContent
{
}
