/*
 * Extension methods used across the library for string slicing, quoting and SQL-literal escaping,
 * loose conversion of database values to numbers, bit text and booleans, date formatting and month
 * or year bounds, Base64, and validation. Each method is stateless and independent of the others.
 * Encrypt, Decrypt and IsValidDate forward to NSecurity and NDateTime. Several conversion helpers
 * swallow exceptions and return a default such as 0, false, "0" or an empty string, while the
 * slicing helpers let Substring throw on out-of-range lengths.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Security.Cryptography;

namespace NCommonLibrary
{
    public static class ExtensionMethods
    {
        /// <summary>
        /// Returns the last length characters, so "abcdef".Right(2) gives "ef". A negative length,
        /// or one larger than the string, makes Substring throw ArgumentOutOfRangeException.
        /// </summary>
        public static string Right(this string value, int length)
        {
      
            return value.Substring(value.Length - length, length);
        }
        /// <summary>
        /// Returns everything after the charcount-th occurrence of schar, counting from the start:
        /// "a.b.c".Right('.', 1) gives "b.c", and with 2 it gives "c". Fewer occurrences than
        /// charcount yield an empty string.
        /// </summary>
        public static string Right(this string value, char schar, int charcount)
        {
            char[] chars = value.ToArray();
            StringBuilder snew = new StringBuilder();       
            bool found_char = false;

            int count = 0;
            for (int i = 0; i < chars.Length; i++)
            {

                if (found_char)
                {
                    snew.Append(chars[i]);
                }
                else
                {
                    if (chars[i] == schar)
                        count++;

                    // The check runs right after the increment for the same character, so the
                    // matching separator itself is not appended. With charcount 0 the first
                    // character is skipped unless it is schar; in that case the count moves past 0
                    // and the result is empty.
                    if (count == charcount)
                        found_char = true;
                }

            }
            return snew.ToString();   
        }
        public static string Left(this string value, int length)
        {
            return value.Substring(0, length);
        }
        /// <summary>
        /// Mirrors the Right overload by scanning from the end, and returns everything before the
        /// charcount-th occurrence of schar counted from the right, so "a.b.c".Left('.', 1) gives
        /// "a.b".
        /// </summary>
        public static string Left(this string value, char schar, int charcount)
        {
           
            char[] chars = value.ToArray();

            // Characters are collected back to front, and Stack.ToArray yields them in pop order,
            // which restores the original left-to-right order without a separate reverse.
            Stack<char> stack = new Stack<char>();

            bool found_char = false;

            int count = 0;
            for (int i = (chars.Length) - 1; i >= 0; i--)
            {

                if (found_char)
                {
                    stack.Push(chars[i]);
                }
                else
                {
                    if (chars[i] == schar)
                        count++;

                    if (count == charcount)
                        found_char = true;
                }

            }
           
            return new string(stack.ToArray()); 
        }
        public static string RemoveChar(this string value, char chartoremove)
        {
            char[] chars = value.ToArray();

            StringBuilder snew = new StringBuilder();
            for (int i = 0; i < chars.Length; i++)
            {
                if (chars[i] != chartoremove)
                {
                    snew.Append(chars[i]);
                }
            }
            return snew.ToString();
        }
        /// <summary>
        /// With ignorecase, both characters are compared after ToUpperInvariant, so removing 'a'
        /// also removes 'A' whatever the current culture.
        /// </summary>
        public static string RemoveChar(this string value, char chartoremove, bool ignorecase)
        {
            char[] chars = value.ToArray();

            StringBuilder snew = new StringBuilder();
            for (int i = 0; i < chars.Length; i++)
            {
                if (ignorecase)
                {
                    if (char.ToUpperInvariant(chars[i]) != char.ToUpperInvariant(chartoremove))
                    {
                        snew.Append(chars[i]);
                    }
                }
                else
                {
                    if (chars[i] != chartoremove)
                    {
                        snew.Append(chars[i]);
                    }
                }
            }
            return snew.ToString();
        }
        /// <summary>
        /// Drops omitleft characters from the start and omitright from the end, so
        /// "abcdef".Between(1, 2) gives "bcd". If the two counts together exceed the length,
        /// Substring throws.
        /// </summary>
        public static string Between(this string value, int omitleft, int omitright)
        {
          
            return value.Substring(omitleft, value.Length - (omitleft + omitright));
        }
        /// <summary>
        /// Only the first character changes, using the current culture's casing. An empty string is
        /// returned unchanged.
        /// </summary>
        public static string UperFirstLetter(this string value)
        {
            if (value.Length > 0)
            {
                char[] array = value.ToCharArray();
                array[0] = char.ToUpper(array[0]);
                return new string(array);
            }
            return value;
        }
        /// <summary>
        /// The text is parsed first as a long, then as a double, both with the current culture, and
        /// the format is applied to whichever parse succeeds; "1234.5" with "N2" goes through the
        /// double branch. If neither parses, the string itself is passed, and because string is not
        /// IFormattable the format is ignored and the text comes back unchanged.
        /// </summary>
        public static string Format(this string value, string format)
        {
            long integer;
            double number;
            object parsed = long.TryParse(value, out integer) ? (object)integer : double.TryParse(value, out number) ? (object)number : value;
            return string.Format("{0:" + format + "}", parsed);
        }
        /// <summary>
        /// This overload is chosen whenever ToString is called with one string argument on an
        /// object-typed value, including inside NDataToType. Any exception from the format string
        /// yields an empty string.
        /// </summary>
        public static string ToString(this object value, string format)
        {          
            string s = "";
            try
            {
                s = String.Format("{0:" + format + "}", value);
            }
            catch { }
            return s;
            
        }
        /// <summary>
        /// Strips at most one leading and one trailing single quote, so "'abc'" gives "abc". For
        /// the lone string "'" the v_length &gt; 0 guard keeps the length at 0, giving an empty
        /// string instead of a negative Substring length.
        /// </summary>
        public static string RemoveQuotes(this string value)
        {
            
            int i_start = 0;
            int v_length = value.Length;
            if (value.StartsWith("'"))
            {               
                i_start = 1;
                v_length--;
            }
            if (value.EndsWith("'") && v_length > 0)
                v_length--;

            return value.Substring(i_start, v_length);

        }
        /// <summary>
        /// Adds only the quotes that are missing, so "abc" and "'abc" both become "'abc'" and an
        /// empty string becomes "''". Inner quotes are not doubled; ValidateStringForDbAQ does
        /// that.
        /// </summary>
        public static string AddQuotes(this string value)
        {
            
            string s_value = "";
            if (!value.StartsWith("'"))
                s_value = "'";

            s_value += value;

            if (!value.EndsWith("'"))
                s_value += "'";

            return s_value;
            
        }
        /// <summary>
        /// Doubles each single quote for use inside a SQL string literal, so "O'Neil" becomes
        /// "O''Neil". No surrounding quotes are added.
        /// </summary>
        public static string ValidateStringForDb(this string value)
        {
            StringBuilder sb = new StringBuilder(value);
            sb.Replace("'", "''");
            return sb.ToString();
        }
        /// <summary>
        /// With nullforempty, null or empty input returns the bare word NULL, so the caller must
        /// not wrap this result in quotes.
        /// </summary>
        public static string ValidateStringForDb(this string value,bool nullforempty)
        {
            if (nullforempty)
            {
                if (string.IsNullOrEmpty(value))
                {
                    return "NULL";
                }
            }
            StringBuilder sb = new StringBuilder(value);
            sb.Replace("'", "''");
            return sb.ToString();
        }
        /// <summary>
        /// Escapes and quotes in one step, so "O'Neil" becomes "'O''Neil'".
        /// </summary>
        public static string ValidateStringForDbAQ(this string value)
        {
            StringBuilder sb = new StringBuilder(value);
            sb.Replace("'", "''");
            return "'" + sb.ToString() + "'";
        }
        /// <summary>
        /// Items are joined as they are, so an item containing a comma cannot be told apart from
        /// two items.
        /// </summary>
        public static string ToCommaSeprated(this List<string> value)
        {
            return string.Join(",", value.ToArray());
        }
        /// <summary>
        /// A list of "a" and "b" gives "'a','b'", and an empty list gives "''". Quotes inside items
        /// are not doubled.
        /// </summary>
        public static string ToCommaSepratedWithQuotes(this List<string> value)
        {
            return "'" + string.Join("','", value.ToArray()) + "'";
        }
        /// <summary>
        /// An empty target matches at index 0, so the result is then always true.
        /// </summary>
        public static bool Contains(this string value, string target, StringComparison comp)
        {
            return value.IndexOf(target, comp) >= 0;
        }
        public static bool ContainsIgnorecase(this string value,string target)
        {
            return value.IndexOf(target, StringComparison.OrdinalIgnoreCase) >= 0;
        }
        public static string ToUDate(this DateTime value)
        {           
            return value.ToString("yyyyMMdd");
        }
        /// <summary>
        /// In a custom format string the ':' is replaced by the current culture's time separator,
        /// so the output can differ between cultures; the '.' before fff is kept as a literal.
        /// </summary>
        public static string ToUTime(this DateTime value)
        {
            return value.ToString("HH:mm:ss.fff");
        }
        public static string ToUDateTime(this DateTime value)
        {
            return value.ToString("yyyyMMdd HH:mm:ss.fff");
        }
        public static DateTime StartDateOfMonth(this DateTime dateTime)
        {
            return new DateTime(dateTime.Year, dateTime.Month, 1);
        }
        /// <summary>
        /// Goes to the first of the month, adds a month and steps back one day, so month length and
        /// leap years come from DateTime: February in a leap year ends on the 29th. The time of day
        /// is dropped.
        /// </summary>
        public static DateTime EndDateOfMonth(this DateTime dateTime)
        {
            DateTime dt = new DateTime(dateTime.Year, dateTime.Month,1);
            return dt.AddMonths(1).AddDays(-1);
        }
        public static DateTime StartDateOfYear(this DateTime dateTime)
        {
            return new DateTime(dateTime.Year, 1,1);
        }

        /// <summary>
        /// Uses the same approach starting from the first of December, giving 31 December at
        /// midnight.
        /// </summary>
        public static DateTime EndDateOfYear(this DateTime dateTime)
        {
            DateTime dt = new DateTime(dateTime.Year, 12, 1);
            return dt.AddMonths(1).AddDays(-1);
        }
        /// <summary>
        /// Uses UTF-8 in both directions, so StringFromBase64 reverses ToBase64. Invalid Base64
        /// makes Convert.FromBase64String throw FormatException.
        /// </summary>
        public static string ToBase64(this string value)
        {
            return Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value));        
        }
        public static string StringFromBase64(this string value)
        {
            return System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(value));
        }
        /// <summary>
        /// Uses NSecurity's stored password and salt, so the result is read back by Decrypt below,
        /// which uses the same values.
        /// </summary>
        public static string Encrypt(this string value)
        {
            return NSecurity.Encrypt(value);
        }
        public static string Decrypt(this string value)
        {
            return NSecurity.Decrypt(value);
        }
        /// <summary>
        /// Null, DBNull and values whose text is empty give 0.0. A failed conversion, such as
        /// "abc", is swallowed and also gives 0.0, so a real 0 cannot be told apart from bad input.
        /// </summary>
        public static double ToDouble(this object value)
        {          
            double v= 0.0;
            try
            {
               if (value is DBNull || value==null || string.IsNullOrEmpty(value.ToString()))
                  return v;
                
                v = Convert.ToDouble(value);
                
            }
            catch { }
            return v;
        }
        public static string ToDouble(this object value, string format)
        {
            return value.ToDouble().ToString(format);
        }
        public static int ToInt(this object value)
        {
            int i = 0;
            try
            {
                if (value is DBNull || value == null || string.IsNullOrEmpty(value.ToString()))
                    return i;

                i = Convert.ToInt32(value);
            }
            catch { }
            return i;
        }
        /// <summary>
        /// Produces SQL bit text: "NULL" for null, DBNull or empty text, "1" only when the value's
        /// text is TRUE in any letter case, and "0" otherwise. So the number 1 or the string "1"
        /// gives "0".
        /// </summary>
        public static string ToBitString(this object value)
        {

            string s;
            try
            {
                if (value is DBNull || value == null || string.IsNullOrEmpty(value.ToString()))
                {
                    s = "NULL";
                }
                else
                {
                   

                    if (value.ToString().ToUpper() == "TRUE")
                    {
                        s = "1";
                    }
                    else
                    {
                        s = "0";
                    }
                }
                
            }
            catch
            {
                s = "0";
            }
            return s;
        }
        public static bool ToBool(this object value)
        {
            bool b;
            try
            {                
                // Text such as "true" or "False" is settled here first. For a non-string value,
                // value as string is null, so TryParse fails and the numeric path below decides.
                if (bool.TryParse(value as string, out b)) return b;
                // The null checks run before Convert.ToInt32, so null gives false without an
                // exception. A bool true converts to 1 and gives true, "0" gives false, and text
                // that is neither boolean nor numeric throws and lands in the catch as false.
                if (value is DBNull || value == null || string.IsNullOrEmpty(value.ToString()) || Convert.ToInt32(value) == 0)
                {
                    b = false;
                }
                else
                {
                    b = true;
                }
            }
            catch
            {
                b = false;
            }
            return b;
        }
        /// <summary>
        /// The pattern requires a local part of letters, digits, '_', '.' or '-', then an '@', then
        /// one or more dot-terminated labels, then a final segment of at least two letters or
        /// digits. A null value makes Regex.Match throw.
        /// </summary>
        public static bool IsValidEmail(this string value)
        {  
            if (Regex.Match(value, @"^([a-zA-Z0-9_.-])+@(([a-zA-Z0-9-])+\.)+([a-zA-Z0-9]{2,4})+$").Success)
                return true;
            else return false;
        }
        public static bool IsValidDate(this string value)
        {
           return  NDateTime.IsValidDate(value);
        }
        public static bool IsValidDate(this string value, DateFormat format)
        {
            return NDateTime.IsValidDate(value, format); 
        }


    }
}
