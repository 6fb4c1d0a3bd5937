/*
 * Checks the day-first and month-first date parsing, conversion to the compact year-month-day form
 * and back, and the DateTime extension helpers. Invalid input gives "-1" instead of an exception.
 */
using System;
using Xunit;

namespace NCommonLibrary.Tests
{
    public class DateTests
    {
        [Fact]
        public void IsValidDateChecksDaysOfEachMonth()
        {
            // 2024 is a leap year and 2023 is not. April has 30 days, and month 13 is rejected.
            Assert.True(NDateTime.IsValidDate("29-02-2024"));
            Assert.False(NDateTime.IsValidDate("29-02-2023"));
            Assert.False(NDateTime.IsValidDate("31-04-2024"));
            Assert.False(NDateTime.IsValidDate("01-13-2024"));
            // Day and month must each have two digits.
            Assert.False(NDateTime.IsValidDate("1-1-2024"));
            Assert.False(NDateTime.IsValidDate("xx-01-2024"));
            // Passing MM_dd_yyyy puts the month first, so "02-29-2024" is the same date as
            // "29-02-2024".
            Assert.True(NDateTime.IsValidDate("02-29-2024", DateFormat.MM_dd_yyyy));
            Assert.False("29-02-2023".IsValidDate());
        }

        [Fact]
        public void GetUDateWritesYearMonthDay()
        {
            DateTime time = new DateTime(2024, 3, 15, 13, 5, 9, 7);
            // "20240315" is year, month and day with no separators.
            Assert.Equal("20240315", NDateTime.GetUDate("15-03-2024"));
            Assert.Equal("-1", NDateTime.GetUDate("31-04-2024"));
            Assert.Equal("-1", NDateTime.GetUDate("30-02-2024"));
            Assert.Equal("-1", NDateTime.GetUDate("1-3-2024"));
            Assert.Equal("20240315", NDateTime.GetUDate(time));
            Assert.Equal("20240315", NDateTime.GetUDate("03-15-2024", DateFormat.MM_dd_yyyy));
            // Milliseconds are always written with three digits, and string input with no
            // milliseconds gives ".000".
            Assert.Equal("20240315 13:05:09.007", NDateTime.GetUDateTime(time));
            Assert.Equal("20240315 13:05:09.000", NDateTime.GetUDateTime("15-03-2024 13:05:09"));
            Assert.Equal("00:00:00.000", NDateTime.GetUTime("13:05"));
        }

        [Fact]
        public void GetUDateOfDateTimeIsTheSameInEitherFormat()
        {
            // A DateTime is never parsed, so the format argument has no effect on the result.
            DateTime time = new DateTime(2024, 3, 15);
            Assert.Equal("20240315", NDateTime.GetUDate(time, DateFormat.dd_MM_yyyy));
            Assert.Equal("20240315", NDateTime.GetUDate(time, DateFormat.MM_dd_yyyy));
        }

        [Fact]
        public void UDateToNormalAndDateTimeExtensions()
        {
            Assert.Equal("15-03-2024", NDateTime.UDateToNormal("20240315"));
            Assert.Equal("15.03.2024", NDateTime.UDateToNormal("20240315", "."));
            // The separator may be given as a string or a char, and the format decides the order
            // of day and month.
            Assert.Equal("03/15/2024", NDateTime.UDateToNormal("20240315", '/', DateFormat.MM_dd_yyyy));
            Assert.Equal("03-15-2024", NDateTime.UDateToNormal("20240315", DateFormat.MM_dd_yyyy));
            DateTime time = new DateTime(2024, 2, 10, 8, 30, 0, 5);
            Assert.Equal("20240210", time.ToUDate());
            Assert.Equal("08:30:00.005", time.ToUTime());
            Assert.Equal("20240210 08:30:00.005", time.ToUDateTime());
            // The results have midnight times even though the source time is 08:30.
            Assert.Equal(new DateTime(2024, 2, 1), time.StartDateOfMonth());
            // February 2024 ends on the 29th because 2024 is a leap year.
            Assert.Equal(new DateTime(2024, 2, 29), time.EndDateOfMonth());
            Assert.Equal(new DateTime(2024, 1, 1), time.StartDateOfYear());
            Assert.Equal(new DateTime(2024, 12, 31), time.EndDateOfYear());
        }
    }
}
