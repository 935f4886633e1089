using System;
using System.Globalization;
using System.Threading;
using IBM.Data.Prireria;
using Xunit;

namespace Tests.Prireria
{
    // The rules of the provider value types (parsing, formatting, comparison, arithmetic) as
    // their code defines them. IfxDecimalFloat's own rules are in DecimalNumberTests.
    public class ValueTypeTests : IDisposable
    {
        private readonly CultureInfo m_culture = Thread.CurrentThread.CurrentCulture;

        public ValueTypeTests()
        {
            // separators and date patterns are the current culture's
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
        }

        public void Dispose()
        {
            Thread.CurrentThread.CurrentCulture = m_culture;
        }

        // IfxDecimal text: sign, leading zeros and separators normalized, precision and scale
        // counted; a negative zero loses its sign; a lone sign is zero.
        [Theory]
        [InlineData("+007.50", "7.50", 3, 2)]
        [InlineData("-.5", "-0.5", 1, 1)]
        [InlineData("12.", "12", 2, 0)]
        [InlineData("-0.00", "0.00", 2, 2)]
        [InlineData("-", "0", 1, 0)]
        [InlineData("0.1234567890123456789012345678901", "0.1234567890123456789012345678901", 31, 31)]
        public void IfxDecimalParseNormalizes(string text, string expected, int precision, int scale)
        {
            IfxDecimal value = IfxDecimal.Parse(text);
            Assert.Equal(expected, value.ToString());
            Assert.Equal(precision, value.Precision);
            Assert.Equal(scale, value.Scale);
        }

        [Theory]
        [InlineData("")]
        [InlineData("1.2.3")]
        [InlineData("12a")]
        [InlineData("NULL")]
        public void IfxDecimalBadTextIsAFormatError(string text)
        {
            Assert.Throws<IfxFormatException>(() => IfxDecimal.Parse(text));
        }

        // 31 digits at most; "Null" is the null value.
        [Fact]
        public void IfxDecimalLimits()
        {
            Assert.Throws<OverflowException>(() => IfxDecimal.Parse("12345678901234567890123456789012"));
            Assert.True(IfxDecimal.Parse("Null").IsNull);
            Assert.Equal("Null", IfxDecimal.Null.ToString());
            Assert.Throws<IfxNullValueException>(() => IfxDecimal.Null.Value);
            Assert.Equal(31, IfxDecimal.MaxValue.Precision);
        }

        // From a decimal: precision and scale from its text; a lone zero before the point is
        // not counted.
        [Theory]
        [InlineData("-12.50", 4, 2)]
        [InlineData("0.5", 1, 1)]
        [InlineData("100", 3, 0)]
        public void IfxDecimalFromDecimal(string text, int precision, int scale)
        {
            IfxDecimal value = new IfxDecimal(decimal.Parse(text, CultureInfo.InvariantCulture));
            Assert.Equal(text, value.ToString());
            Assert.Equal(precision, value.Precision);
            Assert.Equal(scale, value.Scale);
        }

        // To decimal: what fits converts, what does not throws; ValueApproximate keeps what
        // decimal holds.
        [Theory]
        [InlineData("79228162514264337593543950335", "79228162514264337593543950335")]
        [InlineData("79228162514264337593543950336", null)]
        [InlineData("0.123456789012345678901234567890", null)]
        public void IfxDecimalValue(string text, string expected)
        {
            IfxDecimal value = IfxDecimal.Parse(text);
            if (expected == null)
                Assert.ThrowsAny<Exception>(() => value.Value);
            else
                Assert.Equal(decimal.Parse(expected, CultureInfo.InvariantCulture), value.Value);
        }

