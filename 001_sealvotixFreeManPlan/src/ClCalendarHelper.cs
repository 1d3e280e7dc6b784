using System;
using System.Globalization;

namespace se.alvotix.FreeManPlan
{
	/// <summary>
	/// Calendar arithmetic for the calendars and the repeatable spells. A week runs Monday to
	/// Sunday and is numbered as the calendars number it (invariant calendar, FirstDay, Monday).
	/// Each period is given as its first and last moment, for use as SQL filter bounds.
	/// </summary>
	public class ClCalendarHelper
	{
		private Calendar cal = CultureInfo.InvariantCulture.Calendar;

		public void getDatesInDay(DateTime date, ref DateTime firstDate, ref DateTime lastDate)
		{
			firstDate = date.Date;
			lastDate = firstDate.AddDays(1).AddSeconds(-1);
		}

		public void getDatesInWeek(DateTime date, ref DateTime firstDate, ref DateTime lastDate)
		{
			int daysFromMonday = ((int)date.DayOfWeek + 6) % 7;
			firstDate = date.Date.AddDays(-daysFromMonday);
			lastDate = firstDate.AddDays(7).AddSeconds(-1);
		}

		public void getDatesInMonth(DateTime date, ref DateTime firstDate, ref DateTime lastDate)
		{
			firstDate = new DateTime(date.Year, date.Month, 1);
			lastDate = firstDate.AddMonths(1).AddSeconds(-1);
		}

		public int GetWeekOfYear(DateTime date)
		{
			return cal.GetWeekOfYear(date, CalendarWeekRule.FirstDay, DayOfWeek.Monday);
		}
	}
}
