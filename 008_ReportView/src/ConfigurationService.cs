using Newtonsoft.Json;
using System;
using System.IO;

namespace ReportView
{
    /// <summary>
    /// 配置服务类，使用单例模式管理报表配置
    /// 支持线程安全访问和配置文件持久化
    /// </summary>
    public class ConfigurationService
    {
        /// <summary>
        /// 延迟初始化的单例实例，确保线程安全
        /// </summary>
        private static readonly Lazy<ConfigurationService> _instance =
            new Lazy<ConfigurationService>(() => new ConfigurationService());

        /// <summary>
        /// 获取配置服务的单例实例
        /// </summary>
        public static ConfigurationService Instance => _instance.Value;

        /// <summary>
        /// 存储当前配置的内部变量
        /// </summary>
        private ReportSetting _currentSettings;

        /// <summary>
        /// 记录配置文件路径
        /// </summary>
        private readonly string _configFilePath;

        /// <summary>
        /// 私有构造函数，防止外部实例化
        /// 初始化默认配置值
        /// </summary>
        private ConfigurationService()
        {
            // The file sits beside the executable, so the settings are per install, not per user.
            // The folder must be writable, or every save is dropped in silence.
            _configFilePath = System.IO.Path.Combine(
                AppDomain.CurrentDomain.BaseDirectory, "ReportConfig.json");
            // This runs once, on the first read of Instance. Lazy's default mode makes that first
            // build thread-safe, but later UpdateSettings calls take no lock.
            LoadConfiguration();
        }

        /// <summary>
        /// 获取当前的报表配置
        /// </summary>
        public ReportSetting CurrentSettings => _currentSettings;

        /// <summary>
        /// 更新配置并保存到文件
        /// </summary>
        /// <param name="settings">新的配置对象</param>
        public void UpdateSettings(ReportSetting settings)
        {
            // This stores a copy of the struct. Later edits to the caller's copy do not reach the
            // service until it is passed back in again.
            _currentSettings = settings;
            // A failed write is swallowed. The new values then hold only in memory for this
            // process.
            SaveConfiguration(); // 每次更新自动保存到文件
        }

        /// <summary>
        /// 加载配置文件
        /// </summary>
        private void LoadConfiguration()
        {
            try
            {
                // A missing file means first run. Defaults are written so the user has a file to
                // edit.
                if (File.Exists(_configFilePath))
                {
                    var json = File.ReadAllText(_configFilePath);
                    // A file holding the JSON literal null deserializes to a zeroed struct, not to
                    // an exception. Missing fields also stay zero or null.
                    _currentSettings = JsonConvert.DeserializeObject<ReportSetting>(json);
                }
                else
                {
                    // The defaults are 1 cm on each side, with both flags and isVertical false and
                    // empty watermark strings.
                    _currentSettings = new ReportSetting(
                        false, false, string.Empty, string.Empty,
                        1d, 1d, 1d, 1d, false, false);
                    SaveConfiguration(); // 首次运行保存默认配置
                }
            }
            catch (Exception)
            {
                // 处理文件读写异常
                _currentSettings = new ReportSetting(); // 使用空配置
            }
        }

        /// <summary>
        /// 保存配置到文件
        /// </summary>
        private void SaveConfiguration()
        {
            try
            {
                var json = JsonConvert.SerializeObject(
                    _currentSettings,
                    Formatting.Indented);
                // WriteAllText replaces the whole file. A crash partway through can leave it
                // truncated, and the next load then falls back to the zeroed struct.
                File.WriteAllText(_configFilePath, json);
            }
            catch (Exception)
            {
                // 忽略文件写入异常
            }
        }

        // 验证边距设置是否有效
        public bool ValidateSettings(ReportSetting settings)
        {
            // Zero passes this check. Zero left and right margins together are read by the
            // exporters as use the template's margins.
            return settings.topMargins >= 0d &&
                   settings.bottomMargins >= 0d &&
                   settings.leftMargins >= 0d &&
                   settings.rightMargins >= 0d;
        }
    }

    /// <summary>
    /// 报表设置数据结构
    /// 包含所有报表生成和导出的配置参数
    /// </summary>
    public struct ReportSetting
    {
        /// <summary>
        /// 是否过滤空白报表
        /// true: 过滤掉空白报表
        /// false: 保留所有报表
        /// </summary>
        public bool filterBlankReport;

        /// <summary>
        /// 是否使用连续页码
        /// true: 使用连续页码
        /// false: 使用分组页码
        /// </summary>
        public bool continousPaperNumber;

        /// <summary>
        /// 水印文本内容
        /// 用于在报表上添加文字水印
        /// </summary>
        public string warterMarkText;

        /// <summary>
        /// 水印图片文件路径
        /// 用于在报表上添加图片水印
        /// </summary>
        public string warterMarkFile;

        /// <summary>
        /// 上边距值（单位：厘米）
        /// </summary>
        public double topMargins;

        /// <summary>
        /// 下边距值（单位：厘米）
        /// </summary>
        public double bottomMargins;

        /// <summary>
        /// 左边距值（单位：厘米）
        /// </summary>
        public double leftMargins;

        /// <summary>
        /// 右边距值（单位：厘米）
        /// </summary>
        public double rightMargins;

        /// <summary>
        /// 页面方向设置
        /// true: 纵向页面
        /// false: 横向页面
        /// </summary>
        public bool isVertical;

        /// <summary>
        /// 数据模式开关
        /// true: 启用数据模式（导出Excel时不分页）
        /// false: 正常输出模式
        /// </summary>
        public bool isDataMode;

        /// <summary>
        /// 报表配置结构体构造函数
        /// </summary>
        /// <param name="filter">是否过滤空白报表</param>
        /// <param name="continous">是否使用连续页码</param>
        /// <param name="text">水印文本内容</param>
        /// <param name="file">水印图片文件路径</param>
        /// <param name="top">上边距值</param>
        /// <param name="bottom">下边距值</param>
        /// <param name="left">左边距值</param>
        /// <param name="right">右边距值</param>
        /// <param name="vertical">页面方向设置</param>
        /// <param name="dataMode">数据模式开关</param>
        public ReportSetting(bool filter, bool continous, string text, string file,
            double top, double bottom, double left, double right, bool vertical, bool dataMode)
        {
            // 初始化所有配置参数
            filterBlankReport = filter;
            // The field names keep their spelling as they are, since JsonConvert matches them by
            // name against the saved file. Renaming a field drops its stored value.
            continousPaperNumber = continous;
            warterMarkText = text;
            warterMarkFile = file;
            topMargins = top;
            bottomMargins = bottom;
            leftMargins = left;
            rightMargins = right;
            isVertical = vertical;
            isDataMode = dataMode;
        }
    }
}
