using System;
using System.Collections.Generic;

namespace Bellatra.Telrolor.Logging
{
    /// <summary>
    /// 日志实体
    /// </summary>
    public class LogEntity
    {
        /// <summary>
        /// 消息
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        /// 来源
        /// </summary>
        public string Source { get; set; }

        /// <summary>
        /// 引发异常的方法
        /// </summary>
        public string TargetSite { get; set; }

        /// <summary>
        /// 堆栈
        /// </summary>
        public string StackTrace { get; set; }

        /// <summary>
        /// 时间点
        /// </summary>
        public DateTime TimePoint { get; set; }

        /// <summary>
        /// 类型（程序集限定名）
        /// </summary>
        public string Type { get; set; }

        /// <summary>
        /// 扩展消息，每行一条
        /// </summary>
        public List<string> ExtendMessages { get; private set; }

        /// <summary>
        /// 构造函数
        /// </summary>
        public LogEntity()
        {
            ExtendMessages = new List<string>();
        }
    }
}
