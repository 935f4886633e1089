/*
 * Checks how the exceptionHandlerSetting configuration section turns its add elements into handler
 * instances. Each test writes a throwaway config file that holds only that section. It loads the
 * file in a fresh AppDomain whose ConfigurationFile points at it, and runs ListHandlers there
 * through DoCallBack. The outcome comes back as a string through the domain's data slot, so no
 * handler object has to cross domains. The domain is unloaded and the file deleted even when
 * loading throws.
 */
using System;
using System.IO;
using System.Linq;
using Bellatra.Telrolor.ExceptionHandling;
using Bellatra.Telrolor.ExceptionHandling.Configuration;
using Xunit;

namespace Tests.ExceptionHandling
{
    public class ExtraHandler : IExceptionHandler
    {
        public void Handle(Exception exception) { }
    }

    public class ExceptionHandlerSettingTests
    {
        private const string Lib = "Bellatra.Telrolor.ExceptionHandling";

        // Reads the section from a config file of its own, in a child AppDomain (the section is
        // cached per domain); returns the handler type names or the exception's type name.
        private static string GetHandlers(string adds)
        {
            // A GUID in the name keeps repeated or parallel runs from sharing a config file.
            string file = Path.Combine(Path.GetTempPath(), "exceptionhandling-" + Guid.NewGuid().ToString("N") + ".config");
            File.WriteAllText(file, "<configuration><configSections><section name=\"exceptionHandlerSetting\" type=\"" + Lib
                + ".Configuration.ExceptionHandlerSection, " + Lib + "\"/></configSections><exceptionHandlerSetting>"
                + adds + "</exceptionHandlerSetting></configuration>");
            AppDomain domain = AppDomain.CreateDomain("exceptionhandling", null, new AppDomainSetup
            {
                ApplicationBase = AppDomain.CurrentDomain.BaseDirectory,
                ConfigurationFile = file
            });
            try
            {
                domain.DoCallBack(ListHandlers);
                return (string)domain.GetData("handlers");
            }
            finally
            {
                AppDomain.Unload(domain);
                File.Delete(file);
            }
        }

        private static void ListHandlers()
        {
            string result;
            try
            {
                // Comma-joins the short type names in the order GetExceptionHandlers returns them,
                // e.g. "ExceptionLoggingHandler,MessageBoxExceptionHandler,ExtraHandler".
                result = string.Join(",", ExceptionHandlerSetting.GetExceptionHandlers().Select(h => h.GetType().Name));
            }
            catch (Exception ex)
            {
                // Only the exception's type name is handed back, so a test can compare it as text,
                // e.g. "ConfigurationErrorsException".
                result = ex.GetType().Name;
            }
            AppDomain.CurrentDomain.SetData("handlers", result);
        }

        [Fact]
        public void ExtraHandlerIsAddedOnceAfterTheDefaultsWhichAreNotDoubled()
        {
            // The two handlers named here are the defaults; the expected string holds each of them
            // exactly once, followed by the extra one.
            Assert.Equal("ExceptionLoggingHandler,MessageBoxExceptionHandler,ExtraHandler", GetHandlers(
                "<add name=\"log\" type=\"" + Lib + ".ExceptionHandler.ExceptionLoggingHandler, " + Lib + "\"/>"
                + "<add name=\"box\" type=\"" + Lib + ".ExceptionHandler.MessageBoxExceptionHandler, " + Lib + "\"/>"
                + "<add name=\"extra\" type=\"Tests.ExceptionHandling.ExtraHandler, Tests\"/>"));
        }

        [Theory]
        [InlineData("Tests.ExceptionHandling.NoSuchHandler, Tests")]
        [InlineData("System.Object")]
        public void TypeThatIsMissingOrNoHandlerFails(string type)
        {
            // One case names a type that cannot be loaded, the other a loadable type that does not
            // implement IExceptionHandler; both must surface as the same exception name.
            Assert.Equal("ConfigurationErrorsException", GetHandlers("<add name=\"bad\" type=\"" + type + "\"/>"));
        }
    }
}
