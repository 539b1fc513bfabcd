namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    // Stand-in for the part's hidden table of trendline type names that the trendline views compare an
    // option's type with. The names are not shipped and none is decoded: each constant is a stable token made
    // from its own name.
    internal static class syt
    {
        public const string i097c702c271b8aaf3f57e0c2 = "syt.i097c702c271b8aaf3f57e0c2";

        public const string i0fc7541156d80131fd4e41e4 = "syt.i0fc7541156d80131fd4e41e4";

        public const string i2050c54bdfb14c9fba70f358 = "syt.i2050c54bdfb14c9fba70f358";

        public const string i27e7eed0fb0dd6ba3e933f2b = "syt.i27e7eed0fb0dd6ba3e933f2b";

        public const string i35b5d86925e710e4f4f2def7 = "syt.i35b5d86925e710e4f4f2def7";

        public const string i41cf069f4b67e6a3438b91a7 = "syt.i41cf069f4b67e6a3438b91a7";

        public const string i8552a04ad53d044b9041fca8 = "syt.i8552a04ad53d044b9041fca8";

        public const string i8ef8e59b8b5441f6cc7206d6 = "syt.i8ef8e59b8b5441f6cc7206d6";

        public const string ia6d15c02c23c63c0a823ec21 = "syt.ia6d15c02c23c63c0a823ec21";

        public const string ibcda1818cfcea3d14b03f26c = "syt.ibcda1818cfcea3d14b03f26c";

        public const string ieabd6c44b2766a5a539e541f = "syt.ieabd6c44b2766a5a539e541f";
    }
}
