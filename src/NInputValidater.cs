/*
 * Instance and static helpers that prepare strings for SQL text, matching ValidateStringForDb,
 * ValidateStringForDbAQ and AddQuotes in ExtensionMethods.
 */
using System;
using System.Text;

namespace NCommonLibrary
{
    public class NInputValidater
    {
        public string ValidateString(string input)
        {           
            StringBuilder sb = new StringBuilder(input);
            // Each single quote is doubled, so "O'Neil" becomes "O''Neil".
            sb.Replace("'", "''");
            return sb.ToString();
        }
        public string ValidateStringAQ(string input)
        {           
            StringBuilder sb = new StringBuilder(input);
            sb.Replace("'", "''");
            return "'" + sb.ToString() + "'";
        }
        /// <summary>
        /// Adds only the outer quotes that are missing, so "abc" becomes "'abc'"; inner quotes stay
        /// as they are.
        /// </summary>
        public static string StringAQ(string value)
        {
            string s_value = "";
            if (!value.StartsWith("'"))
                s_value = "'";

            s_value += value;

            if (!value.EndsWith("'"))
                s_value += "'";

            return s_value;
        }
    }
}
