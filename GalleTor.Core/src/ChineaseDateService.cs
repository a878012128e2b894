using System;
using System.Globalization;

namespace GalleTor.Core
{
    /// <summary>
    /// Gives the Chinese lunar date of a day, written in Chinese, e.g. 丙午年正月初一.
    /// </summary>
    public static class ChineaseDateService
    {
        private static readonly ChineseLunisolarCalendar calendar = new ChineseLunisolarCalendar();
        private static readonly string celestialStems = "甲乙丙丁戊己庚辛壬癸";
        private static readonly string terrestrialBranches = "子丑寅卯辰巳午未申酉戌亥";
        private static readonly string[] monthNames = { "正", "二", "三", "四", "五", "六", "七", "八", "九", "十", "冬", "腊" };
        private static readonly string[] dayTens = { "初", "十", "廿" };
        private static readonly string dayUnits = "一二三四五六七八九十";

        public static string GetLunarCalendar(DateTime dateTime)
        {
            int year = calendar.GetYear(dateTime);
            int month = calendar.GetMonth(dateTime);
            int day = calendar.GetDayOfMonth(dateTime);

            // In a year with a leap month, GetLeapMonth gives its place among the year's 13
            // months: that month repeats the one before it, and later months are one place on.
            int leapMonth = calendar.GetLeapMonth(year);
            string leap = string.Empty;
            if (leapMonth > 0 && month >= leapMonth)
            {
                if (month == leapMonth)
                {
                    leap = "闰";
                }
                month--;
            }

            int sexagenaryYear = calendar.GetSexagenaryYear(dateTime);
            string yearName = string.Concat(celestialStems[calendar.GetCelestialStem(sexagenaryYear) - 1],
                                            terrestrialBranches[calendar.GetTerrestrialBranch(sexagenaryYear) - 1]);

            string dayName;
            if (day == 10)
            {
                dayName = "初十";
            }
            else if (day == 20)
            {
                dayName = "二十";
            }
            else if (day == 30)
            {
                dayName = "三十";
            }
            else
            {
                dayName = dayTens[day / 10] + dayUnits[day % 10 - 1];
            }

            return string.Format("{0}年{1}{2}月{3}", yearName, leap, monthNames[month - 1], dayName);
        }
    }
}
