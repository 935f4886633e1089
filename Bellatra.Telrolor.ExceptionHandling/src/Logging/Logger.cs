/*
 * Appends log entries as plain text to a fixed file in the application base directory. Write
 * builds the whole entry in memory first: a header with a millisecond timestamp and the type, then
 * labelled lines for message, source, target site and stack trace, then each extended message on
 * its own line. The entry is appended in a single call while holding a static lock, so concurrent
 * callers in this process add whole entries one after another.
 */
using System;
using System.IO;
using System.Text;

namespace Bellatra.Telrolor.Logging
{
    /// <summary>
    /// 日志记录器
    /// </summary>
    public static class Logger
    {
        /// <summary>
        /// 日志文件：应用程序目录下的 Bellatra.Telrolor.log
        /// </summary>
        private static readonly string _fileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Bellatra.Telrolor.log");

        private static readonly object _lock = new object();

        /// <summary>
        /// 写入日志
        /// </summary>
        /// <param name="logEntity">日志实体</param>
        public static void Write(LogEntity logEntity)
        {
            // One entry per call, appended as plain text and closed by a blank line.
            StringBuilder text = new StringBuilder();
            text.AppendLine(string.Format("[{0:yyyy-MM-dd HH:mm:ss.fff}] {1}", logEntity.TimePoint, logEntity.Type));
            text.AppendLine(string.Format("Message:{0}", logEntity.Message));
            text.AppendLine(string.Format("Source:{0}", logEntity.Source));
            text.AppendLine(string.Format("TargetSite:{0}", logEntity.TargetSite));
            text.AppendLine(string.Format("StackTrace:{0}", logEntity.StackTrace));
            foreach (string line in logEntity.ExtendMessages)
                text.AppendLine(line);
            text.AppendLine();

            lock (_lock)
            {
                File.AppendAllText(_fileName, text.ToString());
            }
        }
    }
}
