/*
 * Contract that every handler in the manager's list implements.
 */
using System;

namespace Bellatra.Telrolor.ExceptionHandling
{
    /// <summary>
    /// 异常处理接口
    /// </summary>
    public interface IExceptionHandler
    {
        void Handle(Exception exception);
    }
}
