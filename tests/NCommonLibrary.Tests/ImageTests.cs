/*
 * Draws a 200x100 PNG in a new temporary folder. It then checks the output sizes of resizing, of
 * both thumbnail overloads and of rotation, each against the expected bounds.
 */
using System.Drawing;
using System.IO;
using Xunit;

namespace NCommonLibrary.Tests
{
    public class ImageTests
    {
        private static string DrawImage(string folder)
        {
            string file = Path.Combine(folder, "source.png");
            using (Bitmap bitmap = new Bitmap(200, 100))
            {
                using (Graphics g = Graphics.FromImage(bitmap))
                {
                    g.Clear(Color.SteelBlue);
                    g.FillEllipse(Brushes.Orange, 20, 10, 80, 80);
                }
                bitmap.Save(file);
            }
            return file;
        }

        private static Size SizeOf(string file)
        {
            using (Bitmap bitmap = new Bitmap(file))
            {
                return bitmap.Size;
            }
        }

        [Fact]
        public void ResizeKeepsTheAspectWithinTheBounds()
        {
            string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
            string source = DrawImage(folder);
            string target = Path.Combine(folder, "target.png");
            NImage image = new NImage();

            // With the aspect flag set, the tighter bound wins. 100/200 is less than 80/100,
            // giving 100x50. For 100x20, 20/100 is the smaller ratio, giving 40x20.
            image.ResizeImage(source, target, 100, 80, true);
            Assert.Equal(new Size(100, 50), SizeOf(target));
            image.ResizeImage(source, target, 100, 20, true);
            Assert.Equal(new Size(40, 20), SizeOf(target));
            // Bounds larger than the source leave it at 200x100, so images are never enlarged.
            image.ResizeImage(source, target, 400, 400, true);
            Assert.Equal(new Size(200, 100), SizeOf(target));

            // The file overload fills the requested size exactly when it is smaller than the
            // source, and keeps the source size when it is larger.
            image.GenerateThumbnail(source, target, 50, 50);
            Assert.Equal(new Size(50, 50), SizeOf(target));
            image.GenerateThumbnail(source, target, 300, 300);
            Assert.Equal(new Size(200, 100), SizeOf(target));
            using (FileStream stream = File.OpenRead(source))
            {
                // The stream overload keeps the aspect ratio instead: 200x100 into 50x50 becomes
                // 50x25.
                Assert.Equal(new Size(50, 25), image.GenerateThumbnail(stream, new Size(50, 50)).Size);
            }
            using (Bitmap bitmap = new Bitmap(source))
            {
                // A 90-degree rotation swaps width and height.
                Assert.Equal(new Size(100, 200), NImage.RotateImage(bitmap, 90).Size);
            }
        }
    }
}
