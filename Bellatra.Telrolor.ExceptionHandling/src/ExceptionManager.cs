/*
 * Passes each exception to every handler in one shared static list, in list order, so the built-in
 * handlers run before configured ones.
 */
using System;
using System.Collections.Generic;
using Bellatra.Telrolor.ExceptionHandling.Configuration;

namespace Bellatra.Telrolor.ExceptionHandling
{
    /// <summary>
    /// 异常管理器
    /// </summary>
    public class ExceptionManager
    {
        /// <summary>
        /// 异常处理器列表
        /// </summary>
        private static List<IExceptionHandler> _handlers = null;

        /// <summary>
        /// 静态构造函数
        /// </summary>
        static ExceptionManager()
        {
            // A configuration error here surfaces as a TypeInitializationException and leaves the
            // class unusable.
            _handlers = ExceptionHandlerSetting.GetExceptionHandlers();
        }

        /// <summary>
        /// 处理异常
        /// </summary>
        /// <param name="exception">异常</param>
        public static void Handle(Exception exception)
        {
            foreach (IExceptionHandler handler in _handlers)
            {
                handler.Handle(exception);
            }
        }
    }
}
