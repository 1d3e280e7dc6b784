/*
 * Seven per-user settings for the Company window are held in the settings store of
 * ApplicationSettingsBase, each property reading and writing its own entry through the base
 * indexer. Each default is given as text, and the base class turns that text into the property's
 * type on first read. A changed value lasts to the next run only once Save is called on the
 * instance.
 */
using System;
using System.Configuration;
using System.Drawing;

namespace se.alvotix.FreeManPlan
{
    /// <summary>
    /// The Company window's own state, kept per user between runs. SelectedDate is 1900-01-01
    /// until a date has been saved.
    /// </summary>
    public sealed class FormSettings : ApplicationSettingsBase
    {
        /// <summary>
        /// The indexer key must match the property name, since the base class finds the setting by
        /// that name; a different key fails at run time.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("1900-01-01")]
        public DateTime SelectedDate
        {
            get { return (DateTime)this["SelectedDate"]; }
            set { this["SelectedDate"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("Week")]
        public CalenderPeriod CalenderPeriodView
        {
            // "Week" and the other enum defaults are read by member name, so renaming that member
            // breaks the default.
            get { return (CalenderPeriod)this["CalenderPeriodView"]; }
            set { this["CalenderPeriodView"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("Calendar")]
        public CalendarView CalendarViewType
        {
            get { return (CalendarView)this["CalendarViewType"]; }
            set { this["CalendarViewType"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("Exact")]
        public DragAndDropType DragAndDropSpellType
        {
            get { return (DragAndDropType)this["DragAndDropSpellType"]; }
            set { this["DragAndDropSpellType"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("Spell")]
        public FilterType FilterCalendarView
        {
            get { return (FilterType)this["FilterCalendarView"]; }
            set { this["FilterCalendarView"] = value; }
        }

        /// <summary>
        /// "0, 0" puts the window at the top-left corner of the screen until a location has been
        /// saved.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("0, 0")]
        public Point FormLocation
        {
            get { return (Point)this["FormLocation"]; }
            set { this["FormLocation"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("900, 650")]
        public Size FormSize
        {
            get { return (Size)this["FormSize"]; }
            set { this["FormSize"] = value; }
        }
    }
}
