using System;

namespace NCommonLibrary
{
    public enum DateFormat
    {
        dd_MM_yyyy,
        MM_dd_yyyy
    }

    public static class NDateTime
    {
        #region Common Functions

        static string LocalDateConvertor(string date, DateFormat format)
        {
            string ret_date = "";
            switch (format)
            {
                case DateFormat.dd_MM_yyyy:
                    ret_date = date;
                    break;
                case DateFormat.MM_dd_yyyy:
                    ret_date = date.Substring(3, 2) + "-" + date.Substring(0, 2) + "-" + date.Substring(6);
                    break;
            }
            return ret_date;
        }

        static string LocalDateConvertor(DateTime date, DateFormat format)
        {
            string ret_date = "";
            switch (format)
            {
                case DateFormat.dd_MM_yyyy:
                    ret_date = date.ToString("dd-MM-yyyy");
                    break;
                case DateFormat.MM_dd_yyyy:
                    ret_date = date.ToString("MM-dd-yyyy");
                    break;
            }
            return ret_date;
        }

        #endregion

        #region IsValidDate

        /// <summary>
        /// Determines whether date is a valid date.
        /// </summary>
        /// <param name="date">The date in dd-MM-yyy format</param>
        /// <returns>
        /// 	<c>true</c> if [is valid date] [the specified date]; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsValidDate(string date)
        {
            bool ret_result = true;
            if (date.Length != 10)
                return false;
            try
            {
                string month = date.Substring(3, 2);
                int day = int.Parse(date.Substring(0, 2));
                int year = int.Parse(date.Substring(6));
                switch (month)
                {
                    case "01":
                    case "03":
                    case "05":
                    case "07":
                    case "08":
                    case "10":
                    case "12":
                        if (day < 1 || day > 31)
                            return false;
                        break;
                    case "02":
                        if (year % 4 == 0 && (year % 100 != 0 || year % 400 == 0))
                        {
                            if (day < 1 || day > 29)
                                return false;
                        }
                        else
                        {
                            if (day < 1 || day > 28)
                                return false;
                        }
                        break;
                    case "04":
                    case "06":
                    case "09":
                    case "11":
                        if (day < 1 || day > 30)
                            return false;
                        break;
                    default:
                        ret_result = false;
                        break;
                }
            }
            catch
            {
                ret_result = false;
            }

            return ret_result;
        }

        /// <summary>
        /// Determines whether date is a valid date.
        /// </summary>
        /// <param name="date">The date in dd-MM-yyy format</param>
        /// <param name="format">The format of date param</param>
        /// <returns>
        /// 	<c>true</c> if [is valid date] [the specified date]; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsValidDate(string date, DateFormat format)
        {
            return IsValidDate(LocalDateConvertor(date, format));
        }

        #endregion

        #region GetUDate functions

        /// <summary>
        /// convert normal dd-MM-yyyy to unix format date YYYYMMDD
        /// </summary>
        /// <param name="dt">The DT.</param>
        /// <returns></returns>
        public static string GetUDate(string dt)
        {
            if (dt.Length < 10)
                return "-1";
            string day = dt.Substring(0, 2);
            string month = dt.Substring(3, 2);
            string year = dt.Substring(6);
            switch (month)
            {
                case "01":
                case "03":
                case "05":
                case "07":
                case "08":
                case "10":
                case "12":
                    if (int.Parse(day) < 1 || int.Parse(day) > 31)
                        return "-1";

                    break;
                case "02":
                    int y = int.Parse(year);
                    if (y % 4 == 0 && (y % 100 != 0 || y % 400 == 0))
                    {
                        if (int.Parse(day) < 1 || int.Parse(day) > 29)
                            return "-1";
                    }
                    else
                    {
                        if (int.Parse(day) < 1 || int.Parse(day) > 28)
                            return "-1";
                    }
                    break;
                case "04":
                case "06":
                case "09":
                case "11":
                    if (int.Parse(day) < 1 || int.Parse(day) > 30)
                        return "-1";
                    break;
                default:
                    return "-1";
            }
            return year + month + day;
        }

        /// <summary>
        /// convert normal dd-MM-yyyy to unix format date YYYYMMDD
        /// </summary>
        /// <param name="time">The time.</param>
        /// <returns></returns>
        public static string GetUDate(DateTime time)
        {
            return GetUDate(time.ToString("dd-MM-yyyy"));
        }

