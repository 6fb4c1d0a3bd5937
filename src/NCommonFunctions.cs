/*
 * Static helpers that locate the directory of the running assembly and scale a size by width and
 * height percentages.
 */
using System;
using System.IO;
using System.Drawing;
using System.Reflection;

namespace NCommonLibrary
{
    public class NCommonFunctions
    {
        public static string DllPath
        {
            get
            {
                // CodeBase is a file URI, so the directory still begins with the "file:" scheme.
                // The cut removes five characters where the separator is '/' and six (the scheme
                // plus the separator) otherwise.
                string v = Path.GetDirectoryName(Assembly.GetExecutingAssembly().CodeBase);
                if (v.StartsWith("file"))
                    v = v.Substring(Path.DirectorySeparatorChar == '/' ? 5 : 6);

                return v;
            }
        }
        /// <summary>
        /// Each percentage is applied on its own and the result is truncated: a 1920x1080 size with
        /// wp 50 and hp 25 gives 960x270.
        /// </summary>
        public static Size GetPercentageWindow(Size originalsize, int wp, int hp)
        {           
            return new Size
            {
                Width = (int)(originalsize.Width * (wp / 100.0)),
                Height = (int)(originalsize.Height * (hp / 100.0))
            };
        }
        /// <summary>
        /// Uses the same calculation to give an offset inside the size; lp 10 on a width of 800
        /// gives X 80.
        /// </summary>
        public static Point GetPercentageLocation(Size originalsize, int lp, int tp)
        {
            return new Point
            {
                X = (int)(originalsize.Width * (lp / 100.0)),
                Y = (int)(originalsize.Height * (tp / 100.0))
            };
        }
    }
}
