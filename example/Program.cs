/*
 * Runs a command-line demonstration of the library on an image file and a line of text. The image
 * is scaled to a thumbnail and saved as thumbnail.png. The text is escaped and then turned into an
 * INSERT statement built from the Note attributes. A one-row DataTable whose column names match
 * those attributes is mapped back into a Note. Its date string is then converted, and the hash,
 * hardware ID and MAC address are printed.
 */
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using NCommonLibrary.NORM;

namespace NCommonLibrary.Example
{
    public class Note
    {
        [NDbColumn(ColumnName = "id", DbType = SqlDbType.Int, IsPrimryKey = true, IgnoreInsert = true)]
        public int Id { get; set; }

        [NDbColumn(ColumnName = "body")]
        public string Body { get; set; }

        /// <summary>
        /// Format turns the DateTime column into text on mapping, for example 15 March 2024 becomes
        /// "15-03-2024".
        /// </summary>
        [NDbColumn(ColumnName = "created", DbType = SqlDbType.DateTime, Format = "dd-MM-yyyy", IgnoreInsert = true)]
        public string Created { get; set; }
    }

    public static class Program
    {
        public static int Main(string[] args)
        {
            // Any arguments after the second are ignored.
            if (args.Length < 2)
            {
                Console.WriteLine("usage: Example <image file> <text>");
                return 1;
            }

            using (FileStream stream = File.OpenRead(args[0]))
            {
                // The stream overload keeps the aspect ratio inside the bounds, so a 200x100 image
                // becomes 64x32.
                Image thumbnail = new NImage().GenerateThumbnail(stream, new Size(64, 64));
                thumbnail.Save("thumbnail.png", ImageFormat.Png);
                Console.WriteLine("thumbnail.png: " + thumbnail.Width + "x" + thumbnail.Height);
            }

            string text = args[1];
            Console.WriteLine("escaped: " + text.ValidateStringForDb());
            Console.WriteLine(new NQueryMaker().GetInsertQuery("notes", new Note { Body = text }, null));

            DataTable table = new DataTable("notes");
            table.Columns.Add("id", typeof(int));
            table.Columns.Add("body", typeof(string));
            table.Columns.Add("created", typeof(DateTime));
            table.Rows.Add(1, text, DateTime.Now);
            // Columns are matched to properties by the ColumnName values, so renaming a column
            // here leaves that property unset.
            Note note = new NTabletoType(table).GetList<Note>()[0];
            Console.WriteLine("mapped: " + note.Id + " | " + note.Body + " | " + note.Created);
            // GetUDate reads the default day-first form, so "15-03-2024" prints as "20240315".
            Console.WriteLine("today as GetUDate: " + NDateTime.GetUDate(note.Created));
            Console.WriteLine("hash: " + NSecurity.GetHash(text));
            Console.WriteLine("hardware ID: " + NSystemInfo.GetHardwareID());
            Console.WriteLine("MAC address: " + NSystemInfo.GetMacAddress());
            return 0;
        }
    }
}
