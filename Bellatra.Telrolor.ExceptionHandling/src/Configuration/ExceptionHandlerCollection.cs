/*
 * Holds the handler elements read from configuration, creating each entry as an
 * ExceptionHandlerElement and keying it by its Name.
 */
using System.Configuration;

namespace Bellatra.Telrolor.ExceptionHandling.Configuration
{
    /// <summary>
    /// 异常处理器集合
    /// </summary>
    public class ExceptionHandlerCollection : ConfigurationElementCollection
    {
        /// <summary>
        /// 创建元素
        /// </summary>
        /// <returns>ConfigurationElement实例</returns>
        protected override ConfigurationElement CreateNewElement()
        {
            return new ExceptionHandlerElement();
        }
        
        /// <summary>
        /// 获取元素的主键
        /// </summary>
        /// <param name="element">元素</param>
        /// <returns>元素主键</returns>
        protected override object GetElementKey(ConfigurationElement element)
        {
            ExceptionHandlerElement handler = element as ExceptionHandlerElement;
            // Name is the key that tells entries in this collection apart.
            return handler.Name;
        }
    }
}