        // IfxDateTime text: the framework's forms first (precision up to 7), then
        // year-month-day-hour.minute.second[.fraction] cut or padded to the precision; printed
        // with five fraction digits.
        [Theory]
        [InlineData("2024-05-06 07:08:09.1234567", 6, 1234560, "2024-05-06 07:08:09.12345")]
        [InlineData("2024-05-06-07.08.09.5", 6, 5000000, "2024-05-06 07:08:09.50000")]
        [InlineData("2024-05-06-07.08.09.123456", 3, 1230000, "2024-05-06 07:08:09.12300")]
        [InlineData("2024-05-06-07.08.09", 6, 0, "2024-05-06 07:08:09.00000")]
        [InlineData("2024-05-06-07.08.09.123456700", 9, 1234567, "2024-05-06 07:08:09.12345")]
        public void IfxDateTimeParse(string text, int precision, long fractionTicks, string printed)
        {
            IfxDateTime value = IfxDateTime.Parse(text, precision);
            Assert.Equal(precision, value.Precision);
            Assert.Equal(fractionTicks, value.Value.Ticks % TimeSpan.TicksPerSecond);
            Assert.Equal(printed, value.ToString());
        }

        [Theory]
        [InlineData("2024-02-30-00.00.00")]
        [InlineData("2024-05-06-07.08")]
        [InlineData("2024-05-06-07.08.09.1.2")]
        public void IfxDateTimeBadTextIsAFormatError(string text)
        {
            Assert.Throws<IfxFormatException>(() => IfxDateTime.Parse(text));
        }

        // Beyond seven digits the fraction does not fit a DateTime; hour 24 is kept as text only.
        [Fact]
        public void IfxDateTimeValuesADateTimeCannotHold()
        {
            Assert.Throws<IfxTruncateException>(() => IfxDateTime.Parse("2024-05-06-07.08.09.123456789", 9).Value);
            IfxDateTime midnight = IfxDateTime.Parse("2024-05-06-24.00.00.000000");
            Assert.Equal("2024-05-06-24.00.00.000000", midnight.ToString());
            Assert.Throws<InvalidCastException>(() => midnight.Value);
            Assert.Throws<ArgumentOutOfRangeException>(() => IfxDateTime.Parse("2024-05-06-07.08.09.1", 13));
            Assert.Throws<ArgumentOutOfRangeException>(() => new IfxDateTime(2024, 5, 6, 7, 8, 9, 123456700000L, 6));
            Assert.Equal(1230000, new IfxDateTime(new DateTime(2024, 5, 6).AddTicks(1234567), 3).Ticks % TimeSpan.TicksPerSecond);
        }

        // Built from units: the end unit and the count of values give the qualifier; missing
        // leading fields are 1200-01-01 00:00:00; a bare Fraction end means milliseconds.
        [Theory]
        [InlineData(new[] { 2024 }, IfxTimeUnit.Year, "2024-01-01 00:00:00.00000", IfxTimeUnit.Year, IfxTimeUnit.Year)]
        [InlineData(new[] { 15, 30 }, IfxTimeUnit.Minute, "1200-01-01 15:30:00.00000", IfxTimeUnit.Hour, IfxTimeUnit.Minute)]
        [InlineData(new[] { 2024, 2, 29 }, IfxTimeUnit.Day, "2024-02-29 00:00:00.00000", IfxTimeUnit.Year, IfxTimeUnit.Day)]
        [InlineData(new[] { 9, 250 }, IfxTimeUnit.Fraction, "1200-01-01 00:00:09.25000", IfxTimeUnit.Second, IfxTimeUnit.Fraction3)]
        public void IfxDateTimeFromUnits(int[] units, IfxTimeUnit end, string printed, IfxTimeUnit start, IfxTimeUnit last)
        {
            IfxDateTime value;
            switch (units.Length)
            {
                case 1: value = new IfxDateTime(units[0], end); break;
                case 2: value = new IfxDateTime(units[0], units[1], end); break;
                default: value = new IfxDateTime(units[0], units[1], units[2], end); break;
            }
            Assert.Equal(printed, value.ToString());
            Assert.Equal(start, value.StartTimeUnit);
            Assert.Equal(last, value.EndTimeUnit);
        }

        [Fact]
        public void IfxDateTimeUnitsMustFitTheQualifier()
        {
            Assert.Throws<ArgumentOutOfRangeException>(() => new IfxDateTime(1, 2, 3, 4, 5, 6, IfxTimeUnit.Day));
        }

