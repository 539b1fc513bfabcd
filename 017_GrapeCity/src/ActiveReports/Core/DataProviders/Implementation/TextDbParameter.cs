/*
 * TextDbCommand creates this parameter type; each of its members is an auto-property that stores
 * whatever value is assigned, without validation.
 */
namespace GrapeCity.ActiveReports.Core.DataProviders.Implementation
{
    using System.Data;
    using System.Data.Common;

    internal class TextDbParameter : XmlParameter
    {
        /// <summary>
        /// Resetting sets String, while a new instance's DbType starts at the enum's default value.
        /// </summary>
        public override void ResetDbType() => DbType = System.Data.DbType.String;

        public override DbType DbType { get; set; }
        public override ParameterDirection Direction { get; set; }
        public override bool IsNullable { get; set; }
        public override string ParameterName { get; set; }
        public override string SourceColumn { get; set; }
        public override object Value { get; set; }
        public override bool SourceColumnNullMapping { get; set; }
        public override int Size { get; set; }
    }
}
