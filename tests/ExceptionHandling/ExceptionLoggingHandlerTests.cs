/*
 * Sends a three-level nested exception to ExceptionLoggingHandler and checks, line by line, the
 * text it writes to the log file in the test's base directory.
 */
using System;
using System.IO;
using System.Linq;
using Bellatra.Telrolor.ExceptionHandling.ExceptionHandler;
using Xunit;

namespace Tests.ExceptionHandling
{
    public class ExceptionLoggingHandlerTests
    {
        [Fact]
        public void NestedExceptionReachesTheLogWithFiveLinesPerInnerException()
        {
            string log = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Bellatra.Telrolor.log");
            // The file is removed first so that lines[0] is the header of this call rather than of
            // an older entry.
            File.Delete(log);

            // None of these was thrown, so every TargetSite and StackTrace is null.
            new ExceptionLoggingHandler().Handle(new InvalidOperationException("outer",
                new IOException("inner", new ArgumentException("innermost"))));

            string[] lines = File.ReadAllLines(log);
            // The header opens with "[" and ends with the outer type's assembly-qualified name;
            // only the inner exceptions get a separate Type line, and an empty line closes the
            // entry.
            Assert.StartsWith("[", lines[0]);
            Assert.EndsWith(typeof(InvalidOperationException).AssemblyQualifiedName, lines[0]);
            Assert.Equal(new[]
            {
                "Message:outer", "Source:", "TargetSite:", "StackTrace:",
                "Message:inner", "Source:", "TargetSite:", "StackTrace:", "Type:" + typeof(IOException).AssemblyQualifiedName,
                "Message:innermost", "Source:", "TargetSite:", "StackTrace:", "Type:" + typeof(ArgumentException).AssemblyQualifiedName,
                ""
            }, lines.Skip(1));
        }
    }
}
