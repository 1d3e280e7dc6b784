/*
 * Checks ClCalendarHelper's week, month and day bounds and its week numbers at fixed dates.
 */
using System;
using Xunit;

namespace se.alvotix.FreeManPlan.Tests
{
	public class CalendarHelperTests
	{
		private readonly ClCalendarHelper cal = new ClCalendarHelper();

		[Fact]
		public void WeekRunsMondayToSundayAcrossAMonthTurn()
		{
			DateTime first = new DateTime(), last = new DateTime();
			// 1 October 2026 is a Thursday. Its time of day is dropped, so the bounds are the
			// midnights of Monday 28 September and Sunday 4 October.
			cal.getDatesInWeek(new DateTime(2026, 10, 1, 15, 30, 0), ref first, ref last);
			Assert.Equal(new DateTime(2026, 9, 28), first);
			Assert.Equal(new DateTime(2026, 10, 4), last);
			// A Sunday belongs to the week that began the Monday before.
			cal.getDatesInWeek(new DateTime(2026, 10, 4), ref first, ref last);
			Assert.Equal(new DateTime(2026, 9, 28), first);
		}

		[Fact]
		public void MonthAndDayBoundsAreFirstAndLastDay()
		{
			DateTime first = new DateTime(), last = new DateTime();
			// 2028 is a leap year, so the month ends on 29 February.
			cal.getDatesInMonth(new DateTime(2028, 2, 15), ref first, ref last);
			Assert.Equal(new DateTime(2028, 2, 1), first);
			Assert.Equal(new DateTime(2028, 2, 29), last);
			// A day's bounds are both its midnight, and the 08:00 is dropped.
			cal.getDatesInDay(new DateTime(2026, 12, 31, 8, 0, 0), ref first, ref last);
			Assert.Equal(new DateTime(2026, 12, 31), first);
			Assert.Equal(new DateTime(2026, 12, 31), last);
		}

		[Fact]
		public void WeekNumberAtTheYearsTurn()
		{
			// 2023 starts on a Sunday: that day alone is week 1, Monday January 2 is week 2.
			Assert.Equal(1, cal.GetWeekOfYear(new DateTime(2023, 1, 1)));
			Assert.Equal(2, cal.GetWeekOfYear(new DateTime(2023, 1, 2)));
			// Saturday 31 December 2022 still counts in week 53 of 2022.
			Assert.Equal(53, cal.GetWeekOfYear(new DateTime(2022, 12, 31)));
		}
	}
}
