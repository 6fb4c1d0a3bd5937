/*
 * Image resizing and rotation helpers built on System.Drawing. ResizeImage and the file-based
 * GenerateThumbnail read a source file and write a scaled copy to a destination path. The first
 * keeps the aspect ratio within a width and a height limit, and the second fills a fixed white
 * canvas. RotateImage turns a bitmap about its centre into a new bitmap sized by boundingBox, and
 * the stream-based GenerateThumbnail scales by the longer side and returns a new in-memory Image.
 */
using System;
using System.IO;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

namespace NCommonLibrary
{
    public class NImage
    {
        /// <summary>
        /// Keeps the aspect ratio by fitting the width first and then capping the height. A
        /// 1000x500 image with NewWidth 400 and MaxHeight 150 gives a height of 200, which exceeds
        /// the cap, so the result is 300x150.
        /// </summary>
        public void ResizeImage(
         string OriginalFile, string NewFile,
         int NewWidth, int MaxHeight, bool OnlyResizeIfWider)
        {
            
            Image FullsizeImage = Image.FromFile(OriginalFile);

            FullsizeImage.RotateFlip(RotateFlipType.Rotate180FlipNone);

            // Prevent using images internal thumbnail
            FullsizeImage.RotateFlip(RotateFlipType.Rotate180FlipNone);

            // When this is set, an image already no wider than NewWidth keeps its own width, so
            // the width step never enlarges it.
            if (OnlyResizeIfWider)
            {
                if (FullsizeImage.Width <= NewWidth)
                {
                    NewWidth = FullsizeImage.Width;
                }
            }

            // Multiplying before dividing keeps integer precision; dividing first would truncate
            // the ratio to 0 or 1.
            int NewHeight = FullsizeImage.Height * NewWidth / FullsizeImage.Width;
            if (NewHeight > MaxHeight)
            {
                // Resize with height instead
                NewWidth = FullsizeImage.Width * MaxHeight / FullsizeImage.Height;
                NewHeight = MaxHeight;
            }

            Image NewImage = FullsizeImage.GetThumbnailImage(NewWidth, NewHeight, null, IntPtr.Zero);
            // Clear handle to original file so that we can overwrite it if necessary
            FullsizeImage.Dispose();

            // Save resized picture
            NewImage.Save(NewFile);
            NewImage.Dispose();
        }
        /// <summary>
        /// Scales by the larger of the two ratios, so the image covers the whole width x height
        /// canvas and anything past the right or bottom edge is cut off. Requested sizes larger
        /// than the source are clamped first, so the image is never enlarged.
        /// </summary>
        public void GenerateThumbnail(string sfile,string dfile,int width,int height)
        {
            // Any exception, for example from a missing or unreadable source file, is swallowed,
            // so the caller gets no signal and dfile may not be written.
            try
            {
                using (System.Drawing.Bitmap bm = new System.Drawing.Bitmap(sfile))
                {
                    int sw = bm.Width;
                    int sh = bm.Height;

                    if (width > sw) width = sw;
                    if (height > sh) height = sh;

                    float wr = (float)width / (float)sw;
                    float hr = (float)height / (float)sh;
                    // For example, a 400x200 source into 100x100 gives wr 0.25 and hr 0.5, so f is
                    // 0.5 and the image is drawn at 200x100 from the top-left corner, keeping its
                    // left half.
                    float f = hr < wr ? wr : hr;

                    int dw = (int)(sw * f);
                    int dh = (int)(sh * f);

                    // The canvas is 24-bit RGB with no alpha channel, so transparent source pixels
                    // show the white fill drawn behind them.
                    using (System.Drawing.Bitmap dbm = new System.Drawing.Bitmap(width, height, PixelFormat.Format24bppRgb))
                    {
                        // Copies the source DPI so the thumbnail keeps the same resolution
                        // metadata.
                        dbm.SetResolution(bm.HorizontalResolution, bm.VerticalResolution);
                        using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(dbm))
                        {
                            g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                            g.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
                            g.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
                            g.FillRectangle(System.Drawing.Brushes.White, 0, 0, width, height);
                            g.DrawImage(bm, new System.Drawing.Rectangle(0, 0, dw, dh),
                                       new System.Drawing.Rectangle(0, 0, sw, sh),
                                       System.Drawing.GraphicsUnit.Pixel);
                        }
                        dbm.Save(dfile );
                    }
                }
            }
            catch (Exception)
            {
                
            }
        }
        /// <summary>
        /// Rotates by theta degrees about the image centre. The matrix moves the centre to the
        /// origin before rotating. The rotated upper-left, upper-right and lower-left corners
        /// become the parallelogram that DrawImage maps the source onto, and a final translation by
        /// half the destination size moves the origin to the centre of the new bitmap.
        /// </summary>
        public static Bitmap RotateImage(Bitmap bmpSrc, float theta)
        {
            Matrix mRotate = new Matrix();
            mRotate.Translate(-bmpSrc.Width / 2, -bmpSrc.Height / 2, MatrixOrder.Append);
            mRotate.RotateAt(theta, new Point(), MatrixOrder.Append);
            using (GraphicsPath gp = new GraphicsPath())
            {  // transform image points by rotation matrix
                // DrawImage with three points takes them in this order: upper-left, upper-right,
                // lower-left. The fourth corner is implied.
                gp.AddPolygon(new[] { new Point(0, 0),
                new Point(bmpSrc.Width, 0),
                                            new Point(0, bmpSrc.Height) });
                gp.Transform(mRotate);  PointF[] pts = gp.PathPoints;
                // create destination bitmap sized to contain rotated source image
                Rectangle bbox = boundingBox(bmpSrc, mRotate);
                // mRotate is disposed only after boundingBox has used it.
                mRotate.Dispose();
                // The destination is sized to the rotated bounding box, so a 90-degree turn of a
                // 200x100 bitmap gives about 100x200 and the corners are not clipped.
                Bitmap bmpDest = new Bitmap(bbox.Width, bbox.Height);
                using (Graphics gDest = Graphics.FromImage(bmpDest))
                {  // draw source into dest
                    Matrix mDest = new Matrix();
                    mDest.Translate(bmpDest.Width / 2, bmpDest.Height / 2, MatrixOrder.Append);
                    gDest.Transform = mDest;
                    mDest.Dispose();
                    gDest.DrawImage(bmpSrc, pts);
                    // The caller owns the returned bitmap and must dispose it; bmpSrc is left
                    // unchanged.
                    return bmpDest;
                }
            }
        }
        /// <summary>
        /// Transforms all four corners with the same matrix and returns their rounded axis-aligned
        /// bounds, whose width and height size the rotated bitmap.
        /// </summary>
        private static Rectangle boundingBox(Image img, Matrix matrix)
        {
            GraphicsUnit gu = new GraphicsUnit();
            Rectangle rImg = Rectangle.Round(img.GetBounds(ref gu));
            // Transform the four points of the image, to get the resized bounding box.
            Point topLeft = new Point(rImg.Left, rImg.Top);
            Point topRight = new Point(rImg.Right, rImg.Top);
            Point bottomRight = new Point(rImg.Right, rImg.Bottom);
            Point bottomLeft = new Point(rImg.Left, rImg.Bottom);
            Point[] points = new Point[] { topLeft,topRight,bottomRight, bottomLeft };
            using (GraphicsPath gp = new GraphicsPath(points,new byte[] { (byte)PathPointType.Start,(byte)PathPointType.Line,(byte)PathPointType.Line, (byte)PathPointType.Line }))
            {
                gp.Transform(matrix);
                return Rectangle.Round(gp.GetBounds());
            }
        }

