namespace GrapeCity.DataVisualization.Chart.Expressions
{
    // Stand-in for the part's hidden table of the keys under which the expression value converter answers
    // queryInterface. The keys are not shipped and none is decoded: each constant is a stable token made from its own name.
    internal static class v1
    {
        public const string expressionValueConvertPluginPath = "v1.expressionValueConvertPluginPath";

        public const string expressionValueConvertPath = "v1.expressionValueConvertPath";

        public const string overlayDetailKeyPolicyPluginPath = "v1.overlayDetailKeyPolicyPluginPath";

        public const string overlayDetailKeyPolicyProviderPath = "v1.overlayDetailKeyPolicyProviderPath";

        public const string overlayDetailKeyPolicyPath = "v1.overlayDetailKeyPolicyPath";
    }
}
