/*
 * Checks the IBM.Data.DB2Types value types with no database. It builds DB2DateTime from unit
 * lists, parses and prints timestamps, dates, times, decimals and numbers, and checks when reading
 * Value throws. It also covers comparison, tick arithmetic and decimal-float conversions. xUnit
 * creates a new instance for each test, so the constructor and Dispose bracket every single test.
 * The constructor sets the culture for that test, and Dispose puts the thread's previous culture
 * back so later tests on the same thread are not affected.
 */
using System;
using System.Globalization;
using System.Threading;
using IBM.Data.DB2;
using IBM.Data.DB2Types;
using Xunit;

namespace Tests.DB2
{
    // The rules of the IBM.Data.DB2Types value types: parsing, formatting, comparison and
    // arithmetic as their code defines them. Text is read and written in the invariant culture.
    public class ValueTypeTests : IDisposable
    {
        /// <summary>
        /// Field initializers run before the constructor body, so this holds the thread's culture
        /// from before the switch to invariant.
        /// </summary>
        private readonly CultureInfo m_saved = Thread.CurrentThread.CurrentCulture;

        public ValueTypeTests()
        {
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
        }

        public void Dispose()
        {
            Thread.CurrentThread.CurrentCulture = m_saved;
        }

        /// <summary>
        /// Chooses the DB2DateTime constructor overload by how many units there are. Only counts 1,
        /// 2, 3 and 7 reach the type; any other count throws here, before DB2DateTime can check
        /// anything.
        /// </summary>
        private static DB2DateTime FromUnits(int[] u, DB2TimeUnit end)
        {
            switch (u.Length)
            {
                case 1: return new DB2DateTime(u[0], end);
                case 2: return new DB2DateTime(u[0], u[1], end);
                case 3: return new DB2DateTime(u[0], u[1], u[2], end);
                case 7: return new DB2DateTime(u[0], u[1], u[2], u[3], u[4], u[5], u[6], end);
                default: throw new ArgumentException();
            }
        }

        // A list of units ending at a unit: the start unit follows from the count, units before it
        // default to 1200-01-01 00:00:00, and the fraction is scaled by the digits of the end unit
        // (plain Fraction ends at Fraction3).
        [Theory]
        [InlineData(new[] { 10, 20, 30 }, DB2TimeUnit.Second, "1200-01-01T10:20:30.0000000", DB2TimeUnit.Hour, DB2TimeUnit.Second)]
        [InlineData(new[] { 7 }, DB2TimeUnit.Month, "1200-07-01T00:00:00.0000000", DB2TimeUnit.Month, DB2TimeUnit.Month)]
        [InlineData(new[] { 7 }, DB2TimeUnit.Fraction, "1200-01-01T00:00:00.0070000", DB2TimeUnit.Fraction, DB2TimeUnit.Fraction3)]
        [InlineData(new[] { 30, 5 }, DB2TimeUnit.Fraction1, "1200-01-01T00:00:30.5000000", DB2TimeUnit.Second, DB2TimeUnit.Fraction1)]
        [InlineData(new[] { 30, 5 }, DB2TimeUnit.Fraction5, "1200-01-01T00:00:30.0000500", DB2TimeUnit.Second, DB2TimeUnit.Fraction5)]
        [InlineData(new[] { 2024, 5, 6, 7, 8, 9, 123 }, DB2TimeUnit.Fraction, "2024-05-06T07:08:09.1230000", DB2TimeUnit.Year, DB2TimeUnit.Fraction3)]
        public void DateTimeFromTimeUnits(int[] units, DB2TimeUnit end, string expected, DB2TimeUnit startOut, DB2TimeUnit endOut)
        {
            DB2DateTime value = FromUnits(units, end);
            // The "o" format prints all seven tick digits, so a fraction scaled by the wrong power
            // of ten shows up as a shifted digit. For example, 5 under Fraction1 gives .5000000,
            // while under Fraction5 it gives .0000500.
            Assert.Equal(expected, value.Value.ToString("o"));
            Assert.Equal(startOut, value.StartTimeUnit);
            Assert.Equal(endOut, value.EndTimeUnit);
        }