        /// <summary>
        /// Scales the longer side to targetSize and the other side in proportion: 800x600 with 200
        /// gives 200x150, and 600x800 gives 150x200.
        /// </summary>
        private Size CalculateDimensions(Size originalSize, int targetSize)
        {
            Size newSize = new Size();
            if (originalSize.Height > originalSize.Width)
            {
                newSize.Width =
                    (int)(originalSize.Width * ((float)targetSize / (float)originalSize.Height));
                newSize.Height = targetSize;
            }
            else
            {
                newSize.Height =
                    (int)(originalSize.Height * ((float)targetSize / (float)originalSize.Width));
                newSize.Width = targetSize;
            }
            return newSize;
        }
        /// <summary>
        /// Scales so the longer side fits its target: a 400x200 image with a 100x100 target uses
        /// 100/400 and gives 100x50. When the sides are equal the height ratio is used, and the
        /// result can be larger than the source if the target is.
        /// </summary>
        public Image GenerateThumbnail(Stream imagestream, Size targetSize)
        {
            using (var image = new Bitmap(imagestream))
            {
                var targetWidth = (float)targetSize.Width;
                var targetHeight = (float)targetSize.Height;
                var scale = image.Width > image.Height
                                 ? targetWidth / image.Width
                                 : targetHeight / image.Height;
                var resizeWidth = (int)(image.Width * scale);
                var resizeHeight = (int)(image.Height * scale);
                using (var target = new Bitmap(resizeWidth, resizeHeight))
                {
                    using (var g = Graphics.FromImage(target))
                    {
                        g.SmoothingMode = SmoothingMode.HighQuality;
                        g.CompositingQuality = CompositingQuality.HighQuality;
                        g.InterpolationMode = InterpolationMode.High;
                        var rect = new Rectangle(0, 0, resizeWidth, resizeHeight);

                        g.DrawImage(image, rect, 0, 0, image.Width, image.Height, GraphicsUnit.Pixel);
                    }
                    // The resized bitmap is encoded as BMP into memory and its bytes are copied
                    // into a new stream, so the returned Image does not depend on target, which is
                    // disposed on return. That new stream stays open because Image.FromStream
                    // needs it for the life of the image.
                    var stream = new MemoryStream();
                    target.Save(stream, ImageFormat.Bmp);
                    var pic = new byte[stream.Length];
                    stream.Position = 0;
                    stream.Read(pic, 0, (int)stream.Length);
                    return Image.FromStream(new MemoryStream(pic));
                }
            }


        }
    }
}
