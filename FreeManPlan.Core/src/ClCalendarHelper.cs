using System;
using System.Globalization;

namespace se.alvotix.FreeManPlan
{
	/// <summary>
	/// Calendar arithmetic for the calendars and the repeatable spells. A week runs Monday to
	/// Sunday and is numbered as the calendars number it (invariant calendar, FirstDay, Monday).
	/// Each period is given as its first and last day, both at midnight: the callers' queries run
	/// to 23:59 of the last day, and the repeatable spells take their seconds from these bounds.
	/// </summary>
	public class ClCalendarHelper
	{
		private Calendar cal = CultureInfo.InvariantCulture.Calendar;

		public void getDatesInDay(DateTime date, ref DateTime firstDate, ref DateTime lastDate)
		{
			firstDate = date.Date;
			lastDate = firstDate;
		}

		public void getDatesInWeek(DateTime date, ref DateTime firstDate, ref DateTime lastDate)
		{
			int daysFromMonday = ((int)date.DayOfWeek + 6) % 7;
			firstDate = date.Date.AddDays(-daysFromMonday);
			lastDate = firstDate.AddDays(6);
		}

		public void getDatesInMonth(DateTime date, ref DateTime firstDate, ref DateTime lastDate)
		{
			firstDate = new DateTime(date.Year, date.Month, 1);
			lastDate = firstDate.AddMonths(1).AddDays(-1);
		}

		public int GetWeekOfYear(DateTime date)
		{
			return cal.GetWeekOfYear(date, CalendarWeekRule.FirstDay, DayOfWeek.Monday);
		}
	}
}