        /// <summary>
        /// In the second case the count is checked against the end unit: seven units ending at
        /// Second would have to start before Year. So the count is at fault and ParamName is
        /// numUnits, while the first case is refused on end itself.
        /// </summary>
        [Theory]
        [InlineData(new[] { 2024, 5, 6 }, (DB2TimeUnit)3, "end")]
        [InlineData(new[] { 1, 2, 3, 4, 5, 6, 7 }, DB2TimeUnit.Second, "numUnits")]
        public void TimeUnitsOutsideYearToFractionAreRefused(int[] units, DB2TimeUnit end, string parameter)
        {
            ArgumentOutOfRangeException e = Assert.Throws<ArgumentOutOfRangeException>(() => FromUnits(units, end));
            Assert.Equal(parameter, e.ParamName);
        }

        // The DB2 layout yyyy-mm-dd-hh.mm.ss.fraction: fraction digits past the precision are cut,
        // short ones scaled up; hour 24 is kept as text.
        [Theory]
        [InlineData("2024-02-29-23.59.58.123456789", 9, "2024-02-29-23.59.58.123456789")]
        [InlineData("2024-02-29-23.59.58.1239", 3, "2024-02-29-23.59.58.123")]
        [InlineData("2024-02-29-23.59.58.5", 6, "2024-02-29-23.59.58.500000")]
        [InlineData("2024-02-29-23.59.58", 0, "2024-02-29-23.59.58")]
        [InlineData("2024-02-29-24.00.00.000000", 6, "2024-02-29-24.00.00.000000")]
        [InlineData("2024-02-29-24.00.00", 0, "2024-02-29-24.00.00")]
        [InlineData("2024-02-29 23:59:58.123", 3, "2024-02-29-23.59.58.123")]
        public void TimeStampParseKeepsThePrecision(string text, int precision, string expected)
        {
            // Digits are cut, not rounded: ".1239" at precision 3 prints ".123", not ".124". The
            // space-and-colon form is also accepted, and it prints back in the dash-and-dot
            // layout.
            DB2TimeStamp value = DB2TimeStamp.Parse(text, precision);
            Assert.Equal(expected, value.ToString());
            // Precision always echoes the argument, whatever number of fraction digits the text
            // had.
            Assert.Equal(precision, value.Precision);
        }

        [Theory]
        [InlineData("DB2TimeStamp", "2023-02-29-10.00.00")]
        [InlineData("DB2DateTime", "2024-01-31-10.20")]
        [InlineData("DB2Date", "2023-02-29")]
        [InlineData("DB2Time", "25:00:00")]
        [InlineData("DB2Time", "-01:00:00")]
        [InlineData("DB2Decimal", "1E5")]
        public void TextOutsideTheDomainIsAFormatError(string type, string text)
        {
            // Every case must raise the provider's DB2FormatException, not the runtime's
            // FormatException. A type name not in the switch throws nothing, so that case would
            // fail the test.
            Assert.Throws<DB2FormatException>(() =>
            {
                switch (type)
                {
                    case "DB2TimeStamp": DB2TimeStamp.Parse(text); break;
                    case "DB2DateTime": DB2DateTime.Parse(text); break;
                    case "DB2Date": DB2Date.Parse(text); break;
                    case "DB2Time": DB2Time.Parse(text); break;
                    case "DB2Decimal": DB2Decimal.Parse(text); break;
                }
            });
        }

        // DateTime holds seven fraction digits: reading Value of a longer fraction fails unless
        // the digits past the seventh are zeros; hour 24 has no DateTime at all.
        [Fact]
        public void ValuesDateTimeCannotHoldAreRefused()
        {
            // Nine digits ending in two zeros still fit: .123456700 becomes 1234567 ticks with
            // nothing lost.
            Assert.Equal(new DateTime(2024, 1, 31, 10, 20, 30).AddTicks(1234567), DB2DateTime.Parse("2024-01-31-10.20.30.123456700", 9).Value);
            // Here the last two digits, 89, would be lost, so reading Value throws instead of
            // truncating quietly.
            Assert.Throws<DB2TruncateException>(() => DB2DateTime.Parse("2024-01-31-10.20.30.123456789", 9).Value);
            Assert.Throws<DB2TruncateException>(() => DB2TimeStamp.Parse("2024-02-29-23.59.58.123456789", 9).Value);
            // DateTime has no hour 24, so the timestamp refuses the cast itself rather than
            // reporting a truncation.
            Assert.Throws<InvalidCastException>(() => DB2TimeStamp.Parse("2024-02-29-24.00.00.000000", 6).Value);
            // TimeSpan can hold a full 24 hours, so DB2Time returns it without complaint.
            Assert.Equal(TimeSpan.FromHours(24), DB2Time.Parse("24:00:00").Value);
        }

