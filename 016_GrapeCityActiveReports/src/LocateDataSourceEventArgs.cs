using System;
using GrapeCity.ActiveReports.PageReportModel;

namespace GrapeCity.ActiveReports
{
    /// <summary>
    /// The data set a document asks data for; the handler puts the data (a DataTable, DataView,
    /// DataSet, data reader or a list of objects) in <see cref="Data"/>.
    /// </summary>
    public class LocateDataSourceEventArgs : EventArgs
    {
        public LocateDataSourceEventArgs(DataSet dataSet)
        {
            DataSet = dataSet;
        }

        public DataSet DataSet { get; }

        public object Data { get; set; }
    }
}
