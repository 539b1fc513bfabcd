namespace ReportView
{
    /// <summary>
    /// 报表信息结构体，用于存储单个报表的基本信息
    /// </summary>
    public struct ReportInfo
    {
        /// <summary>
        /// 报表名称，用于显示和标识报表
        /// </summary>
        public string rptName;

        /// <summary>
        /// 报表模板名称，对应数据库中的模板标识
        /// </summary>
        public string rptTemplateName;

        /// <summary>
        /// 报表文件路径，指向.rdlx模板文件的完整路径
        /// </summary>
        public string rptFile;

        /// <summary>
        /// 构造函数，初始化报表信息
        /// </summary>
        /// <param name="name">报表名称</param>
        /// <param name="templateName">报表模板名称</param>
        /// <param name="rpt">报表文件路径</param>
        public ReportInfo(string name, string templateName, string rpt)
        {
            // This is plain data with no checks. A null or missing path fails only later, when an
            // exporter opens the file.
            rptName = name;
            rptTemplateName = templateName;
            rptFile = rpt;
        }
    }
}
