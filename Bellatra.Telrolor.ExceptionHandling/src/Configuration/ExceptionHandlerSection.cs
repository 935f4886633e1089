/*
 * Configuration section whose default collection holds the handler entries, so they can sit
 * directly inside the section element without a wrapping exceptionHandlers element.
 */
using System.Configuration;

namespace Bellatra.Telrolor.ExceptionHandling.Configuration
{
    /// <summary>
    /// 异常处理配置段
    /// </summary>
    public class ExceptionHandlerSection : ConfigurationSection
    {
        /// <summary>
        /// 异常处理器集合
        /// </summary>
        [ConfigurationProperty("exceptionHandlers", IsDefaultCollection = true)]
        public ExceptionHandlerCollection ExceptionHandlers
        {
            // Yields null if the stored value is not an ExceptionHandlerCollection.
            get { return this["exceptionHandlers"] as ExceptionHandlerCollection; }
            set { this["exceptionHandlers"] = value; }
        }
    }
}
