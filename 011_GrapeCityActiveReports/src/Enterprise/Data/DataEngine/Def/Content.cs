namespace GrapeCity.Enterprise.Data.DataEngine.Def
{
    using System.Collections.Generic;
    // Inside the namespace: GrapeCity.Enterprise.Data also has a namespace named ExpressionInfo.
    using GrapeCity.Enterprise.Data.Expressions;

    /// <summary>
    /// The expressions a data scope evaluates for each of its instances, by index.
    /// </summary>
    internal sealed class Content
    {
        public static readonly Content Empty = new Content(new ExpressionInfo[0]);

        public Content(IReadOnlyList<ExpressionInfo> fields)
        {
            Fields = fields;
        }

        public IReadOnlyList<ExpressionInfo> Fields { get; }
    }
}
