using System;
using System.Globalization;
using System.Threading;
using IBM.Data.Prireria;
using Xunit;

namespace Tests.Prireria
{
    // The decimal-float engine (DecimalNumber, DecimalContext) is internal: these tests reach it
    // through IfxDecimalFloat's public members. Its text uses the current culture's separator and
    // signs, so each test runs in the invariant culture.
    public class DecimalNumberTests : IDisposable
    {
        private readonly CultureInfo m_saved = Thread.CurrentThread.CurrentCulture;

        public DecimalNumberTests()
        {
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
        }

        public void Dispose()
        {
            Thread.CurrentThread.CurrentCulture = m_saved;
        }

        // Text in, to-scientific-string out: plain notation while the exponent is not positive
        // and the adjusted exponent is at least -6, else one digit and an exponent.
        [Theory]
        [InlineData("1.23E3", "1.23E+3")]
        [InlineData("123E-10", "1.23E-8")]
        [InlineData("-0.0000050", "-0.0000050")]
        [InlineData("0E2", "0E+2")]
        [InlineData(" +007.5e+1 ", "75")]
        [InlineData("-Inf", "-Infinity")]
        [InlineData("nan", "NaN")]
        public void ParseThenToString(string text, string expected)
        {
            Assert.Equal(expected, IfxDecimalFloat.Parse(text).ToString());
        }

        [Theory]
        [InlineData("1.23E+5", 3, -3)]
        [InlineData("0.000", 1, 3)]
        public void PrecisionAndScale(string text, byte precision, short scale)
        {
            IfxDecimalFloat value = IfxDecimalFloat.Parse(text);
            Assert.Equal(precision, value.Precision);
            Assert.Equal(scale, value.Scale);
        }

        // 35 digits or an out-of-range exponent are brought into decimal128 (34 digits, exponent
        // -6176 to 6111) with the rounding mode.
        [Theory]
        [InlineData("1.2345678901234567890123456789012345", IfxRoundingMode.HalfEven, "1.234567890123456789012345678901234")]
        [InlineData("1.2345678901234567890123456789012345", IfxRoundingMode.HalfUp, "1.234567890123456789012345678901235")]
        [InlineData("1.2345678901234567890123456789012349", IfxRoundingMode.Down, "1.234567890123456789012345678901234")]
        [InlineData("-1.2345678901234567890123456789012341", IfxRoundingMode.Ceiling, "-1.234567890123456789012345678901234")]
        [InlineData("-1.2345678901234567890123456789012341", IfxRoundingMode.Floor, "-1.234567890123456789012345678901235")]
        [InlineData("99999999999999999999999999999999999", IfxRoundingMode.HalfEven, "1.000000000000000000000000000000000E+35")]
        [InlineData("1E+6145", IfxRoundingMode.HalfEven, "Infinity")]
        [InlineData("1E+6145", IfxRoundingMode.Down, "9.999999999999999999999999999999999E+6144")]
        [InlineData("1E+6144", IfxRoundingMode.HalfEven, "1.000000000000000000000000000000000E+6144")]
        [InlineData("6E-6177", IfxRoundingMode.HalfEven, "1E-6176")]
        [InlineData("4E-6177", IfxRoundingMode.HalfEven, "0E-6176")]
        public void RoundsToDecimal128(string text, IfxRoundingMode mode, string expected)
        {
            Assert.Equal(expected, IfxDecimalFloat.Parse(text, mode).ToString());
        }

        [Fact]
        public void ConvertsToDecimalAndDouble()
        {
            Assert.Equal(1500m, IfxDecimalFloat.Parse("1.5E+3").Value);
            Assert.Equal(-7.50m, IfxDecimalFloat.Parse("-7.50").Value);
            Assert.True(double.IsNaN((double)IfxDecimalFloat.NaN));
            Assert.Equal(double.NegativeInfinity, (double)IfxDecimalFloat.NegativeInfinity);
        }

        [Theory]
        [InlineData("1E")]
        [InlineData("1.2.3")]
        [InlineData("NaNx")]
        [InlineData(".")]
        public void BadTextThrowsFormatException(string text)
        {
            Assert.Throws<FormatException>(() => IfxDecimalFloat.Parse(text));
        }
    }
}
