using System;

namespace GrapeCity.ActiveReports.Chart.Designer
{
    /// <summary>
    /// The data source whose credentials are asked for, the prompt to show, and the answer.
    /// </summary>
    public class LocateCredentialsEventArgs : EventArgs
    {
        public LocateCredentialsEventArgs(object dataSource, string reportPath, string promptText, string name)
        {
            DataSource = dataSource;
            ReportPath = reportPath;
            PromptText = promptText;
            Name = name;
        }

        public object DataSource { get; }

        public string ReportPath { get; }

        public string PromptText { get; }

        public string Name { get; }

        public string UserName { get; set; }

        public string Password { get; set; }
    }
}
