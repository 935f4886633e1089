using System;
using Bellatra.Telrolor.Logging;

namespace Bellatra.Telrolor.ExceptionHandling.ExceptionHandler
{
    /// <summary>
    /// 日志记载异常处理器
    /// </summary>
    public class ExceptionLoggingHandler : IExceptionHandler
    {
        /// <summary>
        /// 处理异常
        /// </summary>
        /// <param name="exception">异常</param>
        public void Handle(Exception exception)
        {
            // TargetSite is null for an exception that was never thrown (such as the inner exception
            // of new X("...", new Y("..."))); it is then logged as empty.
            LogEntity LogEntity = new LogEntity();
            LogEntity.Message = exception.Message;
            LogEntity.Source = exception.Source;
            LogEntity.TargetSite = exception.TargetSite?.ToString();
            LogEntity.StackTrace = exception.StackTrace;
            LogEntity.TimePoint = System.DateTime.Now;
            LogEntity.Type = exception.GetType().AssemblyQualifiedName;

            // Only the outer exception fills the main fields; every nested exception goes into
            // ExtendMessages, five lines each.
            if (exception.InnerException != null)
                ExtractExceptions(exception.InnerException, LogEntity);

            WriteLog(LogEntity);
        }

        /// <summary>
        /// 提取异常信息
        /// </summary>
        /// <param name="exception">异常</param>
        /// <param name="LogEntity">日志实体</param>
        private void ExtractExceptions(Exception exception, LogEntity LogEntity)
        {
            // Recurses down the whole InnerException chain, outermost first, so a chain of three
            // nested exceptions adds fifteen lines.
            LogEntity.ExtendMessages.Add(string.Format("Message:{0}", exception.Message));
            LogEntity.ExtendMessages.Add(string.Format("Source:{0}", exception.Source));
            LogEntity.ExtendMessages.Add(string.Format("TargetSite:{0}", exception.TargetSite?.ToString()));
            LogEntity.ExtendMessages.Add(string.Format("StackTrace:{0}", exception.StackTrace));
            LogEntity.ExtendMessages.Add(string.Format("Type:{0}", exception.GetType().AssemblyQualifiedName));

            if (exception.InnerException != null)
                ExtractExceptions(exception.InnerException, LogEntity);
        }

        /// <summary>
        /// 写入日志
        /// </summary>
        /// <param name="logEntity">日志实体</param>
        public virtual void WriteLog(LogEntity logEntity)
        {
            // Subclasses can override this to send the entry somewhere other than Logger.
            Logger.Write(logEntity);
        }
    }
}