        // Comparison: by the instant only (not the precision); Null is below every value.
        [Fact]
        public void IfxDateTimeComparison()
        {
            IfxDateTime a = IfxDateTime.Parse("2024-05-06-07.08.09.000001");
            IfxDateTime b = IfxDateTime.Parse("2024-05-06-07.08.09.000002");
            Assert.True(a < b && a <= b && b > a && b >= a && a != b);
            Assert.False(a == b || a > b);
            Assert.Equal(-1, IfxDateTime.Compare(a, b));
            Assert.Equal(1, IfxDateTime.Compare(b, a));
            Assert.True(IfxDateTime.Parse("2024-05-06-07.08.09.5", 1).Equals(IfxDateTime.Parse("2024-05-06-07.08.09.500000")));
            Assert.True(IfxDateTime.Null < a);
            Assert.Equal(0, IfxDateTime.Compare(IfxDateTime.Null, IfxDateTime.Null));
            Assert.Throws<ArgumentException>(() => a.CompareTo(DateTime.Now));
        }

        // Arithmetic: as DateTime's, kept as a YEAR TO FRACTION(5) value; none on Null.
        [Fact]
        public void IfxDateTimeArithmetic()
        {
            IfxDateTime value = IfxDateTime.Parse("2024-01-31-23.00.00.0");
            Assert.Equal("2024-02-29 23:00:00.00000", value.AddMonths(1).ToString());
            Assert.Equal("2024-02-01 01:00:00.00000", value.AddHours(2).ToString());
            Assert.Equal("2023-01-31 23:00:00.00000", value.AddYears(-1).ToString());
            Assert.Equal("2024-01-31 00:00:00.00000", value.Date.ToString());
            Assert.Equal(IfxTimeUnit.Day, value.Date.EndTimeUnit);
            Assert.Equal(29, IfxDateTime.DaysInMonth(2024, 2));
            Assert.Throws<InvalidOperationException>(() => IfxDateTime.Null.AddDays(1));
            Assert.Throws<InvalidOperationException>(() => IfxDateTime.Null.Year);
            Assert.Equal("Null", IfxDateTime.Null.ToString());
        }

        // IfxDate: parsed as DateTime is, the time of day dropped, printed with the culture's
        // short date pattern.
        [Theory]
        [InlineData("2024-05-06 13:14:15", "05/06/2024")]
        [InlineData("Null", "Null")]
        public void IfxDateParse(string text, string printed)
        {
            IfxDate value = IfxDate.Parse(text);
            Assert.Equal(printed, value.ToString());
            if (!value.IsNull)
                Assert.Equal(TimeSpan.Zero, value.Value.TimeOfDay);
        }

        [Theory]
        [InlineData("2024-02-30")]
        public void IfxDateBadTextIsAFormatError(string text)
        {
            Assert.Throws<IfxFormatException>(() => IfxDate.Parse(text));
        }

        // IfxTime: 00:00:00 to 24:00:00 inclusive; printed as whole hours, minutes, seconds.
        [Theory]
        [InlineData("24:00:00", "24:00:00")]
        [InlineData("1.00:00:00", "24:00:00")]
        [InlineData("12:30:00.5", "12:30:00")]
        [InlineData("Null", "Null")]
        public void IfxTimeParse(string text, string printed)
        {
            Assert.Equal(printed, IfxTime.Parse(text).ToString());
        }

        [Theory]
        [InlineData("-01:00:00")]
        [InlineData("1.00:00:01")]
        [InlineData("noon")]
        public void IfxTimeOutOfRangeIsAFormatError(string text)
        {
            Assert.Throws<IfxFormatException>(() => IfxTime.Parse(text));
        }

        // The integer and floating types: the framework's parsing, "Null" only in that casing,
        // overflow not turned into a format error.
        [Fact]
        public void NumericTypesParse()
        {
            Assert.Equal((short)-12, IfxInt16.Parse("-12").Value);
            Assert.True(IfxInt32.Parse("Null").IsNull);
            Assert.Throws<IfxFormatException>(() => IfxInt64.Parse("NULL"));
            Assert.Throws<OverflowException>(() => IfxInt16.Parse("40000"));
            Assert.Equal(2.5, IfxDouble.Parse("2.5").Value);
            Assert.Equal(0.25f, IfxReal.Parse("0.25").Value);
        }
    }
}
