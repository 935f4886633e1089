/*
 * Builds the ordered list of exception handlers. A logging handler and a message-box handler
 * always come first, followed by each extra handler named in the exceptionHandlerSetting
 * configuration section, in the order it is listed there. Each configured type is loaded by name
 * and created through its parameterless constructor.
 */
using Bellatra.Telrolor.ExceptionHandling.ExceptionHandler;
using System;
using System.Collections.Generic;
using System.Configuration;

namespace Bellatra.Telrolor.ExceptionHandling.Configuration
{
    /// <summary>
    /// 异常处理设置
    /// </summary>
    public static class ExceptionHandlerSetting
    {
        /// <summary>
        /// 获取异常处理配置段
        /// </summary>
        /// <returns>异常处理配置段</returns>
        private static ExceptionHandlerSection GetSection()
        {
            // A missing section gives null; the cast throws if the section registered under this
            // name is of another type.
            return (ExceptionHandlerSection)ConfigurationManager.GetSection("exceptionHandlerSetting");
        }

        /// <summary>
        /// 获取异常处理器列表
        /// </summary>
        /// <returns>异常处理器列表</returns>
        public static List<IExceptionHandler> GetExceptionHandlers()
        {
            //默认处理器
            List<IExceptionHandler> handlers = new List<IExceptionHandler>();
            handlers.Add(new ExceptionLoggingHandler());
            handlers.Add(new MessageBoxExceptionHandler());

            ExceptionHandlerSection section = GetSection();
            // Without the section, only the two built-in handlers are returned.
            if (section == null)
                return handlers;
            
            foreach (ExceptionHandlerElement element in section.ExceptionHandlers)
            {
                Type type = Type.GetType(element.InstanceType);
                // A type name that cannot be resolved stops the whole list with a configuration
                // error.
                if (type == null)
                    throw new ConfigurationErrorsException(string.Format("未能创建类型{0}的实例", element.InstanceType));

                // Built-in types listed in configuration are skipped, so they are not added a
                // second time.
                if (type == typeof(ExceptionLoggingHandler) || type == typeof(MessageBoxExceptionHandler))
                    continue;
                
                // Needs a public parameterless constructor; a type not implementing
                // IExceptionHandler becomes null and is reported below.
                IExceptionHandler handler = Activator.CreateInstance(type) as IExceptionHandler;
                if (handler == null)
                    throw new ConfigurationErrorsException(string.Format("{0}不是实现接口IExceptionHandler的实例", element.InstanceType));
                handlers.Add(handler);
            }
            
            return handlers;
        }
    }
}
