namespace GrapeCity.ActiveReports.Core
{
    // Stand-in for the part's hidden table of names that the swapped-bar data label plugin answers to (its name and
    // type, the interface names of queryInterface, the plot type and the label scope). The names are not shipped and
    // none is decoded: each constant is a stable token made from its own name.
    internal static class M
    {
        public const string kxm = "M.kxm";

        public const string kxn = "M.kxn";

        public const string kxo = "M.kxo";

        public const string krw = "M.krw";

        public const string kxp = "M.kxp";

        public const string swscope = "M.swscope";
    }
}