        // Comparison goes by the DateTime: Null sorts first, hour 24 equals midnight of its date.
        [Fact]
        public void DateTimeComparison()
        {
            DB2DateTime midnight = new DB2DateTime(2006, 7, 18, 0, 0, 0, 0);
            // Hour 24 compares equal to hour 0 of the same day, not the next day.
            Assert.True(new DB2DateTime(2006, 7, 18, 24, 0, 0, 0) == midnight);
            Assert.True(DB2DateTime.Null < midnight);
            // Compare returns exactly 1 or 0 here, not just a sign, and CompareTo below returns
            // exactly -1.
            Assert.Equal(1, DB2DateTime.Compare(midnight, DB2DateTime.Null));
            Assert.Equal(0, DB2DateTime.Compare(DB2DateTime.Null, DB2DateTime.Null));
            Assert.True(midnight.AddTicks(10) > midnight);
            Assert.Equal(-1, midnight.CompareTo(midnight.AddDays(1)));
        }

        // A sum is rebuilt at precision 6: ticks below a microsecond are dropped.
        [Fact]
        public void DateTimeArithmetic()
        {
            // 1234567 ticks is .1234567 seconds. Rebuilding at precision 6 keeps .123456 and drops
            // the last 7 ticks without rounding up, so the output ends in .1234560.
            DB2DateTime sum = new DB2DateTime(2024, 1, 31, 10, 0, 0, 0).AddTicks(1234567);
            Assert.Equal("2024-01-31T10:00:00.1234560", sum.Value.ToString("o"));
            Assert.Equal(6, sum.Precision);
        }

        [Theory]
        [InlineData("2024-02-29-23.59.58.123456+05:30", 6, "2024-02-29T18:29:58.1234560Z", 330)]
        [InlineData("2024-02-29-23.59.58.123-08:00", 3, "2024-03-01T07:59:58.1230000Z", -480)]
        public void TimeStampOffsetParse(string text, int precision, string utc, int offsetMinutes)
        {
            // An offset of +05:30 is 330 minutes ahead of UTC, so local 23:59:58 becomes 18:29:58
            // UTC on the same day. An offset of -08:00 adds eight hours, moving 23:59:58 past
            // midnight to 07:59:58 UTC on the next day.
            DB2TimeStampOffset value = DB2TimeStampOffset.Parse(text, precision);
            DateTimeOffset dto = (DateTimeOffset)value;
            // ToString gives back the input text exactly, including the offset and the fraction
            // digits at the given precision.
            Assert.Equal(text, value.ToString());
            Assert.Equal(utc, dto.UtcDateTime.ToString("o"));
            Assert.Equal(offsetMinutes, (int)dto.Offset.TotalMinutes);
        }

        // Up to 31 digits; Value needs a System.Decimal, ValueApproximate rounds into one.
        [Theory]
        [InlineData("-1234.5600", 8, 4, "-1234.5600")]
        [InlineData("+12", 2, 0, "12")]
        [InlineData("0.1234567890123456789012345678901", 31, 31, "0.1234567890123456789012345678901")]
        public void DecimalParse(string text, int precision, int scale, string expected)
        {
            // Precision counts every digit and scale counts the digits after the point, so
            // -1234.5600 gives 8 and 4. Trailing zeros stay because they count toward the scale,
            // and a leading plus sign is dropped in print.
            DB2Decimal value = DB2Decimal.Parse(text);
            Assert.Equal(precision, value.Precision);
            Assert.Equal(scale, value.Scale);
            Assert.Equal(expected, value.ToString());
        }

        [Fact]
        public void DecimalBeyondSystemDecimal()
        {
            DB2Decimal digits31 = DB2Decimal.Parse("0.1234567890123456789012345678901");
            Assert.Throws<DB2TruncateException>(() => digits31.Value);
            // The first 28 fraction digits end in ...345678, and the next digit is 9. So
            // ValueApproximate rounds up to ...345679, while Value refuses the loss outright.
            Assert.Equal(0.1234567890123456789012345679m, digits31.ValueApproximate);
            Assert.Throws<DB2TruncateException>(() => DB2Decimal.MaxValue.Value);
            // Thirty-two digits fail at Parse itself, not later when Value is read.
            Assert.Throws<OverflowException>(() => DB2Decimal.Parse("12345678901234567890123456789012"));
        }

