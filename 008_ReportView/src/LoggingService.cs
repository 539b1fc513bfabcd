/*
 * Appends timestamped log lines to one file in a Logs folder under the application's base
 * directory, using a single lazily created instance. Debug, Info, Warning and Error all go through
 * Log, which formats the entry and writes it under a lock.
 */
using System;
using System.IO;
using System.Diagnostics;

namespace ReportView
{
    /// <summary>
    /// 日志记录服务
    /// 提供统一的日志记录功能
    /// </summary>
    public class LoggingService
    {
        private static readonly Lazy<LoggingService> _instance =
            new Lazy<LoggingService>(() => new LoggingService());

        public static LoggingService Instance => _instance.Value;

        private readonly object _lockObject = new object();

        private LoggingService()
        {
            var logDirectory = Path.Combine(
                AppDomain.CurrentDomain.BaseDirectory,
                "Logs"
            );

            if (!Directory.Exists(logDirectory))
            {
                Directory.CreateDirectory(logDirectory);
            }

            // The file name takes the date at construction, so a process that runs past midnight
            // keeps writing to the earlier day's file.
            _logFilePath = Path.Combine(
                logDirectory,
                $"ReportLog_{DateTime.Now:yyyyMMdd}.log"
            );
        }

        private readonly string _logFilePath;

        /// <summary>
        /// 记录日志
        /// </summary>
        public void Log(LogLevel level, string message, Exception ex = null)
        {
            var logEntry = FormatLogEntry(level, message, ex);

            // The lock keeps entries from concurrent threads in this process from interleaving
            // within the file.
            lock (_lockObject)
            {
                try
                {
                    File.AppendAllText(_logFilePath, logEntry);
                }
                catch (Exception)
                {
                    // 如果写入日志失败，不要影响主程序
                }
            }
        }

        /// <summary>
        /// 记录调试信息
        /// </summary>
        public void Debug(string message)
        {
            Log(LogLevel.Debug, message);
        }

        /// <summary>
        /// 记录信息
        /// </summary>
        public void Info(string message)
        {
            Log(LogLevel.Info, message);
        }

        /// <summary>
        /// 记录警告
        /// </summary>
        public void Warning(string message)
        {
            Log(LogLevel.Warning, message);
        }

        /// <summary>
        /// 记录错误
        /// </summary>
        public void Error(string message, Exception ex = null)
        {
            Log(LogLevel.Error, message, ex);
        }

        private string FormatLogEntry(LogLevel level, string message, Exception ex)
        {
            var timestamp = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff");
            // An entry reads "[timestamp] [Level] message", with the level printed by its enum
            // name; an exception adds one line with its type and message and one with its stack
            // trace.
            var logEntry = $"[{timestamp}] [{level}] {message}";

            if (ex != null)
            {
                logEntry += $"\nException: {ex.GetType().Name}: {ex.Message}\nStack Trace: {ex.StackTrace}";
            }

            return logEntry + "\n";
        }

        /// <summary>
        /// 日志级别枚举
        /// </summary>
        public enum LogLevel
        {
            Debug,
            Info,
            Warning,
            Error
        }
    }
}
