/*
 * Parses text as a double in the current culture: null or empty gives 0, and unparsable text gives
 * -1, which cannot be told apart from a real -1.
 */
using System;

namespace NCommonLibrary
{
    public static class NNumeric
    {

        public static double GetNumericTextValue(string text)
        {
            double ret = 0;
            if (string.IsNullOrEmpty(text)) return ret;
            try
            {
                ret = Convert.ToDouble(text);
            }
            catch
            {
                ret = -1;
            }
            return ret;
        }
    }
}