        // Conversions of decimal floats to System.Decimal keep the exponent's scale and refuse
        // what a decimal cannot hold; to double, the specials map to the double specials.
        [Theory]
        [InlineData("123.4500", "123.4500")]
        [InlineData("1E+5", "100000")]
        [InlineData("1E+30", "OverflowException")]
        [InlineData("NaN", "FormatException")]
        public void DecimalFloatToDecimal(string text, string expected)
        {
            DB2DecimalFloat value = DB2DecimalFloat.Parse(text);
            string got;
            try
            {
                // 1E+5 prints as 100000 with no decimal point, since the exponent leaves a scale
                // of 0. 1E+30 is beyond System.Decimal's maximum of about 7.9E28.
                got = ((decimal)value).ToString(CultureInfo.InvariantCulture);
            }
            catch (Exception e)
            {
                // A thrown exception is turned into its type name, so success and failure compare
                // against one expected string.
                got = e.GetType().Name;
            }
            Assert.Equal(expected, got);
        }

        [Theory]
        [InlineData("-2.5E-3", -0.0025)]
        [InlineData("NaN", double.NaN)]
        public void DecimalFloatToDouble(string text, double expected)
        {
            // Assert.Equal compares through Equals, under which NaN equals NaN, so the NaN case
            // can pass.
            Assert.Equal(expected, (double)DB2DecimalFloat.Parse(text));
        }

        [Theory]
        [InlineData(1.10, "1.1")]
        [InlineData(1.0 / 3, "0.33333333333333331")]
        [InlineData(1e300, "1E+300")]
        public void DecimalFloatFromDouble(double value, string expected)
        {
            // 1.10 prints as 1.1, with the trailing zero gone. 1/3 shows 17 significant digits,
            // enough to round-trip any double, and 1e300 prints in exponent form with a plus sign.
            Assert.Equal(expected, new DB2DecimalFloat(value).ToString());
        }

        // The number wrappers parse with the runtime's parser: "Null" gives the null value, text
        // that is no number a format error, a value outside the type (or NaN, infinity) an
        // overflow; DB2Real370 holds any finite double.
        [Theory]
        [InlineData("DB2Int16", "-5", "-5")]
        [InlineData("DB2Int16", "40000", "OverflowException")]
        [InlineData("DB2Int16", "Null", "Null")]
        [InlineData("DB2Int32", "1e3", "DB2FormatException")]
        [InlineData("DB2Int64", "9223372036854775808", "OverflowException")]
        [InlineData("DB2Double", "Infinity", "OverflowException")]
        [InlineData("DB2Real", "3.4E39", "OverflowException")]
        [InlineData("DB2Real370", "8E75", "8E+75")]
        [InlineData("DB2Real370", "NaN", "OverflowException")]
        public void NumberParse(string type, string text, string expected)
        {
            string got;
            try
            {
                switch (type)
                {
                    case "DB2Int16": got = DB2Int16.Parse(text).ToString(); break;
                    case "DB2Int32": got = DB2Int32.Parse(text).ToString(); break;
                    case "DB2Int64": got = DB2Int64.Parse(text).ToString(); break;
                    case "DB2Double": got = DB2Double.Parse(text).ToString(); break;
                    case "DB2Real": got = DB2Real.Parse(text).ToString(); break;
                    // Any type name not listed above falls through to DB2Real370. 8E75 prints back
                    // as 8E+75.
                    default: got = DB2Real370.Parse(text).ToString(); break;
                }
            }
            catch (Exception e)
            {
                // For example, 1e3 for DB2Int32 is refused as integer text and reported as
                // DB2FormatException. 9223372036854775808 is one past long.MaxValue, and 3.4E39 is
                // above float's maximum of about 3.4E38.
                got = e.GetType().Name;
            }
            Assert.Equal(expected, got);
        }

        [Fact]
        public void NullValuesRefuseTheirValue()
        {
            // Conversions and Value throw on Null rather than returning a default. ToString gives
            // the text Null, and Parse of that text gives back a null value, so Null round-trips
            // through text.
            Assert.Throws<DB2NullValueException>(() => (double)DB2DecimalFloat.Null);
            Assert.Throws<DB2NullValueException>(() => (string)DB2String.Null);
            Assert.Throws<DB2NullValueException>(() => DB2DateTime.Null.Value);
            Assert.Equal("Null", DB2DateTime.Null.ToString());
            Assert.True(DB2DateTime.Parse("Null").IsNull);
        }
    }
}
