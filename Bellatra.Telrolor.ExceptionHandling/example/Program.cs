using System;
using System.IO;
using Bellatra.Telrolor.ExceptionHandling;

namespace ExceptionHandlingExample
{
    /// <summary>
    /// 控制台异常处理器：App.config 中配置的额外处理器
    /// </summary>
    public class ConsoleExceptionHandler : IExceptionHandler
    {
        public void Handle(Exception exception)
        {
            Console.WriteLine("ConsoleExceptionHandler: {0}", exception.Message);
            for (Exception inner = exception.InnerException; inner != null; inner = inner.InnerException)
                Console.WriteLine("  inner: {0}", inner.Message);
        }
    }

    class Program
    {
        static void Main(string[] args)
        {
            try
            {
                // The inner exception is never thrown, so its TargetSite is null.
                throw new InvalidOperationException("Saving the order failed", new IOException("Disk full"));
            }
            catch (Exception ex)
            {
                // Logs, shows the dialog (close it with OK), then runs ConsoleExceptionHandler.
                ExceptionManager.Handle(ex);
            }
            Console.WriteLine("Log file: {0}", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Bellatra.Telrolor.log"));
        }
    }
}
