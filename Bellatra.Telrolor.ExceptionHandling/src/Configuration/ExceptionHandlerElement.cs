/*
 * Describes one configured exception handler entry. The required name attribute is the entry's key
 * within its collection. The required type attribute holds the handler's assembly-qualified type
 * name as a string. Both properties read and write the element's attribute values through the
 * indexer.
 */
using System.Configuration;

namespace Bellatra.Telrolor.ExceptionHandling.Configuration
{
    /// <summary>
    /// 异常处理器配置元素
    /// </summary>
    public class ExceptionHandlerElement : ConfigurationElement
    {
        /// <summary>
        /// 名称（集合中的主键）
        /// </summary>
        [ConfigurationProperty("name", IsKey = true, IsRequired = true)]
        public string Name
        {
            get { return (string)this["name"]; }
            set { this["name"] = value; }
        }

        /// <summary>
        /// 处理器类型（程序集限定名）
        /// </summary>
        [ConfigurationProperty("type", IsRequired = true)]
        public string InstanceType
        {
            get { return (string)this["type"]; }
            set { this["type"] = value; }
        }
    }
}