        /// <summary>
        /// convert normal date to unix format date YYYYMMDD
        /// </summary>
        /// <param name="date">The normal date.</param>
        /// <param name="format">The format.</param>
        /// <returns></returns>
        public static string GetUDate(string date, DateFormat format)
        {
            return GetUDate(LocalDateConvertor(date, format));
        }

        /// <summary>
        /// convert normal date to unix format date YYYYMMDD
        /// </summary>
        /// <param name="time">The normal time.</param>
        /// <param name="format">The format.</param>
        /// <returns></returns>
        public static string GetUDate(DateTime time, DateFormat format)
        {
            return GetUDate(LocalDateConvertor(time, format), format);
        }

        #endregion GetUDate functions

        #region GetUDATETIME functions


        /// <summary>
        /// convert normal dd-MM-yyyy 24H time to unix format date YYYYMMDD H24H:MM:SS.TTT
        /// </summary>
        /// <param name="time">The time.</param>
        /// <returns></returns>
        public static string GetUDateTime(DateTime time)
        {
            return GetUDateTime(time.ToString("dd-MM-yyyy"), time.ToString("HH:mm:ss.fff"));
        }


        /// <summary>
        /// convert normal DATE TIME to unix format DATETIME YYYYMMDD H24H:MM:SS.TTT
        /// </summary>
        /// <param name="datetime">The datetime.</param>
        /// <returns></returns>
        public static string GetUDateTime(string datetime)
        {
            string[] spt = datetime.Split(' ');
            return GetUDateTime(spt[0], spt[1]);
        }

        /// <summary>
        /// convert normal dd-MM-yyyy 24H time to unix format date YYYYMMDD H24H:MM:SS.TTT
        /// </summary>
        /// <param name="date">The date.</param>
        /// <param name="time">The time.</param>
        /// <returns></returns>
        public static string GetUDateTime(string date, string time)
        {
            return GetUDate(date) + " " + GetUTime(time);
        }

        #endregion GetUDATETIME functions

        #region GetUTime

        /// <summary>
        /// Gets the U time.
        /// </summary>
        /// <param name="time">The time.</param>
        /// <returns></returns>
        public static string GetUTime(string time)
        {
            if (time.Length == 12)
            {
                return time.Substring(0, 8) + "." + time.Substring(9, 3);
            }
            else if (time.Length == 8)
            {
                return time + ".000";
            }
            else
                return "00:00:00.000";
        }

        #endregion

        #region Udate to normal

        /// <summary>
        /// Udates to normal.
        /// </summary>
        /// <param name="dt">The DT.</param>
        /// <returns></returns>
        public static string UDateToNormal(string dt)
        {
            return dt.Substring(6, 2) + "-" + dt.Substring(4, 2) + "-" + dt.Substring(0, 4);
        }

        /// <summary>
        /// Udates to normal.
        /// </summary>
        /// <param name="dt">The DT.</param>
        /// <param name="seprator">The seprator.</param>
        /// <returns></returns>
        public static string UDateToNormal(string dt, char seprator)
        {
            return dt.Substring(6, 2) + seprator + dt.Substring(4, 2) + seprator + dt.Substring(0, 4);
        }

        /// <summary>
        /// Udates to normal.
        /// </summary>
        /// <param name="dt">The DT.</param>
        /// <param name="seprator">The seprator.</param>
        /// <returns></returns>
        public static string UDateToNormal(string dt, string seprator)
        {
            return dt.Substring(6, 2) + seprator + dt.Substring(4, 2) + seprator + dt.Substring(0, 4);
        }

        /// <summary>
        /// Udates to normal.
        /// </summary>
        /// <param name="dt">The DT.</param>
        /// <param name="seprator">The seprator.</param>
        /// <param name="format">The format.</param>
        /// <returns></returns>
        public static string UDateToNormal(string dt, char seprator, DateFormat format)
        {
            string normal_date = "";
            switch (format)
            {
                case DateFormat.dd_MM_yyyy:
                    normal_date = dt.Substring(6, 2) + seprator + dt.Substring(4, 2) + seprator + dt.Substring(0, 4);
                    break;
                case DateFormat.MM_dd_yyyy:
                    normal_date = dt.Substring(4, 2) + seprator + dt.Substring(6, 2) + seprator + dt.Substring(0, 4);
                    break;
            }
            return normal_date;
        }

        /// <summary>
        /// Udates to normal.
        /// </summary>
        /// <param name="dt">The DT.</param>
        /// <param name="format">The format.</param>
        /// <returns></returns>
        public static string UDateToNormal(string dt, DateFormat format)
        {
            return UDateToNormal(dt, '-', format);
        }


        #endregion Udate to normal
    }
}
